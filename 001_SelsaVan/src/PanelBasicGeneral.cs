/*
 * A WPF panel that shows and edits a set of drive parameter objects, each addressed by index,
 * subindex and byte size, through one BaseProtocol instance. Edits in the check box, combo boxes
 * and range-checked text fields are written at once with SDO writes. ReadParameters requests every
 * entry of vectData, plus L7C_vectData when the drive family is 10. Replies reach AddtoQueue,
 * which drains the receive queue under msg.lockObj and passes each frame to CheckFrameUsb; that
 * method subtracts the axis offset and puts the value into the matching control. SetDriveFamily
 * and SetDriveAxis set the shared family and offset state, and EnterPanel then lays out rows,
 * refills the filter list and reads.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Threading;

namespace SelsaVan
{
    /// <summary>
    /// PanelBasicGeneral.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelBasicGeneral : System.Windows.Controls.UserControl, IPanel
    {
        /// <summary>
        /// One object entry: its index, subindex and size in bytes. ReadParameters uses Size to
        /// choose a byte, word or double-word read, so only sizes 1, 2 and 4 cause a read at all.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Size;
        };

        /// <summary>
        /// Set by EnterPanel, cleared by ExitPanel and reported by isPanelActive; nothing else in
        /// this class reads it.
        /// </summary>
        private bool isActive = false;

        /// <summary>
        /// All 27 slots are filled in the constructor. ReadParameters walks them in order, and
        /// isObjectListed matches on Index alone, so the two 0x6091 entries count as one object
        /// there.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[27];
        /// <summary>
        /// Extra entries that ReadParameters and isObjectListed use only when nDrvFamily is 10; the
        /// handlers below take their index and subindex from this table instead of literals.
        /// </summary>
        private _OBJECT_TUNINNG_[] L7C_vectData = new _OBJECT_TUNINNG_[10];

        /// <summary>
        /// Every read and write of this panel goes through this one instance, which also holds the
        /// receive queue and the lock that UpdateChartData uses.
        /// </summary>
        private BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// Stays 0 until SetDriveFamily is called, and 0 leads to the default branches of
        /// SetVisiableForDrive and FillCombobox.
        /// </summary>
        private ushort nDrvFamily = 0;
        /// <summary>
        /// Axis number times 0x800, set by SetDriveAxis. CheckFrameUsb and isObjectListed subtract
        /// it from incoming indices before matching them against the tables.
        /// </summary>
        private ushort IdxOffset = 0;
        /// <summary>
        /// Picks the language of the description texts in SetText1 to SetText4; anything other than
        /// "ko-KR" or "zh-CN" gives English.
        /// </summary>
        private string Culture = "";


        /// <summary>
        /// Sets initial control states, fills both object tables and binds each numeric text field
        /// to its object and value range. The dynamic brake, emergency stop and torque limit
        /// handlers return while their combo box is not loaded yet, so the selections made here
        /// send nothing through them.
        /// </summary>
        public PanelBasicGeneral()
        {
            InitializeComponent();

            // Read once here, so a later change to ParserFile.Culture does not change the texts of
            // this panel.
            Culture = ParserFile.Culture;


            // The check box handlers write object 0x2004 when the check state changes, so this
            // line can send a write for direction 0 if the box was checked before.
            chkRevRorDir.IsChecked = false;

            cbxDynamicBrakeMode.SelectedIndex = 0;
            cbxEmergencyStopCfg.SelectedIndex = 0;
            cbxTorqueLimitSel.SelectedIndex = 0;

            // The control mode and coordinate handlers have no IsLoaded check. If these
            // assignments change the selection while the handlers are attached, they write 0x3000
            // and 0x3001 and change grid rows.
            cbxControlMode.SelectedIndex = 0;
            cbxCoordinateSelect.SelectedIndex = 0;

            // ElectronicGearPage
            for (int i = 0; i < 64; i++)
            {
                // Items 0 to 63 sit at the position equal to their value, so the selected position
                // can be written as the start index without mapping.
                cbxStartIndex.Items.Add(i);
            }
            // This item sits at position 64, so choosing it makes cbxStartIndex_SelectionChanged
            // write 64 to 0x3008.
            cbxStartIndex.Items.Add("OFF, not used");
            cbxStartIndex.SelectedIndex = 0;



            // Moter Rev Direction
            vectData[0] = new _OBJECT_TUNINNG_();
            // The check box handlers write this object by its decimal number 8196 (0x2004) rather
            // than through this entry.
            vectData[0].Index = 0x2004;
            vectData[0].SubIdx = 0;
            vectData[0].Size = 2;

            //Encoder 펄스수
            vectData[1] = new _OBJECT_TUNINNG_();
            // Sub 0x01 and sub 0x02 share index 0x6091, and CheckFrameUsb tells the motor and
            // shaft fields apart by subindex.
            vectData[1].Index = 0x6091;
            vectData[1].SubIdx = 0x01;
            vectData[1].Size = 4;
            // SetRangeDWord gives the field its object address and limits. The KeyDown handlers
            // later write to the field's own Index and SubIdx, which come from this call.
            txtMotorRev.SetRangeDWord(vectData[1].Index, vectData[1].SubIdx, 0, UInt32.MaxValue);

            //External Encoder 펄스수
            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x6091;
            vectData[2].SubIdx = 0x02;
            vectData[2].Size = 4;
            txtShaftRev.SetRangeDWord(vectData[2].Index, vectData[2].SubIdx, 0, UInt32.MaxValue);


            // Dynamic Brake - PWM Off Timeout
            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x2011;
            vectData[3].SubIdx = 0;
            vectData[3].Size = 2;
            // Word-sized entries are bound with SetRangeWord. This one allows 0 to 1000, while the
            // brake speed and time below allow 0 to 6000 and the torque fields 0 to 5000.
            txtPWMoff.SetRangeWord(vectData[3].Index, vectData[3].SubIdx, 0, 1000);

            // Dynamic Brake Mode
            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x2012;
            vectData[4].SubIdx = 0;
            vectData[4].Size = 2;

            // Dynamic Brake - Brake Output Speed
            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x2407;
            vectData[5].SubIdx = 0;
            vectData[5].Size = 2;
            txtBrakeOutSpeed.SetRangeWord(vectData[5].Index, vectData[5].SubIdx, 0, 6000);

            // Dynamic Brake - Brake Output Time
            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 0x2408;
            vectData[6].SubIdx = 0;
            vectData[6].Size = 2;
            txtBrakeOutTime.SetRangeWord(vectData[6].Index, vectData[6].SubIdx, 0, 6000);

            // Emergency Stop Config
            vectData[7] = new _OBJECT_TUNINNG_();
            vectData[7].Index = 0x2013;
            vectData[7].SubIdx = 0;
            vectData[7].Size = 2;

            // Emergency Stop Torque
            vectData[8] = new _OBJECT_TUNINNG_();
            vectData[8].Index = 0x2113;
            vectData[8].SubIdx = 0;
            vectData[8].Size = 2;
            txtEmerStopTorque.SetRangeWord(vectData[8].Index, vectData[8].SubIdx, 0, 5000);

            // External Positon Torque Limit Value
            vectData[9] = new _OBJECT_TUNINNG_();
            vectData[9].Index = 0x2111;
            vectData[9].SubIdx = 0;
            vectData[9].Size = 2;
            txtExtPosTorqueLimValue.SetRangeWord(vectData[9].Index, vectData[9].SubIdx, 0, 5000);

            // External Negative Torque Limit Value
            vectData[10] = new _OBJECT_TUNINNG_();
            vectData[10].Index = 0x2112;
            vectData[10].SubIdx = 0;
            vectData[10].Size = 2;
            txtExtNegTorqueLimValue.SetRangeWord(vectData[10].Index, vectData[10].SubIdx, 0, 5000);

            // Positive Torque Limit Value
            vectData[11] = new _OBJECT_TUNINNG_();
            vectData[11].Index = 0x60E0;
            vectData[11].SubIdx = 0;
            vectData[11].Size = 2;
            txtPosTorqueLimitValue.SetRangeWord(vectData[11].Index, vectData[11].SubIdx, 0, 5000);

            // Negative Torque Limit Value
            vectData[12] = new _OBJECT_TUNINNG_();
            vectData[12].Index = 0x60E1;
            vectData[12].SubIdx = 0;
            vectData[12].Size = 2;
            txtNegTorqueLimitValue.SetRangeWord(vectData[12].Index, vectData[12].SubIdx, 0, 5000);

            // Max Torque 6072h
            vectData[13] = new _OBJECT_TUNINNG_();
            vectData[13].Index = 0x6072;
            vectData[13].SubIdx = 0;
            vectData[13].Size = 2;
            txtMaxTorque.SetRangeWord(vectData[13].Index, vectData[13].SubIdx, 0, 5000);

            // Torque Limit Select
            vectData[14] = new _OBJECT_TUNINNG_();
            // Written and read back through cbxTorqueLimitSel, whose positions 0 to 4 have
            // description texts in SetText3.
            vectData[14].Index = 0x2110;
            vectData[14].SubIdx = 0;
            vectData[14].Size = 2;

            // 2019.01.15 - Electric Gear
            // Control Mode
            vectData[15] = new _OBJECT_TUNINNG_();
            // Written from cbxControlMode_SelectionChanged. When a reply for it arrives, setting
            // cbxControlMode.SelectedIndex runs that handler again, which writes the value back
            // and lays out the rows.
            vectData[15].Index = 0x3000;
            vectData[15].SubIdx = 0;
            vectData[15].Size = 2;

            // Coordinate Selection
            vectData[16] = new _OBJECT_TUNINNG_();
            vectData[16].Index = 0x3001;
            vectData[16].SubIdx = 0;
            vectData[16].Size = 2;

            // 통신 Baud Rate
            vectData[17] = new _OBJECT_TUNINNG_();
            vectData[17].Index = 0x3002;
            vectData[17].SubIdx = 0;
            vectData[17].Size = 2;

            // Pulse Input Mode
            vectData[18] = new _OBJECT_TUNINNG_();
            vectData[18].Index = 0x3003;
            vectData[18].SubIdx = 0;
            vectData[18].Size = 2;

            // Pulse Input Filter
            vectData[19] = new _OBJECT_TUNINNG_();
            vectData[19].Index = 0x3004;
            vectData[19].SubIdx = 0;
            vectData[19].Size = 2;

            // PLCR mode (PLCR mode)
            vectData[20] = new _OBJECT_TUNINNG_();
            vectData[20].Index = 0x3005;
            vectData[20].SubIdx = 0;
            vectData[20].Size = 2;

            // Four-byte entry shown in txtCurrentIndex; CheckFrameUsb reads it as a 32-bit value.
            vectData[21] = new _OBJECT_TUNINNG_();
            vectData[21].Index = 0x3006;
            vectData[21].SubIdx = 0;
            vectData[21].Size = 4;
            txtCurrentIndex.SetRangeDWord(vectData[21].Index, vectData[21].SubIdx, 0, UInt32.MaxValue);

            // tbModFactor.Text
            vectData[22] = new _OBJECT_TUNINNG_();
            vectData[22].Index = 0x240C;
            vectData[22].SubIdx = 0;
            vectData[22].Size = 4;
            // The range starts at 1, not 0 as in the other double-word fields, and ends at
            // 1073741823, which is 2^30 − 1.
            tbModFactor.SetRangeDWord(vectData[22].Index, vectData[22].SubIdx, 1, 1073741823);

            // From here on the entries have no label. CheckFrameUsb links 0x3007, 0x3008, 0x3009
            // and 0x2030 to cbxEncOutMode, cbxStartIndex, cbxIndexBufferMode and cbxPWMFrequency.
            vectData[23] = new _OBJECT_TUNINNG_();
            vectData[23].Index = 0x3007;
            vectData[23].SubIdx = 0;
            vectData[23].Size = 2;

            vectData[24] = new _OBJECT_TUNINNG_();
            vectData[24].Index = 0x3008;
            vectData[24].SubIdx = 0;
            vectData[24].Size = 2;

            vectData[25] = new _OBJECT_TUNINNG_();
            vectData[25].Index = 0x3009;
            vectData[25].SubIdx = 0;
            vectData[25].Size = 2;

            vectData[26] = new _OBJECT_TUNINNG_();
            vectData[26].Index = 0x2030;
            vectData[26].SubIdx = 0;
            vectData[26].Size = 2;

            //////////////////////////////////////////////////////////////////////////L7C
            // Electronic Gear Mode setup
            L7C_vectData[0] = new _OBJECT_TUNINNG_();
            // Written by cbxEGearMode_SelectionChanged. CheckFrameUsb reads the reply as a signed
            // 16-bit value, unlike the other combo box objects.
            L7C_vectData[0].Index = 0x3014;
            L7C_vectData[0].SubIdx = 0x00;
            L7C_vectData[0].Size = 2;

            // Electronic Gear Offset
            L7C_vectData[1] = new _OBJECT_TUNINNG_();
            L7C_vectData[1].Index = 0x3015;
            L7C_vectData[1].SubIdx = 0x00;
            L7C_vectData[1].Size = 2;
            // The only signed field. It spans the full Int16 range, and its handler writes DATA16S
            // through WriteSdoSWord.
            txtEGearOffset.SetRangeSWord(L7C_vectData[1].Index, L7C_vectData[1].SubIdx, Int16.MinValue, Int16.MaxValue);

            L7C_vectData[2] = new _OBJECT_TUNINNG_();
            L7C_vectData[2].Index = 0x300C;
            L7C_vectData[2].SubIdx = 0x00;
            L7C_vectData[2].Size = 4;
            // Numerators 0x300C to 0x300F and denominators 0x3010 to 0x3013 are four-byte objects.
            // Each is limited to 0 to Int32.MaxValue, so the upper half of the unsigned 32-bit
            // range is not allowed.
            txtEGear1Num.SetRangeDWord(L7C_vectData[2].Index, L7C_vectData[2].SubIdx, 0, Int32.MaxValue);

            L7C_vectData[3] = new _OBJECT_TUNINNG_();
            L7C_vectData[3].Index = 0x300D;
            L7C_vectData[3].SubIdx = 0x00;
            L7C_vectData[3].Size = 4;
            txtEGear2Num.SetRangeDWord(L7C_vectData[3].Index, L7C_vectData[3].SubIdx, 0, Int32.MaxValue);

            L7C_vectData[4] = new _OBJECT_TUNINNG_();
            L7C_vectData[4].Index = 0x300E;
            L7C_vectData[4].SubIdx = 0x00;
            L7C_vectData[4].Size = 4;
            txtEGear3Num.SetRangeDWord(L7C_vectData[4].Index, L7C_vectData[4].SubIdx, 0, Int32.MaxValue);

            L7C_vectData[5] = new _OBJECT_TUNINNG_();
            L7C_vectData[5].Index = 0x300F;
            L7C_vectData[5].SubIdx = 0x00;
            L7C_vectData[5].Size = 4;
            txtEGear4Num.SetRangeDWord(L7C_vectData[5].Index, L7C_vectData[5].SubIdx, 0, Int32.MaxValue);


            L7C_vectData[6] = new _OBJECT_TUNINNG_();
            L7C_vectData[6].Index = 0x3010;
            L7C_vectData[6].SubIdx = 0x00;
            L7C_vectData[6].Size = 4;
            txtEGear1Den.SetRangeDWord(L7C_vectData[6].Index, L7C_vectData[6].SubIdx, 0, Int32.MaxValue);

            L7C_vectData[7] = new _OBJECT_TUNINNG_();
            L7C_vectData[7].Index = 0x3011;
            L7C_vectData[7].SubIdx = 0x00;
            L7C_vectData[7].Size = 4;
            txtEGear2Den.SetRangeDWord(L7C_vectData[7].Index, L7C_vectData[7].SubIdx, 0, Int32.MaxValue);


            L7C_vectData[8] = new _OBJECT_TUNINNG_();
            L7C_vectData[8].Index = 0x3012;
            L7C_vectData[8].SubIdx = 0x00;
            L7C_vectData[8].Size = 4;
            txtEGear3Den.SetRangeDWord(L7C_vectData[8].Index, L7C_vectData[8].SubIdx, 0, Int32.MaxValue);


            L7C_vectData[9] = new _OBJECT_TUNINNG_();
            L7C_vectData[9].Index = 0x3013;
            L7C_vectData[9].SubIdx = 0x00;
            L7C_vectData[9].Size = 4;
            txtEGear4Den.SetRangeDWord(L7C_vectData[9].Index, L7C_vectData[9].SubIdx, 0, Int32.MaxValue);

        }

        /// <summary>
        /// Writes one fixed 32-bit value to object 0x1010, subindex 0x04. Nothing here reads back
        /// or confirms the result.
        /// </summary>
        private void btSave2EEPROM_Click(object sender, RoutedEventArgs e)
        {
            // Save Setting
            msg.WriteSdoDWord(0x1010, 0x04, 0x65766173);
        }

        #region Moter Rev Direction
        /// <summary>
        /// Checked and Unchecked also fire when CheckFrameUsb sets IsChecked from a reply, so a
        /// changed state read from the drive is written back once.
        /// </summary>
        private void chkRevRorDir_Checked(object sender, RoutedEventArgs e)
        {
            // 8196 is 0x2004, the object that vectData[0] reads. A checked box writes 1 and an
            // unchecked box writes 0.
            msg.WriteSdoWord(8196, 0, 0x0001);
        }
        private void chkRevRorDir_Unchecked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(8196, 0, 0x0000);
        }
        #endregion

        #region DynamicBrake
        /// <summary>
        /// 다이나믹 브레이크 동작 방법을 설정합니다.
        /// 0. DBrake->Hold
        /// 1. DBrake->Release
        /// 2. Freerun->Release
        /// 3. Freerun->Hold
        /// </summary>
        private void cbxDynamicBrakeMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips writes while the control is not yet in the visual tree, such as the selection
            // set in the constructor.
            if (!cbxDynamicBrakeMode.IsLoaded)
                return;

            // 8210 is 0x2012. The selected position, 0 to 3, is sent as the mode value without
            // change, and SetText1 then shows the matching description.
            msg.WriteSdoWord(8210, 0, (ushort)cbxDynamicBrakeMode.SelectedIndex);
            SetText1(cbxDynamicBrakeMode.SelectedIndex);
        }
        #endregion
        #region EmergencyStop
        private void cbxEmergencyStopCfg_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxEmergencyStopCfg.IsLoaded)
                return;
            // 8211 is 0x2013. Positions 0 and 1 have texts in SetText2.
            msg.WriteSdoWord(8211, 0, (ushort)cbxEmergencyStopCfg.SelectedIndex);
            SetText2(cbxEmergencyStopCfg.SelectedIndex);
        }
        #endregion
        #region TorqueLimitSelect
        private void cbxTorqueLimitSel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxTorqueLimitSel.IsLoaded)
                return;
            // 8464 is 0x2110, the object shown in cbxTorqueLimitSel.
            msg.WriteSdoWord(8464, 0, (ushort)cbxTorqueLimitSel.SelectedIndex);
            SetText3(cbxTorqueLimitSel.SelectedIndex);
        }
        #endregion


        #region ControlMode
        /// <summary>
        /// Writes the mode and then shows or hides grid items through GridItemShow. The calls run
        /// in order, so where two ranges meet at the same end value, the later call decides.
        /// </summary>
        private void cbxControlMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord((ushort)0x3000, 0, (ushort)cbxControlMode.SelectedIndex);

            Utility utility = new Utility();

            // Positions 0, 8 and 9 take the first branch, which the code marks PTP; every other
            // position takes the second branch.
            if (((ushort)cbxControlMode.SelectedIndex == 0) || ((ushort)cbxControlMode.SelectedIndex == 8) || ((ushort)cbxControlMode.SelectedIndex == 9))
            {
                // PTP
                utility.GridItemShow(true, gridContents, 27, 30, true);
                utility.GridItemShow(true, gridContents, 33, 37, true);
                utility.GridItemShow(false, gridContents, 30, 33, true);

                // With coordinate selection 0, item 29 is hidden again after being shown above.
                // This matches what the coordinate handler does for items 28 to 29.
                if (cbxCoordinateSelect.SelectedIndex == 0)
                    utility.GridItemShow(false, gridContents, 29, 29, true);
            }
            else
            {
                // PLCR
                utility.GridItemShow(false, gridContents, 27, 29, true);
                utility.GridItemShow(false, gridContents, 35, 37, true);
                utility.GridItemShow(true, gridContents, 29, 35, true);
            }
        }
        #endregion


        #region CoordinateSeleciton
        /// <summary>
        /// Shows items 28 to 29 for any coordinate choice other than 0. Enabling tbModFactor is
        /// done only when a 0x3001 reply arrives in CheckFrameUsb, not here.
        /// </summary>
        private void cbxCoordinateSelect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord((ushort)0x3001, 0, (ushort)cbxCoordinateSelect.SelectedIndex);

            Utility utility = new Utility();

            if (cbxCoordinateSelect.SelectedIndex == 0)
                utility.GridItemShow(false, gridContents, 28, 29, true);
            else
                utility.GridItemShow(true, gridContents, 28, 29, true);


        }
        #endregion


        #region Electronic Gear
        /// <summary>
        /// Runs on each key press in the field. The write is sent only when IsChanged reports a
        /// change, and it uses the address bound by SetRangeDWord, here 0x6091 sub 0x01.
        /// </summary>
        private void txtMotorRev_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorRev.IsChanged())
            {
                msg.WriteSdoDWord(txtMotorRev.Index, txtMotorRev.SubIdx, txtMotorRev.oprVal.DATA32);
            }

        }
        /// <summary>
        /// Same pattern for 0x6091 sub 0x02.
        /// </summary>
        private void txtShaftRev_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtShaftRev.IsChanged())
            {
                msg.WriteSdoDWord(txtShaftRev.Index, txtShaftRev.SubIdx, txtShaftRev.oprVal.DATA32);
            }

        }

        #endregion


        #region
        /// <summary>
        /// Uses PreviewKeyDown, which in WPF tunnels and runs before the text box handles the key,
        /// unlike the bubbling KeyDown of the other fields. Writes a 16-bit value.
        /// </summary>
        private void txtPWMoff_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (txtPWMoff.IsChanged())
            {
                msg.WriteSdoWord(txtPWMoff.Index, txtPWMoff.SubIdx, txtPWMoff.oprVal.DATA16);
            }
        }
        #endregion

        #region
        /// <summary>
        /// Word fields send oprVal.DATA16 and double-word fields send oprVal.DATA32; the write size
        /// must match the Size given in vectData.
        /// </summary>
        private void txtBrakeOutSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtBrakeOutSpeed.IsChanged())
            {
                msg.WriteSdoWord(txtBrakeOutSpeed.Index, txtBrakeOutSpeed.SubIdx, txtBrakeOutSpeed.oprVal.DATA16);
            }

        }
        #endregion

        #region
        private void txtBrakeOutTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtBrakeOutTime.IsChanged())
            {
                msg.WriteSdoWord(txtBrakeOutTime.Index, txtBrakeOutTime.SubIdx, txtBrakeOutTime.oprVal.DATA16);
            }

        }
        #endregion

        #region
        private void txtEmerStopTorque_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtEmerStopTorque.IsChanged())
            {
                msg.WriteSdoWord(txtEmerStopTorque.Index, txtEmerStopTorque.SubIdx, txtEmerStopTorque.oprVal.DATA16);
            }

        }
        #endregion

        #region
        private void txtExtPosTorqueLimValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtExtPosTorqueLimValue.IsChanged())
            {
                msg.WriteSdoWord(txtExtPosTorqueLimValue.Index, txtExtPosTorqueLimValue.SubIdx, txtExtPosTorqueLimValue.oprVal.DATA16);
            }

        }
        #endregion

        #region
        private void txtExtNegTorqueLimValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtExtNegTorqueLimValue.IsChanged())
            {

                msg.WriteSdoWord(txtExtNegTorqueLimValue.Index, txtExtNegTorqueLimValue.SubIdx, txtExtNegTorqueLimValue.oprVal.DATA16);
            }

        }
        #endregion

        #region
        private void txtPosTorqueLimitValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtPosTorqueLimitValue.IsChanged())
            {
                msg.WriteSdoWord(txtPosTorqueLimitValue.Index, txtPosTorqueLimitValue.SubIdx, txtPosTorqueLimitValue.oprVal.DATA16);
            }
        }
        #endregion

        #region
        private void txtNegTorqueLimitValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtNegTorqueLimitValue.IsChanged())
            {
                msg.WriteSdoWord(txtNegTorqueLimitValue.Index, txtNegTorqueLimitValue.SubIdx, txtNegTorqueLimitValue.oprVal.DATA16);
            }
        }
        #endregion

        #region
        private void txtMaxTorque_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMaxTorque.IsChanged())
            {
                msg.WriteSdoWord(txtMaxTorque.Index, txtMaxTorque.SubIdx, txtMaxTorque.oprVal.DATA16);
            }
        }
        #endregion


        #region InipulseFrequency
        /// <summary>
        /// The handler name differs from its control, tbModFactor, which is bound to 0x240C with
        /// the range 1 to 2^30 − 1.
        /// </summary>
        private void txtModFactor_KeyDown(object sender, KeyEventArgs e)
        {
            if (tbModFactor.IsChanged())
            {
                msg.WriteSdoDWord(tbModFactor.Index, tbModFactor.SubIdx, tbModFactor.oprVal.DATA32);
            }
        }
        #endregion

        #region PLCR, ELCAM,
        /// <summary>
        /// Writes 0x3006 as a double word from the value bound in the constructor.
        /// </summary>
        private void txtCurrentIndex_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtCurrentIndex.IsChanged())
            {
                msg.WriteSdoDWord(txtCurrentIndex.Index, txtCurrentIndex.SubIdx, txtCurrentIndex.oprVal.DATA32);
            }

        }

        private void cbxStartIndex_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Sends the position directly: 0 to 63 are start indices and 64 is the "OFF, not used"
            // item.
            msg.WriteSdoWord((ushort)0x3008, 0, (ushort)cbxStartIndex.SelectedIndex);
        }

        #endregion


        /// <summary>
        /// This handler and the ones down to cbxPWMFrequency write on every selection change. That
        /// includes changes made by CheckFrameUsb when a reply arrives, so each reply that changes
        /// a selection is written back once.
        /// </summary>
        private void cbxBaudRate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord((ushort)0x3002, 0, (ushort)cbxBaudRate.SelectedIndex);
        }

        private void cbxPulseInputLogic_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord((ushort)0x3003, 0, (ushort)cbxPulseInputLogic.SelectedIndex);
        }

        private void cbxPulseInputFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // FillCombobox clears this list, which drops the selection to -1. Without the check,
            // the ushort cast would send that -1 as 65535.
            if (!cbxPulseInputFilter.IsLoaded || cbxPulseInputFilter.SelectedIndex < 0)
                return;

            msg.WriteSdoWord((ushort)0x3004, 0, (ushort)cbxPulseInputFilter.SelectedIndex);
        }

        private void cbxPLCRmode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord((ushort)0x3005, 0, (ushort)cbxPLCRmode.SelectedIndex);
        }

        private void cbxEncOutMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord((ushort)0x3007, 0, (ushort)cbxEncOutMode.SelectedIndex);
        }

        private void cbxIndexBufferMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord((ushort)0x3009, 0, (ushort)cbxIndexBufferMode.SelectedIndex);
        }

        private void cbxPWMFrequency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord((ushort)0x2030, 0, (ushort)cbxPWMFrequency.SelectedIndex);
        }

        //////////////////////////////////////////////////////////L7C
        private void cbxEGearMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Writes the mode to 0x3014 from the table entry. The offset field is enabled only for
            // modes other than 0, the same rule that CheckFrameUsb applies on read.
            msg.WriteSdoWord(L7C_vectData[0].Index, L7C_vectData[0].SubIdx, (ushort)cbxEGearMode.SelectedIndex);

            if (cbxEGearMode.SelectedIndex == 0)
                txtEGearOffset.IsEnabled = false;
            else
                txtEGearOffset.IsEnabled = true;

            // SetText4 has texts only for positions 0 and 1; other positions leave the previous
            // text shown.
            SetText4((ushort)cbxEGearMode.SelectedIndex);
        }

        private void txtEGearOffset_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtEGearOffset.IsChanged())
            {
                // Sends the signed value, so an offset of −5 reaches WriteSdoSWord as a negative
                // Int16, not as its unsigned bit pattern.
                msg.WriteSdoSWord(L7C_vectData[1].Index, L7C_vectData[1].SubIdx, txtEGearOffset.oprVal.DATA16S);
            }

        }

        private void txtEGear1Num_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtEGear1Num.IsChanged())
            {
                // The EGear handlers take index and subindex from L7C_vectData, not from the text
                // box, so the table and the SetRange call for each field must agree.
                msg.WriteSdoDWord(L7C_vectData[2].Index, L7C_vectData[2].SubIdx, txtEGear1Num.oprVal.DATA32);
            }

        }

        private void txtEGear2Num_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtEGear2Num.IsChanged())
            {
                msg.WriteSdoDWord(L7C_vectData[3].Index, L7C_vectData[3].SubIdx, txtEGear2Num.oprVal.DATA32);
            }


        }

        private void txtEGear3Num_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtEGear3Num.IsChanged())
            {
                msg.WriteSdoDWord(L7C_vectData[4].Index, L7C_vectData[4].SubIdx, txtEGear3Num.oprVal.DATA32);
            }


        }

        private void txtEGear4Num_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtEGear4Num.IsChanged())
            {
                msg.WriteSdoDWord(L7C_vectData[5].Index, L7C_vectData[5].SubIdx, txtEGear4Num.oprVal.DATA32);
            }


        }


        /// <summary>
        /// Denominator handlers follow the same pattern as the numerators, using table entries 6 to
        /// 9.
        /// </summary>
        private void txtEGear1Den_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtEGear1Den.IsChanged())
            {
                msg.WriteSdoDWord(L7C_vectData[6].Index, L7C_vectData[6].SubIdx, txtEGear1Den.oprVal.DATA32);
            }

        }

        private void txtEGear2Den_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtEGear2Den.IsChanged())
            {
                msg.WriteSdoDWord(L7C_vectData[7].Index, L7C_vectData[7].SubIdx, txtEGear2Den.oprVal.DATA32);
            }

        }

        private void txtEGear3Den_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtEGear3Den.IsChanged())
            {
                msg.WriteSdoDWord(L7C_vectData[8].Index, L7C_vectData[8].SubIdx, txtEGear3Den.oprVal.DATA32);
            }

        }

        private void txtEGear4Den_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtEGear4Den.IsChanged())
            {
                msg.WriteSdoDWord(L7C_vectData[9].Index, L7C_vectData[9].SubIdx, txtEGear4Den.oprVal.DATA32);
            }

        }


        /// <summary>
        /// Selects the whole text when a field gets focus, so typing replaces the old value.
        /// </summary>
        private void TextBox_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            textbox.SelectAll();
            textbox.Focus();
        }

        /// <summary>
        /// Sets the dynamic brake description for positions 0 to 3, using the language in Culture.
        /// Any other position, including -1, leaves the text as it was.
        /// </summary>
        private void SetText1(int index)
        {
            // DynamicBrake Mode Text
            if (index == 0)
            {
                switch (Culture)
                {
                    case "ko-KR":
                        txtCbxDynamcBrake.Text = "다이나믹 브레이크를 이용하여 정지 후 Hold";
                        break;
                    case "zh-CN":
                        txtCbxDynamcBrake.Text = "使用Dynamic刹车进行停止后Hold";
                        break;
                    case "en-US":
                    default:
                        txtCbxDynamcBrake.Text = "Hold after stopping the motor using the dynamic brake";
                        break;
                }


            }
            else if (index == 1)
            {
                switch (Culture)
                {
                    case "ko-KR":
                        txtCbxDynamcBrake.Text = "다이나믹 브레이크를 이용하여 정지 후 Release";
                        break;
                    case "zh-CN":
                        txtCbxDynamcBrake.Text = "使用Dynamic刹车进行停止后Release";
                        break;
                    case "en-US":
                    default:
                        txtCbxDynamcBrake.Text = "Release after stopping the motor using the dynamic brake";
                        break;
                }
            }
            else if (index == 2)
            {
                switch (Culture)
                {
                    case "ko-KR":
                        txtCbxDynamcBrake.Text = "프리런 정지 후 Release";
                        break;
                    case "zh-CN":
                        txtCbxDynamcBrake.Text = "Freerun停止后Release";
                        break;
                    case "en-US":
                    default:
                        txtCbxDynamcBrake.Text = "Realese after free-run stop";
                        break;
                }
            }
            else if (index == 3)
            {
                switch (Culture)
                {
                    case "ko-KR":
                        txtCbxDynamcBrake.Text = "프리런 정지 후 Hold";
                        break;
                    case "zh-CN":
                        txtCbxDynamcBrake.Text = "Freerun停止后Hold";
                        break;
                    case "en-US":
                    default:
                        txtCbxDynamcBrake.Text = "Hold after free-run stop";
                        break;
                }
            }
        }
        /// <summary>
        /// Puts the emergency stop description for positions 0 and 1 into txtCbxOverSpeedDetection.
        /// </summary>
        private void SetText2(int index)
        {
            if (index == 0)
            {
                switch (Culture)
                {
                    case "ko-KR":
                        txtCbxOverSpeedDetection.Text = "다이나믹 브레이크 제어모드 (0x2012)에 설정된 방법으로 정지 다이나믹 브레이크를 이용하여 정지 후 토크 명령을 0으로 유지";
                        break;
                    case "zh-CN":
                        txtCbxOverSpeedDetection.Text = "以Dynamic刹车控制模式（0x2012)设定方式进行停止 ,使用Dynamic刹车停止之后，把扭力命令维持0";
                        break;
                    case "en-US":
                    default:
                        txtCbxOverSpeedDetection.Text = "The motor will stop according to the method set in the dynamic brake control mode (0x2012). It will stop using the dyanmic brake and then mantain the torque command to zero ";
                        break;
                }

            }
            else if (index == 1)
            {
                switch (Culture)
                {
                    case "ko-KR":
                        txtCbxOverSpeedDetection.Text = "비상 정지 토크(0x2113)를 이용하여 감속 정지";
                        break;
                    case "zh-CN":
                        txtCbxOverSpeedDetection.Text = "使用紧急停止扭力(0x2113) 进行停止";
                        break;
                    case "en-US":
                    default:
                        txtCbxOverSpeedDetection.Text = "Decelerates to stop using the emergency stop torque (0x2113)";
                        break;
                }
            }
        }
        /// <summary>
        /// Torque limit texts for positions 0 to 4. They list the objects each mode uses, such as
        /// 0x60E0 and 0x60E1 for mode 0.
        /// </summary>
        private void SetText3(int index)
        {
            if (index == 0)
            {
                switch (Culture)
                {
                    case "ko-KR":
                        txtCbxTorqueLimitSel.Text = "운전 방향에 따라 정/역방향의 토크 제한 값에 의해 제한최대값은 최대토크(0x6072)에 의해 제한 ※ 정방향 : 0x60E0, 역방향 : 0x60E1";
                        break;
                    case "zh-CN":	
                        txtCbxTorqueLimitSel.Text = "根据运转方向正/反方向扭力限制值进行限制，限制为最大扭力(0x6072) . ※ 正方向 : 0x60E0, 反方向 : 0x60E1";
                        break;
                    case "en-US":
                    default:
                        txtCbxTorqueLimitSel.Text = "Limits the torque using positive/negative torque limit values according to the moving direction; the maximum value is limited by the maximum torque : 0x6072 Forward :0x60E0 Backward : 0x60E1";
                        break;
                }
            }
            else if (index == 1)
            {
                switch (Culture)
                {
                    case "ko-KR":
                        txtCbxTorqueLimitSel.Text = "운전 방향에 관계없이최대토크(0x6072)에 의해 제한";
                        break;
                    case "zh-CN":
                        txtCbxTorqueLimitSel.Text = "不管运转方向根据最大扭力 (0x6072)进行限制";
                        break;
                    case "en-US":
                    default:
                        txtCbxTorqueLimitSel.Text = "Limits the torque only by the maximum torque (0x6072) irrespective of the moving direcation";
                        break;
                }
            }
            else if (index == 2)
            {
                switch (Culture)
                {
                    case "ko-KR":
                        txtCbxTorqueLimitSel.Text = "운전 방향에 따라정/역 토크 제한 값에 의해 제한  ※ 정방향 : 0x2111 역방향 : 0x2112";
                        break;
                    case "zh-CN":
                        txtCbxTorqueLimitSel.Text = "根据运转方向正/反扭力限制值，进行限制   . ※ 正方向 : 0x2111, 反方向 : 0x2112";
                        break;
                    case "en-US":
                    default:
                        txtCbxTorqueLimitSel.Text = "Limits the torque using external positive/negative torque limit values according to the moving direction; Forward : 0x2111 Backward : 0x2112";
                        break;
                }
            }
            else if (index == 3)
            {
                switch (Culture)
                {
                    case "ko-KR":
                        txtCbxTorqueLimitSel.Text = "운전 방향 및 토크 제한 신호에 따라 내부 및 외부 토크 제한 값을 사용하여 제한 ※ 정방향: 0x60E0 (P_CL 신호 미입력 시) or 0x2111 (P_CL 신호 입력 시) - 역방향: 0x60E1 (N_CL 신호 미입력 시) or 0x2112 (N_CL 신호 입력 시)";
                        break;
                    case "zh-CN":
                        txtCbxTorqueLimitSel.Text = "根据运转方向及扭力限制信号并通过内部及外部扭力限制值，进行限制 ※ 正方向: 0x60E0 (P_CL 未输入信号时)  or 0x2111 (P_CL 输入信号时) - 反方向: 0x60E1 (N_CL 信号为输入时) or 0x2112 (N_CL 信号输入时)";
                        break;
                    case "en-US":
                    default:
                        txtCbxTorqueLimitSel.Text = "Limits the torque using the internal and external torque limit values according to the moving direction and the torque limit signal.  - Forward: 0x60E0 (if P_CL signal is OFF) or 0x2111 (if P_CL signal is ON) - Backward: 0x60E1 (if N_CL signal is OFF) or 0x2112 (if N_CL signal is ON)";
                        break;
                }
            }
            else if (index == 4)
            {
                switch (Culture)
                {
                    case "ko-KR":
                        txtCbxTorqueLimitSel.Text = "아날로그 입력 토크 제한 값에 의해 제한(PEGA 시리즈는 해당안됨)";
                        break;
                    case "zh-CN":
                        txtCbxTorqueLimitSel.Text = "根据模拟输入扭力限制值，进行限制（PEGA系列无法使用)";
                        break;
                    case "en-US":
                    default:
                        txtCbxTorqueLimitSel.Text = "Limits the torque using analog torque limit input (Not valid for PEGA series)";
                        break;
                }
            }
        }
        /// <summary>
        /// Positions 0 and 1 only. The zh-CN case uses the same English text as the default.
        /// </summary>
        private void SetText4(int index)
        {
            if (index == 0)
            {
                switch (Culture)
                {
                    case "ko-KR":
                        txtCbxEGearMode.Text = "EGEAR1,2 접점을 이용하여 전자 기어비 1~4 를 선택하여 사용";
                        break;
                    case "zh-CN":
                        txtCbxEGearMode.Text = "Use Electric Gear 1~4";
                        break;
                    case "en-US":
                    default:
                        txtCbxEGearMode.Text = "Use Electric Gear 1~4";
                        break;
                }
            }
            else if (index == 1)
            {
                switch (Culture)
                {
                    case "ko-KR":
                        txtCbxEGearMode.Text = "전자기어비 분자 1에 오프셋[0x3015] 적용";
                        break;
                    case "zh-CN":
                        txtCbxEGearMode.Text = "Use Elsctric Gear Offset [0x3015]";
                        break;
                    case "en-US":
                    default:
                        txtCbxEGearMode.Text = "Use Elsctric Gear Offset [0x3015]";
                        break;

                }
            }
        }


        #region "interface"

        /// <summary>
        /// Passes straight through to msg, which owns the send queue.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// After handing the frame to msg, drains the whole receive queue at once, so controls are
        /// updated on each call rather than in a separate pass.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            this.UpdateChartData();
        }

        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        /// <summary>
        /// Handles one reply. Index and byte count come in swapped byte order and are turned around
        /// with SWAP16. Only frames with ProtocolCtrl 0 are handled, and indices not listed below
        /// are ignored. The byte count is read but not used.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            ushort idx = msg.SWAP16(frame.sd.Index);
            byte subidx = frame.sd.SubIndex;
            ushort size = msg.SWAP16(frame.sd.NumberofBytes);

            // Removes the axis offset. For example, with axis 1 the offset is 0x800, so 0x2804
            // - 0x800 gives 0x2004, the motor direction case.
            idx = (ushort)(idx - IdxOffset);

            if (frame.sd.ProtocolCtrl == 0) // SDO
            {
                switch (idx)
                {
                    case 0x2004:    // Motor Rev Direction
                        // Only bit 0 of the word sets the check box, so a value of 3 shows as
                        // checked and 2 as unchecked.
                        chkRevRorDir.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x01) == 0x01) ? true : false;
                        break;


                    case 0x6091:
                        // Both fields share 0x6091, so the subindex picks the target; a third
                        // subindex updates nothing.
                        if (subidx == 0x01)
                            txtMotorRev.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));

                        if (subidx == 0x02)
                            txtShaftRev.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));

                        break;

                    case 0x2011:    // Dynamic Brake - PWM Off Timeout
                        txtPWMoff.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2012:    // Dynamic Brake Mode
                        // The value is used directly as the list position. When a loaded handler
                        // is attached, it writes the value again and calls SetText1, so the
                        // description is set twice.
                        cbxDynamicBrakeMode.SelectedIndex = (int)(msg.SWAP16(frame.sd.DataWord));
                        SetText1(cbxDynamicBrakeMode.SelectedIndex);
                        break;
                    case 0x2407:    // Dynamic Brake - Brake Output Speed
                        txtBrakeOutSpeed.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2408:    // Dynamic Brake - Brake Output Time
                        txtBrakeOutTime.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2013:    // Emergency Stop Config
                        cbxEmergencyStopCfg.SelectedIndex = (int)(msg.SWAP16(frame.sd.DataWord));
                        SetText2(cbxEmergencyStopCfg.SelectedIndex);
                        break;
                    case 0x2113:    // Emergency Stop Torque
                        txtEmerStopTorque.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2110:    // Torque Limit Select
                        cbxTorqueLimitSel.SelectedIndex = (int)(msg.SWAP16(frame.sd.DataWord));
                        SetText3(cbxTorqueLimitSel.SelectedIndex);
                        break;
                    case 0x2111:    // External Positon Torque Limit Value
                        txtExtPosTorqueLimValue.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2112:    // External Negative Torque Limit Value
                        txtExtNegTorqueLimValue.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x60E0:    // Positive Torque Limit Value
                        txtPosTorqueLimitValue.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x60E1:    // Negative Torque Limit Value
                        txtNegTorqueLimitValue.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x6072:    // Max Torque Value
                        txtMaxTorque.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;


                    // 2019.01.16 - Electric Gear & PLCR
                    case 0x3000:    // Control Mode
                        // Only sets the selection. Row layout happens because
                        // cbxControlMode_SelectionChanged runs when the selection changes.
                        cbxControlMode.SelectedIndex = (int)(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x3001:    // coordinate selection
                        cbxCoordinateSelect.SelectedIndex = (int)(msg.SWAP16(frame.sd.DataWord));

                        // tbModFactor can be edited only when a reply reports a coordinate
                        // selection other than 0.
                        if (cbxCoordinateSelect.SelectedIndex == 0)
                            tbModFactor.IsEnabled = false;
                        else
                            tbModFactor.IsEnabled = true;

                        break;
                    case 0x240C:
                        tbModFactor.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;

                    case 0x3002:    // 통신 Baud Rate
                        cbxBaudRate.SelectedIndex = (int)(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x3003:    // Pulse Input Mode
                        cbxPulseInputLogic.SelectedIndex = (int)(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x3004:    // Pulse input Filter
                        // The list was filled by FillCombobox in EnterPanel before reading, so
                        // this position refers to the filter list of the current drive family.
                        cbxPulseInputFilter.SelectedIndex = (int)(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x3005:    // PLCR mode
                        cbxPLCRmode.SelectedIndex = (int)(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x3006:    // current index
                        txtCurrentIndex.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;
                    case 0x3007:    // active ecnt speed
                        cbxEncOutMode.SelectedIndex = (int)(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x3008:    // START INDEX
                        cbxStartIndex.SelectedIndex = (int)(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x3009:    // INDEX BUFFER MODE
                        cbxIndexBufferMode.SelectedIndex = (int)(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2030:    // INIPALS PWM FREQUENCY
                        cbxPWMFrequency.SelectedIndex = (int)(msg.SWAP16(frame.sd.DataWord));
                        break;

                    // L7C Electronic Gear value
                    case 0x300C:    // electronic gear 1 numerator
                        txtEGear1Num.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;

                    case 0x300D:    // electronic gear 2 numerator
                        txtEGear2Num.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;

                    case 0x300E:    // electronic gear 3 numerator
                        txtEGear3Num.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;

                    case 0x300F:    // electronic gear 4 numerator
                        txtEGear4Num.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;

                    case 0x3010:    // electronic gear 1 denominator
                        txtEGear1Den.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;

                    case 0x3011:    // electronic gear 2 denominator
                        txtEGear2Den.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;

                    case 0x3012:    // electronic gear 3 denominator
                        txtEGear3Den.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;

                    case 0x3013:    // electronic gear 4 denominator
                        txtEGear4Den.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;

                    case 0x3014:    // electronic gear mode
                        // Read as signed. A −1 turns off the selection; the offset field is then
                        // enabled, and SetText4 gets 65535 from the ushort cast, which matches no
                        // branch.
                        cbxEGearMode.SelectedIndex = (int)(msg.SWAPI16(frame.sd.DataInt16));

                        if (cbxEGearMode.SelectedIndex == 0)
                            txtEGearOffset.IsEnabled = false;
                        else
                            txtEGearOffset.IsEnabled = true;

                        SetText4((ushort)cbxEGearMode.SelectedIndex);
                        break;

                    case 0x3015:    // electronic gear offset
                        // Shown as a signed number, matching the Int16 range set in the
                        // constructor.
                        txtEGearOffset.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                }
            }
        }

        /// <summary>
        /// Sends one read for each table entry, in table order, and adds the extra L7C entries only
        /// for family 10. The values arrive later through AddtoQueue and CheckFrameUsb, not as
        /// results of this method.
        /// </summary>
        private void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                if (vectData[i].Size == 1)
                    msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Size == 2)
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Size == 4)
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
            }

            if (nDrvFamily == 10)
            {
                for (int i = 0; i < L7C_vectData.Length; i++)
                {
                    if (L7C_vectData[i].Size == 1)
                        msg.ReadSdoByte(L7C_vectData[i].Index, L7C_vectData[i].SubIdx);
                    else if (L7C_vectData[i].Size == 2)
                        msg.ReadSdoWord(L7C_vectData[i].Index, L7C_vectData[i].SubIdx);
                    else if (L7C_vectData[i].Size == 4)
                        msg.ReadSdoDWord(L7C_vectData[i].Index, L7C_vectData[i].SubIdx);
                }
            }

        }

        public void StopCommandAndHidePanel()
        {

        }
        /// <summary>
        /// Only reads again; it does not change rows or lists as EnterPanel does.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        /// <summary>
        /// Holds msg.lockObj for the whole drain, so the frames are handled one after another in
        /// queue order. Handlers triggered by control updates inside CheckFrameUsb run while the
        /// lock is still held.
        /// </summary>
        public void UpdateChartData()
        {
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    this.CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        /// <summary>
        /// Order matters: rows are laid out and the filter list is filled for the current family
        /// before reading, so the 0x3004 reply selects from the right list.
        /// </summary>
        public void EnterPanel()
        {
            isActive = true;
            SetVisiableForDrive();
            FillCombobox(nDrvFamily);

            this.ReadParameters();
        }
        public void ExitPanel()
        {
            isActive = false;
        }
        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Uses the same offset removal as CheckFrameUsb. The L7C objects count only when the drive
        /// family is 10.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            // Works in ushort arithmetic, matching CheckFrameUsb. With axis 1, an incoming 0x3800
            // becomes 0x3000 and is found in vectData.
            index = (ushort)(index - IdxOffset);
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }

            if (nDrvFamily == 10)
            {
                for (int i = 0; i < L7C_vectData.Length; i++)
                {
                    if (index == L7C_vectData[i].Index)
                        return true;
                }
            }

            return false;
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        /// <summary>
        /// Changes only the row visibility. The filter list is refilled and parameters are read
        /// only when EnterPanel is called later.
        /// </summary>
        public void SetDriveFamily(ushort drvType)
        {
            this.nDrvFamily = drvType;
            SetVisiableForDrive();
        }
        public void SetDriveAxis(ushort numAxis, string Axis)
        {
            // Axis 2 gives 0x1000, so replies at 0x4000 are treated as 0x3000. The ushort cast
            // wraps at 0x10000, so axis 32 gives an offset of 0. Then reads all parameters again.
            this.IdxOffset = (ushort)(numAxis * 0x800);
            this.ReadParameters();
        }

        /// <summary>
        /// Static, so all instances of the panel share it. It is only a copy that FillCombobox uses
        /// to fill the list.
        /// </summary>
        static string[] filter_item;
        private void FillCombobox(ushort nDrvFamily)
        {
            // Clearing the list raises cbxPulseInputFilter_SelectionChanged with position -1, and
            // that handler's check keeps it from writing.
            cbxPulseInputFilter.Items.Clear();


            // Family 10 uses the L7C filter list, and every other family, including the default 0,
            // uses the L7P list.
            switch (nDrvFamily)
            {
                case 10:
                    filter_item = new string[SelsaVan.Filter_Frequency.L7C.Length];
                    Array.Copy(SelsaVan.Filter_Frequency.L7C, filter_item, SelsaVan.Filter_Frequency.L7C.Length);
                    break;

                default:
                    filter_item = new string[SelsaVan.Filter_Frequency.L7P.Length];
                    Array.Copy(SelsaVan.Filter_Frequency.L7P, filter_item, SelsaVan.Filter_Frequency.L7P.Length);
                    break;
            }

            foreach (string full_filter_item in filter_item)
                cbxPulseInputFilter.Items.Add(full_filter_item);

        }

        public void SetVisiableForDrive()
        {
            Utility utility = new Utility();
            // Shows items 0 to 39 first, so items hidden for an earlier family come back before
            // this family's hiding is applied.
            utility.GridItemShow(true, gridContents, 0, 39, true);
            switch (nDrvFamily)
            {
                // Families 2 and 3, and any family not listed, hide items 6 to 10. Family 10 hides
                // 4 to 5 instead. Families 2 and 10 also hide 38 to 39.
                case 2:
                    utility.GridItemShow(false, gridContents, 6, 10, false);
                    utility.GridItemShow(false, gridContents, 38, 39, false);
                    break;
                case 10:
                    utility.GridItemShow(false, gridContents, 4, 5, false);
                    utility.GridItemShow(false, gridContents, 38, 39, false);
                    break;
                case 3:
                    utility.GridItemShow(false, gridContents, 6, 10, false);
                    break;

                // Any family not listed, including 0 before SetDriveFamily is called, also hides
                // items 26 to 39.
                default:
                    utility.GridItemShow(false, gridContents, 6, 10, false);
                    utility.GridItemShow(false, gridContents, 26, 39, false);
                    break;
            }
        }

        #endregion
    }
}
