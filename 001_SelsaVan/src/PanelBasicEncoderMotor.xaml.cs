/*
 * Presents a drive's motor and encoder settings in a WPF panel and keeps them in step with the
 * drive through object reads and writes sent by the one BaseProtocol instance msg. The constructor
 * builds a 37-entry table of object index, subindex and byte length, and binds the edit boxes to
 * those objects with value limits. Edit and selection handlers each write one object, and replies
 * come back through AddtoQueue and UpdateChartData into CheckFrameUsb, which routes each index to
 * a control or a public static field. SetDriveFamily must run before the lists and index table fit
 * a drive: it shifts the 10240-range indexes by 128 for some families and refills the combo boxes.
 * SetDriveAxis sets the offset that is masked off incoming indexes. EnterPanel resets the table,
 * sends the motor-parameter load writes and then reads every entry.
 */
using System;
using System.Linq;
using System.Globalization;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;


namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelBasicEncoderMotor.xaml
    /// </summary>
    public partial class PanelBasicEncoderMotor : System.Windows.Controls.UserControl, IPanel
    {
        /// <summary>
        /// Set by EnterPanel and cleared by ExitPanel; isPanelActive only reports it.
        /// </summary>
        private bool isActive;
        /// <summary>
        /// These statics belong to the class, not to one panel, so every instance sees the same
        /// values. Some are filled from drive replies in CheckFrameUsb and some from
        /// btSetupDetail_Click, and ApplyMotorAndEncoderConfig sends all of them back.
        /// </summary>
        public static ushort MotorEncoderType;
        public static ushort LoadEncoderType; 
        /// <summary>
        /// Filled only from replies to object 8234. Object 8235 fills LoadEncoderConfig the same
        /// way.
        /// </summary>
        public static uint MotorEncoderConfig; 
        public static uint LoadEncoderConfig; 
        /// <summary>
        /// Set only in btSetupDetail_Click, from the grating period box.
        /// </summary>
        public static ushort GratingPeriod;
        /// <summary>
        /// Updated from every reply to 8194, even while the linear check box hides that value from
        /// the resolution box.
        /// </summary>
        public static uint ResolutionRotary;
        /// <summary>
        /// Updated from every reply to 8217, even while the rotary layout is shown.
        /// </summary>
        public static ushort ResolutionLinear;
        public static ushort SoftwareProtection;
        public static ushort ThermalSensor1Fitted;
        public static ushort ThermalSensor2Fitted;
        public static ushort LoadEncoderDirection;
        public static ushort OperationTimeAtPeak;
        /// <summary>
        /// Taken from the motor type selection in btSetupDetail_Click. No reply writes it.
        /// </summary>
        public static ushort MotorType;
        /// <summary>
        /// Set from replies to the 10253 object and sent back as a float by
        /// ApplyMotorAndEncoderConfig.
        /// </summary>
        public static float ThermalTC;   
        public static ushort PolePitch;
        public static uint ScaleNum; 
        public static uint ScaleDen; 
        public static ushort LinePerRevolution;
        /// <summary>
        /// Last value read from or written to object 8224. Bit 0 follows the phase swap box and bit
        /// 15 follows the single-ended box. Each handler changes only its own bit and then writes
        /// the whole word.
        /// </summary>
        public static ushort bkHallPhaseConfig; 
        
        /// <summary>
        /// One drive object. Lenght is the size in bytes. ReadParameters and ErrorParsing issue a
        /// byte, word or dword read for 1, 2 or 4 and skip any other value.
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        }
        
        /// <summary>
        /// The entry positions are fixed. Handlers for the 10240-range boxes use vectData[n].Index,
        /// and ErrorParsing rereads entries 0 to 11. Insert new objects at the end so these
        /// positions still line up.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[37];

        /// <summary>
        /// Every read and write, and the received-frame queue, go through this single instance.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();


        /// <summary>
        /// Stays 0 until SetDriveFamily runs. It selects the combo lists, the 128 index shift, the
        /// encoder texts and which groups are enabled.
        /// </summary>
        ushort nDrvFamily = 0;
        /// <summary>
        /// Equals numAxis * 2048, set by SetDriveAxis. Incoming indexes are ANDed with its
        /// complement, so its bits are cleared rather than subtracted.
        /// </summary>
        ushort IdxOffset = 0;

        /// <summary>
        /// Fills vectData with unshifted indexes. SetDriveFamily or EnterPanel later moves them
        /// through ResetObjectList. Each SetRange call gives a box its object and the limits it
        /// accepts.
        /// </summary>
        public PanelBasicEncoderMotor()
        {
            InitializeComponent();
            // Default selections are set before the control loads. The encoder, commutation and
            // configuration handlers return early while not loaded.
            cbxTypeMotor.SelectedIndex = 0;
            cbxEncoderType.SelectedIndex = 0;
            cbxComMethod.SelectedIndex = 0;
            cbxEncConfig.SelectedIndex = 0;

            chkThirdPartyMotor.IsChecked = false;
            chkLinearMotorSetup.IsChecked = false;

            // The pole pitch box is enabled when a linear motor is checked. The commutation boxes
            // are enabled when a commutation method other than 0 is chosen.
            txtMagneticPolePitch.IsEnabled = false;
            txtCommutationCurrent.IsEnabled = false;
            txtCommutationTime.IsEnabled = false;
            txtEncoderRes.IsEnabled = true;

            // Entry 0 is the motor type. cbxTypeMotor_SelectionChanged writes through this entry,
            // so the write follows any family shift.
            vectData[0].Index = 10240;
            vectData[0].SubIdx = 0;
            vectData[0].Lenght = 2;

            vectData[1].Index = 10241;
            vectData[1].SubIdx = 0;
            vectData[1].Lenght = 2;
            // The 2 to 1000 limits apply to the value typed in the box. The KeyDown handler still
            // sends to vectData[1].Index, because ResetObjectList shifts only vectData and not the
            // box's own Index.
            txtNumberPoles.SetRangeWord(vectData[1].Index, vectData[1].SubIdx, 2, 1000);


            vectData[2].Index = 10242;
            vectData[2].SubIdx = 0;
            vectData[2].Lenght = 4;

            // The float boxes accept 0 up to 2147483647. The parsing in the KeyDown handlers also
            // rejects signs and exponents.
            txtRatedCurrent.SetRangeFloat(vectData[2].Index, vectData[2].SubIdx, 0.0f, 2147483647f);

            vectData[3].Index = 10243;
            vectData[3].SubIdx = 0;
            vectData[3].Lenght = 4;

            txtMaximumCurrent.SetRangeFloat(vectData[3].Index, vectData[3].SubIdx, 0.0f, 2147483647f);


            vectData[4].Index = 10244;
            vectData[4].SubIdx = 0;
            vectData[4].Lenght = 2;
            // Rated and maximum speed are words limited to 1 to 60000. They are shown in rpm or
            // mm/s depending on the linear check box.
            txtRatedSpeed.SetRangeWord(vectData[4].Index, vectData[4].SubIdx, 1, 60000);


            vectData[5].Index = 10245;
            vectData[5].SubIdx = 0;
            vectData[5].Lenght = 2;
            txtMaximumSpeed.SetRangeWord(vectData[5].Index, vectData[5].SubIdx, 1, 60000);


            vectData[6].Index = 10246;
            vectData[6].SubIdx = 0;
            vectData[6].Lenght = 4;

            txtInertiaOrMass.SetRangeFloat(vectData[6].Index, vectData[6].SubIdx, 0.0f, 2147483647f);

            vectData[7].Index = 10247;
            vectData[7].SubIdx = 0;
            vectData[7].Lenght = 4;

            txtTorqueOrForce.SetRangeFloat(vectData[7].Index, vectData[7].SubIdx, 0.0f, 2147483647f);

            vectData[8].Index = 10248;
            vectData[8].SubIdx = 0;
            vectData[8].Lenght = 4;

            txtPhaseResistence.SetRangeFloat(vectData[8].Index, vectData[8].SubIdx, 0.0f, 2147483647f);

            vectData[9].Index = 10249;
            vectData[9].SubIdx = 0;
            vectData[9].Lenght = 4;

            txtPhaseInductance.SetRangeFloat(vectData[9].Index, vectData[9].SubIdx, 0.0f, 2147483647f);

            vectData[10].Index = 10250;
            vectData[10].SubIdx = 0;
            vectData[10].Lenght = 2;

            // TN curve data 1 is a word, but TN curve data 2 in entry 11 is a four-byte float.
            txtTNCurve1.SetRangeWord(vectData[10].Index, vectData[10].SubIdx, 1, 60000);

            vectData[11].Index = 10251;
            vectData[11].SubIdx = 0;
            vectData[11].Lenght = 4;

            txtTNCurve2.SetRangeFloat(vectData[11].Index, vectData[11].SubIdx, 0, 2147483647f);

            vectData[12].Index = 10252;
            vectData[12].SubIdx = 0;
            vectData[12].Lenght = 2;

            // Hall offset accepts 0 to 60000 and is the last entry ErrorParsing does not reread.
            txtHallOffset.SetRangeWord(vectData[12].Index, vectData[12].SubIdx, 0, 60000);

            // 13
            vectData[13].Index = 10240;
            vectData[13].SubIdx = 0;
            vectData[13].Lenght = 2;

            // 14
            vectData[14].Index = 8192;
            vectData[14].SubIdx = 0;
            vectData[14].Lenght = 2;
            // 9999 is the motor ID that the third-party check box writes and that CheckFrameUsb
            // treats as a third-party motor.
            txtMotorID.SetRangeWord(vectData[14].Index, vectData[14].SubIdx, 1, 9999);

            // 15
            vectData[15].Index = 8216;
            vectData[15].SubIdx = 0;
            vectData[15].Lenght = 2;
            // Shares entry 15's index 8216 with PolePitch in ApplyMotorAndEncoderConfig.
            txtMagneticPolePitch.SetRangeWord(vectData[15].Index, vectData[15].SubIdx, 1, 65535);

            // 16
            vectData[16].Index = 8218;
            vectData[16].SubIdx = 0;
            vectData[16].Lenght = 2;

            // 17
            vectData[17].Index = 8219;
            vectData[17].SubIdx = 0;
            vectData[17].Lenght = 2;
            txtCommutationCurrent.SetRangeWord(vectData[17].Index, vectData[17].SubIdx, 0, 1000);

            //18
            vectData[18].Index = 8220;
            vectData[18].SubIdx = 0;
            vectData[18].Lenght = 2;
            txtCommutationTime.SetRangeWord(vectData[18].Index, vectData[18].SubIdx, 500, 5000);

            // 19
            vectData[19].Index = 8193;
            vectData[19].SubIdx = 0;
            vectData[19].Lenght = 2;

            // 20
            vectData[20].Index = 8217;
            vectData[20].SubIdx = 0;
            vectData[20].Lenght = 2;

            // 21
            vectData[21].Index = 8197;
            vectData[21].SubIdx = 0;
            vectData[21].Lenght = 2;

            // 22
            vectData[22].Index = 8194;
            vectData[22].SubIdx = 0;
            vectData[22].Lenght = 4;

            // 23
            vectData[23].Index = 8221;
            vectData[23].SubIdx = 0;
            vectData[23].Lenght = 2;
            txtGratingPrd.SetRangeWord(vectData[23].Index, vectData[23].SubIdx, 1, 65535);

            // The box was unchecked just above, so at construction the rotary dword binding is
            // always the one used. The linear check box handlers switch the binding later.
            if(chkLinearMotorSetup.IsChecked==true)
                txtEncoderRes.SetRangeWord(vectData[20].Index, vectData[20].SubIdx, 1, 65535);
            else
                txtEncoderRes.SetRangeDWord(vectData[22].Index, vectData[22].SubIdx, 1, 2147483648u);


            // 24 ScaleNum
            vectData[24].Index = 8229;
            vectData[24].SubIdx = 0;
            vectData[24].Lenght = 4;

            // 25 ScaleDen
            vectData[25].Index = 8230;
            vectData[25].SubIdx = 0;
            vectData[25].Lenght = 4;

            // 26 Load encoder type
            vectData[26].Index = 8225;
            vectData[26].SubIdx = 0;
            vectData[26].Lenght = 2;

            // 27 Motor encoder configuration
            vectData[27].Index = 8234;
            vectData[27].SubIdx = 0;
            vectData[27].Lenght = 4;

            // 28 Load encoder configuration
            vectData[28].Index = 8235;
            vectData[28].SubIdx = 0;
            vectData[28].Lenght = 4;

            // 29 Software protection
            vectData[29].Index = 8244;
            vectData[29].SubIdx = 0;
            vectData[29].Lenght = 2;

            // 30 Thermal sensor 1 fitted
            vectData[30].Index = 8245;
            vectData[30].SubIdx = 0;
            vectData[30].Lenght = 2;

            // 31 Thermal sensor 2 fitted
            vectData[31].Index = 8246;
            vectData[31].SubIdx = 0;
            vectData[31].Lenght = 2;

            // 32 Load encoder direction
            vectData[32].Index = 8226;
            vectData[32].SubIdx = 0;
            vectData[32].Lenght = 2;

            // 33 Operation time at peak
            vectData[33].Index = 8241;
            vectData[33].SubIdx = 0;
            vectData[33].Lenght = 2;

            // 34 thermal time constant
            vectData[34].Index = 10253;
            vectData[34].SubIdx = 0;
            vectData[34].Lenght = 4;
            txtMotorThermalTC.SetRangeFloat(vectData[34].Index, vectData[34].SubIdx, 0, 2147483647f);

            // 35 Line per revolution
            vectData[35].Index = 8236;
            vectData[35].SubIdx = 0;
            vectData[35].Lenght = 2;
            
            // 36 Hall phase configuration
            vectData[36].Index = 8224;
            vectData[36].SubIdx = 0;
            vectData[36].Lenght = 2;
     }


        /// <summary>
        /// Sends one fixed 32-bit value to object 4112, subindex 4. Nothing else on the panel
        /// changes.
        /// </summary>
        private void btSave2EEPROM_Click(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoDWord(4112, 4, 0x65766173u);
        }

        #region "encoder"
        private void cbxEncoderType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Before the control is loaded, selection changes send nothing. This covers the
            // SelectedIndex set in the constructor and in FillComboBox. Once loaded, selections
            // made from drive replies are written back as well, but not the cleared selection.
            if (!cbxEncoderType.IsLoaded || cbxEncoderType.SelectedIndex < 0) return;
            // The list position itself is the value sent, so the item order in FillComboBox for
            // each family must match the drive's numbering.
            msg.WriteSdoWord(8193, 0, (UInt16)cbxEncoderType.SelectedIndex);
            SetTextEncoderType(cbxEncoderType.SelectedIndex);
            
            // The grating period applies to one encoder entry only: index 5 ("Sinusoidal, Port B")
            // in the family 3 list and index 7 in the others. For example, with family 0, index 7
            // enables the box and index 6 disables it.
            if (nDrvFamily == 3)
            {
                if (cbxEncoderType.SelectedIndex == 5) txtGratingPrd.IsEnabled = true;
                else txtGratingPrd.IsEnabled = false;
            }
            else
            {
                if (cbxEncoderType.SelectedIndex == 7) txtGratingPrd.IsEnabled = true;
                else txtGratingPrd.IsEnabled = false;
            }

            // Single-ended input is offered only for list index 0 with a motor ID of exactly
            // "9999". txtMotorID_KeyDown and the 8193 reply repeat the same test.
            if (cbxEncoderType.SelectedIndex == 0 && txtMotorID.tb.Text == "9999")
                chkUseSingleEnded.IsEnabled = true;
            else
                chkUseSingleEnded.IsEnabled = false;

            Description_EncType(cbxEncoderType.SelectedIndex);
        }

        

        /// <summary>
        /// Chooses the unit for the resolution label and adds the incremental-encoder hint for the
        /// low list indexes. For example, family 0 with index 1 gets " ppr" plus the hint, family
        /// 10 with index 1 gets only the unit, and families 4 and 5 never get the hint.
        /// </summary>
        private void Description_EncType(int selectedIndex)
        {
            bool storeDefaultFormat = false;
            string unit;
            if (chkLinearMotorSetup.IsChecked == true) unit = "nm";
            else unit = " ppr";

            if (nDrvFamily == 10)
            {
                if (selectedIndex < 1) storeDefaultFormat = true;
            }
            else if (nDrvFamily != 4 && nDrvFamily != 5)
            {
                if (selectedIndex < 2) storeDefaultFormat = true;
            }

            if (storeDefaultFormat)
            {
                // Any culture other than ko-KR and zh-CN falls through to the English text.
                switch (ParserFile.Culture)
                {
                    case "ko-KR":
                        lbResolution.Content = unit + "  (인크리멘탈 엔코더의 경우 엔코더의 해상도(분해능)를 4 체배 기준 pulse(count) 단위로 설정합니다.)";
                        break;
                    case "zh-CN":
                        lbResolution.Content = unit + "  (对于增量式编码器，以脉冲（计数）为单位，以 4 的倍数设置编码器分辨率.)";
                        break;
                    case "en-US":
                    default:
                        lbResolution.Content = unit + "  (For incremental encoder, Set the encoder resolution in the unit of pulse (count) and in multiples of 4.)";
                        break;
                }
            }
            else
            {
                lbResolution.Content = unit;
            }
        }

        /// <summary>
        /// The linear check box decides both the object and the width. A linear motor writes 16
        /// bits to 8217 (entry 20) and a rotary motor writes 32 bits to 8194 (entry 22), matching
        /// the box's current range binding.
        /// </summary>
        private void txtEncoderRes_KeyDown(object sender, KeyEventArgs e)
        {
            // Like every KeyDown handler here, it sends only when IsChanged reports true for the
            // box.
            if (txtEncoderRes.IsChanged())
            {
                if (chkLinearMotorSetup.IsChecked == true)
                    msg.WriteSdoWord(8217, 0, txtEncoderRes.oprVal.DATA16);
                else
                    msg.WriteSdoDWord(8194, 0, txtEncoderRes.oprVal.DATA32);
            }
        }

        private void txtGratingPrd_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtGratingPrd.IsChanged())
            {
                // This box is not in the 10240 range, so its own Index and SubIdx are used
                // directly.
                msg.WriteSdoWord(txtGratingPrd.Index, (byte)txtGratingPrd.SubIdx, txtGratingPrd.oprVal.DATA16);
            }
        }
        #endregion "encoder"

        #region "encoder configuration"
        /// <summary>
        /// Selections with index 3 or higher are still written, but SetTextAbsEncoderCfg has no
        /// text for them, so the previous description stays.
        /// </summary>
        private void cbxEncConfig_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxEncConfig.IsLoaded) return;
            msg.WriteSdoWord(8197, 0, (UInt16)cbxEncConfig.SelectedIndex);
            SetTextAbsEncoderCfg(cbxEncConfig.SelectedIndex);
        }

        #endregion "encoder configuration"

        #region "setup commutation"
        /// <summary>
        /// Forces motor ID 9999 on the drive and in the box, then disables the ID box and the load
        /// button so the ID stays at 9999. It also shows the third-party grid items by passing true
        /// with 14 and 29 to GridItemShow.
        /// </summary>
        private void chkThirdPartyMotor_Checked(object sender, RoutedEventArgs e)
        {
            txtMotorID.IsEnabled = false;
            msg.WriteSdoWord(txtMotorID.Index, txtMotorID.SubIdx, 9999);
            txtMotorID.tb.Text = "9999";
            thirdpartymotor.IsEnabled = true;
            Utility ut = new Utility();
            ut.GridItemShow(true, gridMotorEncoder, 14, 29, true);
            btLoadMotorParameter.IsEnabled = false;

        }

        /// <summary>
        /// Nothing is written here. The drive keeps 9999 until a new motor ID is typed into the
        /// re-enabled box.
        /// </summary>
        private void chkThirdPartyMotor_Unchecked(object sender, RoutedEventArgs e)
        {
            txtMotorID.IsEnabled = true;
            thirdpartymotor.IsEnabled = false;
            Utility ut = new Utility();
            ut.GridItemShow(false, gridMotorEncoder, 14, 29, true);
            btLoadMotorParameter.IsEnabled = true;
        }

        private void txtMotorID_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorID.IsChanged())
            {
                // After the write, the single-ended box is enabled only for encoder index 0 with
                // text "9999".
                msg.WriteSdoWord(txtMotorID.Index, (byte)txtMotorID.SubIdx, txtMotorID.oprVal.DATA16);
                if (cbxEncoderType.SelectedIndex == 0 && txtMotorID.tb.Text == "9999")
                    chkUseSingleEnded.IsEnabled = true;
                else
                    chkUseSingleEnded.IsEnabled = false;
            }
        }

        private void txtMagneticPolePitch_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMagneticPolePitch.IsChanged())
            {
                msg.WriteSdoWord(txtMagneticPolePitch.Index, (byte)txtMagneticPolePitch.SubIdx, txtMagneticPolePitch.oprVal.DATA16);
            }
        }

        /// <summary>
        /// Rebinds the resolution box to the 16-bit linear object, then requests 8217. The reply
        /// fills the box because CheckFrameUsb shows 8217 only while this box is checked.
        /// </summary>
        private void chkLinearMotorSetup_Checked(object sender, RoutedEventArgs e)
        {
            txtEncoderRes.SetRangeWord(vectData[20].Index, vectData[20].SubIdx, 1, 65535);
            txtMagneticPolePitch.IsEnabled = true;
            msg.ReadSdoWord(8217, 0);

            lbResolution.Content = " nm";
            lbInertia.Content = " Kg";
            lbMaxSpeed.Content = " mm/s";
            lbRatedSpeed.Content = " mm/s";
            lbTNData1.Content = " mm/s";
            lbTqConstant.Content = " N/A";
        }

        /// <summary>
        /// Reverse of the checked handler. It rebinds to the 32-bit rotary object 8194 and requests
        /// it, so the box shows the rotary resolution again.
        /// </summary>
        private void chkLinearMotorSetup_Unchecked(object sender, RoutedEventArgs e)
        {
            txtEncoderRes.SetRangeDWord(vectData[22].Index, vectData[22].SubIdx, 1, 2147483648u);
            txtMagneticPolePitch.IsEnabled = false;
            msg.ReadSdoDWord(8194, 0);

            lbResolution.Content = " ppr";
            lbInertia.Content = " Kg•m^2x10-4";
            lbMaxSpeed.Content = " rpm";
            lbRatedSpeed.Content = " rpm";
            lbTNData1.Content = " rpm";
            lbTqConstant.Content = " Nm/A";
        }

        /// <summary>
        /// Method 0 needs no commutation current or time, so those boxes are disabled. Any other
        /// index enables both.
        /// </summary>
        private void cbxComMethod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxComMethod.IsLoaded) return;
            msg.WriteSdoWord(8218, 0, (UInt16)cbxComMethod.SelectedIndex);

            if (cbxComMethod.SelectedIndex == 0)
            {
                txtCommutationCurrent.IsEnabled = false;
                txtCommutationTime.IsEnabled = false;
            }
            else
            {
                txtCommutationCurrent.IsEnabled = true;
                txtCommutationTime.IsEnabled = true;
            }
            SetTextComutationSel(cbxComMethod.SelectedIndex);
        }

        private void txtCommutationCurrent_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtCommutationCurrent.IsChanged())
            {
                msg.WriteSdoWord(txtCommutationCurrent.Index, (byte)txtCommutationCurrent.SubIdx, txtCommutationCurrent.oprVal.DATA16);
            }
        }

        private void txtCommutationTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtCommutationTime.IsChanged())
            {
                msg.WriteSdoWord(txtCommutationTime.Index, (byte)txtCommutationTime.SubIdx, txtCommutationTime.oprVal.DATA16);
            }
        }

        /// <summary>
        /// This writes through vectData[0].Index, so it follows the family shift from
        /// ResetObjectList. An odd index makes the motor linear, and setting the check box runs its
        /// handler. The cleared selection of FillComboBox sends nothing.
        /// </summary>
        private void cbxTypeMotor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxTypeMotor.SelectedIndex < 0) return;
            msg.WriteSdoWord(vectData[0].Index, (byte)0, (UInt16)cbxTypeMotor.SelectedIndex);
            // Setting IsChecked to the value it already has raises no Checked or Unchecked event,
            // so the unit labels only change when the motor kind flips.
            if ((cbxTypeMotor.SelectedIndex % 2) == 1)
                chkLinearMotorSetup.IsChecked = true;
            else
                chkLinearMotorSetup.IsChecked = false;
        }

        private void txtNumberPoles_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtNumberPoles.IsChanged())
            {
                // Sends through the possibly shifted vectData[1].Index, not the box's own Index.
                msg.WriteSdoWord(vectData[1].Index, (byte)txtNumberPoles.SubIdx, txtNumberPoles.oprVal.DATA16);
            }
        }

        /// <summary>
        /// The float handlers parse the text themselves with AllowDecimalPoint and the current
        /// culture's decimal separator. Text such as "-1", "1e3" or an empty box throws, and the
        /// catch sends nothing except the rereads in ErrorParsing.
        /// </summary>
        private void txtRatedCurrent_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRatedCurrent.IsChanged())
            {
                try
                {
                    // For example, "2.5" parses to 2.5f in a culture that uses '.', and is then
                    // written as a float to the shifted entry 2 index.
                    txtRatedCurrent.oprVal.DATAFLT = float.Parse(txtRatedCurrent.tb.Text, NumberStyles.AllowDecimalPoint);
                    msg.WriteSdoFloat(vectData[2].Index, (byte)txtRatedCurrent.SubIdx, txtRatedCurrent.oprVal.DATAFLT);
                }
                catch
                {
                    // A failed write inside the try also lands here, because the catch takes any
                    // exception.
                    ErrorParsing("Rated current");
                }
            }
        }

        private void txtMaximumCurrent_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMaximumCurrent.IsChanged())
            {
                try
                {
                    txtMaximumCurrent.oprVal.DATAFLT = float.Parse(txtMaximumCurrent.tb.Text, NumberStyles.AllowDecimalPoint);
                    msg.WriteSdoFloat(vectData[3].Index, (byte)txtMaximumCurrent.SubIdx, txtMaximumCurrent.oprVal.DATAFLT);
                }
                catch
                {
                    ErrorParsing("Maximum current");
                }
            }
        }

        /// <summary>
        /// The speed and TN curve 1 handlers write words. The box's range binding applies before
        /// the write.
        /// </summary>
        private void txtRatedSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRatedSpeed.IsChanged())
            {
                msg.WriteSdoWord(vectData[4].Index, (byte)txtRatedSpeed.SubIdx, txtRatedSpeed.oprVal.DATA16);
            }
        }

        private void txtMaximumSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMaximumSpeed.IsChanged())
            {
                msg.WriteSdoWord(vectData[5].Index, (byte)txtMaximumSpeed.SubIdx, txtMaximumSpeed.oprVal.DATA16);
            }
        }

        private void txtInertiaOrMass_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtInertiaOrMass.IsChanged())
            {
                try
                {
                    txtInertiaOrMass.oprVal.DATAFLT = float.Parse(txtInertiaOrMass.tb.Text, NumberStyles.AllowDecimalPoint);
                    msg.WriteSdoFloat(vectData[6].Index, (byte)txtInertiaOrMass.SubIdx, txtInertiaOrMass.oprVal.DATAFLT);
                }
                catch
                {
                    ErrorParsing("Inertia or Mass");
                }
            }
        }

        private void txtTorqueOrForce_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTorqueOrForce.IsChanged())
            {
                try
                {
                    txtTorqueOrForce.oprVal.DATAFLT = float.Parse(txtTorqueOrForce.tb.Text, NumberStyles.AllowDecimalPoint);
                    msg.WriteSdoFloat(vectData[7].Index, (byte)txtTorqueOrForce.SubIdx, txtTorqueOrForce.oprVal.DATAFLT);
                }
                catch
                {
                    ErrorParsing("Torque or Force constant");
                }
            }
        }

        private void txtPhaseResistence_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtPhaseResistence.IsChanged())
            {
                try
                {
                    txtPhaseResistence.oprVal.DATAFLT = float.Parse(txtPhaseResistence.tb.Text, NumberStyles.AllowDecimalPoint);
                    msg.WriteSdoFloat(vectData[8].Index, (byte)txtPhaseResistence.SubIdx, txtPhaseResistence.oprVal.DATAFLT);
                }
                catch
                {
                    ErrorParsing("Phase Resistance");
                }
            }
        }

        private void txtPhaseInductance_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtPhaseInductance.IsChanged())
            {
                try
                {
                    txtPhaseInductance.oprVal.DATAFLT = float.Parse(txtPhaseInductance.tb.Text, NumberStyles.AllowDecimalPoint);
                    msg.WriteSdoFloat(vectData[9].Index, (byte)txtPhaseInductance.SubIdx, txtPhaseInductance.oprVal.DATAFLT);
                }
                catch
                {
                    ErrorParsing("Phase Inductance");
                }
            }
        }

        private void txtTNCurve1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTNCurve1.IsChanged())
            {
                msg.WriteSdoWord(vectData[10].Index, (byte)txtTNCurve1.SubIdx, txtTNCurve1.oprVal.DATA16);
            }
        }

        private void txtTNCurve2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTNCurve2.IsChanged())
            {
                try
                {
                    txtTNCurve2.oprVal.DATAFLT = float.Parse(txtTNCurve2.tb.Text, NumberStyles.AllowDecimalPoint);
                    msg.WriteSdoFloat(vectData[11].Index, (byte)txtTNCurve2.SubIdx, txtTNCurve2.oprVal.DATAFLT);
                }
                catch
                {
                    ErrorParsing("TN curve data 2");
                }
            }
        }

        private void txtHallOffset_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtHallOffset.IsChanged())
            {
                msg.WriteSdoWord(vectData[12].Index, (byte)txtHallOffset.SubIdx, txtHallOffset.oprVal.DATA16);
            }
        }

        /// <summary>
        /// Uses entry 34, which the family shift moves the same way as entries 0 to 12.
        /// </summary>
        private void txtMotorThermalTC_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorThermalTC.IsChanged())
            {
                try
                {
                    txtMotorThermalTC.oprVal.DATAFLT = float.Parse(txtMotorThermalTC.tb.Text, NumberStyles.AllowDecimalPoint);
                    msg.WriteSdoFloat(vectData[34].Index, (byte)txtMotorThermalTC.SubIdx, txtMotorThermalTC.oprVal.DATAFLT);
                }
                catch
                {
                    ErrorParsing("Motor thermal time constant");
                }
            }
        }

        #endregion "setup commutation"

        /// <summary>
        /// Sets bit 0 and keeps the other bits. For example, 0x8000 becomes 0x8001 before the write
        /// to 8224.
        /// </summary>
        private void chkMotorPhaseSwap_Checked(object sender, RoutedEventArgs e)
        {
            bkHallPhaseConfig |= 0x0001;
            msg.WriteSdoWord(8224, 0, bkHallPhaseConfig);
        }

        private void chkMotorPhaseSwap_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clears only bit 0. For example, 0x8001 becomes 0x8000.
            bkHallPhaseConfig &= 0xFFFE;
            msg.WriteSdoWord(8224, 0, bkHallPhaseConfig);
        }

        /// <summary>
        /// Shows a localized description for commutation methods 0 to 4. Any other index, including
        /// -1 for no selection, shows the "not supported" text.
        /// </summary>
        private void SetTextComutationSel(int index)
        {
            switch (index)
            {
                case 0:
                    switch (ParserFile.Culture)
                    {
                        case "ko-KR":
                            txtCbxComMethod.Text = "별도의 커뮤테이션 불필요, 홀 센서를 이용하여 커뮤테이션 함.";
                            break;
                        case "zh-CN":
                            txtCbxComMethod.Text = "不需要单独的通信，使用Hall感应器进行通信.";
                            break;
                        case "en-US":
                        default:
                            txtCbxComMethod.Text = "Hall commutation or does not need commutation";
                            break;
                    }
                    break;
                case 1:
                    switch (ParserFile.Culture)
                    {
                        case "ko-KR":
                            txtCbxComMethod.Text = "최초 서보 온 시 최소한의 구동으로 커뮤테이션 함.";
                            break;
                        case "zh-CN":
                            txtCbxComMethod.Text = "期初伺服On时，以最小驱动进行通信.";
                            break;
                        case "en-US":
                        default:
                            txtCbxComMethod.Text = "Hall-less commutation with minimum movement at first drive on only";
                            break;
                    }
                    break;
                case 2:
                    switch (ParserFile.Culture)
                    {
                        case "ko-KR":
                            txtCbxComMethod.Text = "최초 서보 온 시 강제 각 조정에 의해 커뮤테이션 함.";
                            break;
                        case "zh-CN":
                            txtCbxComMethod.Text = "期初伺服On时，以强制角度调整进行通信.";
                            break;
                        case "en-US":
                        default:
                            txtCbxComMethod.Text = "Hall-less commutation by forcing angle at first drive on only";
                            break;
                    }
                    break;
                case 3:
                    switch (ParserFile.Culture)
                    {
                        case "ko-KR":
                            txtCbxComMethod.Text = "서보 온 시 최소한의 구동으로 커뮤테이션 함.";
                            break;
                        case "zh-CN":
                            txtCbxComMethod.Text = "伺服On时，以最小驱动进行通信.";
                            break;
                        case "en-US":
                        default:
                            txtCbxComMethod.Text = "Hall-less commutation with minimum movement at every drive on";
                            break;
                    }
                    break;
                case 4:
                    switch (ParserFile.Culture)
                    {
                        case "ko-KR":
                            txtCbxComMethod.Text = "서보 온 시 강제 각 조정에 의해 커뮤테이션 함.";
                            break;
                        case "zh-CN":
                            txtCbxComMethod.Text = "伺服Off时，以强制角度调整进行通信.";
                            break;
                        case "en-US":
                        default:
                            txtCbxComMethod.Text = "Hall-less commutation by forcing angle at every drive on";
                            break;
                    }
                    break;
                default:
                    switch (ParserFile.Culture)
                    {
                        case "ko-KR":
                            txtCbxComMethod.Text = "지원하지 않음!";
                            break;
                        case "zh-CN":
                            txtCbxComMethod.Text = "不支持!";
                            break;
                        case "en-US":
                        default:
                            txtCbxComMethod.Text = "Not supported!";
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Families 3, 4 and 5 get no description. Other families get text chosen by the list
        /// index, except that family 10 gives index 1 its own text. Indexes above 14 leave the
        /// previous text.
        /// </summary>
        private void SetTextEncoderType(int index)
        {

            if (nDrvFamily == 3 || nDrvFamily == 4 || nDrvFamily == 5)
                txtCbxOverSpeedDetection.Text = "";
            else
            {
                switch (index)
                {
                    case 0:
                        txtCbxOverSpeedDetection.Text = "Quadrature (Incremental, A lead B)";
                        break;
                    case 1:
                        if (nDrvFamily == 10)
                            txtCbxOverSpeedDetection.Text = "BiSS(C) Serial Absolute";
                        else
                            txtCbxOverSpeedDetection.Text = "Quadrature (Incremental, B lead A)";
                        break;
                    case 2:
                        txtCbxOverSpeedDetection.Text = "BiSS(B) Serial (Single-turn)";
                        break;
                    case 3:
                        txtCbxOverSpeedDetection.Text = "BiSS(C) Serial Absolute (12bit Multi-turn)";
                        break;
                    case 4:
                        txtCbxOverSpeedDetection.Text = "BiSS(C) Serial Absolute ";
                        break;
                    case 5:
                        txtCbxOverSpeedDetection.Text = "Tamagawa Serial (Single-turn)";
                        break;
                    case 6:
                        txtCbxOverSpeedDetection.Text = "Tamagawa Serial (Multi-turn)";
                        break;
                    case 7:
                        txtCbxOverSpeedDetection.Text = "Sinusoidal (1Vpp)";
                        break;
                    case 8:
                        txtCbxOverSpeedDetection.Text = "Analog Hall";
                        break;
                    case 9:
                        txtCbxOverSpeedDetection.Text = "Sinusoidal to Biss";
                        break;
                    case 10:
                        txtCbxOverSpeedDetection.Text = "Biss General";
                        break;
                    case 11:
                        txtCbxOverSpeedDetection.Text = "Panasonic Single-turn";
                        break;
                    case 12:
                        txtCbxOverSpeedDetection.Text = "Panasonic Multi-turn";
                        break;
                    case 13:
                        txtCbxOverSpeedDetection.Text = "EnDat 2.2 Serial";
                        break;
                    case 14:
                        txtCbxOverSpeedDetection.Text = "Panasonic A6";
                        break;
               }

                Utility ut = new Utility();
                
                // Only runs when third-party mode is unchecked. Encoder index 14 enables the
                // third-party panel and shows items 27 to 28. Any other index hides 14 to 29.
                if (chkThirdPartyMotor.IsChecked == false)
                {
                    if (index == 14)
                    {
	                    thirdpartymotor.IsEnabled = true;
	                    ut.GridItemShow(true, gridMotorEncoder, 27, 28, true);
                    }
                    else
                    {
	                    thirdpartymotor.IsEnabled = false;
	                    ut.GridItemShow(false, gridMotorEncoder, 14, 29, true);
                    }
                }
            }
        }

        /// <summary>
        /// Only indexes 0, 1 and 2 have texts. Other indexes leave the current description
        /// unchanged.
        /// </summary>
        private void SetTextAbsEncoderCfg(int index)
        {
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    if (index == 0) txtCbxEncConfig.Text = "절대치(Absolute) 엔코더로 사용합니다. 멀티턴 데이터를 사용합니다.";
                    else if (index == 1) txtCbxEncConfig.Text = "절대치 엔코더를 인크리멘탈 엔코더 형식으로 사용합니다. 멀티턴 데이터를 사용하지 않으며, 배터리 관련 알람(AL-35)/경고(W-02)가 발생되지 않습니다.";
                    else if (index == 2) txtCbxEncConfig.Text = "절대치 엔코더를 싱글턴 엔코더 형식으로 사용합니다. 멀티턴 데이터를 사용하지 않으며, 배터리 관련 알람(AL-35)/경고(W-02)가 발생되지 않습니다.";
                    break;
                case "zh-CN":
                    if (index == 0) txtCbxEncConfig.Text = "使用绝对编码器(Absolute).使用多圈数据.";
                    else if (index == 1) txtCbxEncConfig.Text = "把绝对编码器使用成Incremental编码器形式.不使用多圈数据，电池相关的(AL-35)/警告(W-02)都不会发生.";
                    else if (index == 2) txtCbxEncConfig.Text = "绝对编码器以单圈编码器使用.不使用多圈数据，电池相关的(AL-35)/警告(W-02)都不会发生.";
                    break;
                case "en-US":
                default:
                    if (index == 0) txtCbxEncConfig.Text = "Uses the absolute encoder as the absolute encoder. Uses the multi-turn data.";
                    else if (index == 1) txtCbxEncConfig.Text = "Uses the absolute encoder as the incremental encoder Does not use the multi-turn data. Does not display any battery-related alarm/warning.";
                    else if (index == 2) txtCbxEncConfig.Text = "Uses the absolute encoder as the Single encoder Does not use the multi-turn data. Does not display any battery-related alarm/warning.";
                    break;
            }
        }

        #region "implementation IPanel interface"

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Every added frame immediately drains the received-request queue through UpdateChartData,
        /// so replies reach the controls as they arrive.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        /// <summary>
        /// Maps a reply frame onto the controls and statics. Frames whose ProtocolCtrl is not 0 are
        /// ignored.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            UInt16 Index = msg.SWAP16(frame.sd.Index);
            Byte subIndex = frame.sd.SubIndex;
            UInt16 lenght = msg.SWAP16(frame.sd.NumberofBytes);
            // Removes the axis offset bits before matching.
            Index &= (ushort)~IdxOffset;
            // Families whose table was moved down by 128 get it added back here, so the cases
            // below can use unshifted labels. For example, with family 4 a motor type reply at
            // 10112 becomes 10240.
            if (Index >= 10112 && Index < 10240)
                Index = (ushort)(Index + CheckFrameIndex());

            if (frame.sd.ProtocolCtrl == 0)
            {
                switch (Index)
                {
                    case 10240:
                        // Setting the selection raises cbxTypeMotor_SelectionChanged when the
                        // index changes, which writes the value back and sets the linear check
                        // box.
                        cbxTypeMotor.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                        // An odd motor type means linear. The labels are set here directly because
                        // the check box events do not run when IsChecked stays the same.
                        chkLinearMotorSetup.IsChecked = (cbxTypeMotor.SelectedIndex % 2 == 0 ? false : true);
                        if (chkLinearMotorSetup.IsChecked == true)
                        {
                            lbResolution.Content = " nm";
                            lbInertia.Content = " Kg";
                            lbMaxSpeed.Content = " mm/s";
                            lbRatedSpeed.Content = " mm/s";
                            lbTNData1.Content = " mm/s";
                            lbTqConstant.Content = " N/A";
                        }
                        else
                        {
                            lbResolution.Content = " ppr";
                            lbInertia.Content = " Kg•m^2x10-4";
                            lbMaxSpeed.Content = " rpm";
                            lbRatedSpeed.Content = " rpm";
                            lbTNData1.Content = " rpm";
                            lbTqConstant.Content = " Nm/A";
                        }
                        break;


                    case 10241:
                        // Convert.ToString uses the current culture, the same culture the float
                        // KeyDown handlers parse with.
                        txtNumberPoles.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 10242:
                        txtRatedCurrent.tb.Text = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                        break;
                    case 10243:
                        txtMaximumCurrent.tb.Text = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                        break;
                    case 10244:
                        txtRatedSpeed.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 10245:
                        txtMaximumSpeed.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 10246:
                        txtInertiaOrMass.tb.Text = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                        break;
                    case 10247:
                        txtTorqueOrForce.tb.Text = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                        break;
                    case 10248:
                        txtPhaseResistence.tb.Text = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                        break;
                    case 10249:
                        txtPhaseInductance.tb.Text = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                        break;
                    case 10250:
                        txtTNCurve1.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 10251:
                        txtTNCurve2.tb.Text = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                        break;
                    case 10252:
                        txtHallOffset.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 8192:
                        txtMotorID.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        // Checking the box runs chkThirdPartyMotor_Checked, which writes 9999
                        // back. Unchecking it runs the Unchecked handler, which re-enables the ID
                        // box.
                        if ((msg.SWAP16(frame.sd.DataWord) == 9999))
                        {
                            chkThirdPartyMotor.IsChecked = true;
                            thirdpartymotor.IsEnabled = true;
                            Utility ut = new Utility();
                            ut.GridItemShow(true, gridMotorEncoder, 14, 29, true);
                        }
                        else
                        {
                            chkThirdPartyMotor.IsChecked = false;
                            thirdpartymotor.IsEnabled = false;
                            Utility ut = new Utility();
                            ut.GridItemShow(false, gridMotorEncoder, 14, 29, true);
                        }
                        break;
                    case 8216:
                        txtMagneticPolePitch.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 8218:
                        // Once loaded, the changed selection also runs
                        // cbxComMethod_SelectionChanged, which writes the method back and sets the
                        // box states.
                        cbxComMethod.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                        SetTextComutationSel(cbxComMethod.SelectedIndex);
                        break;
                    case 8219:
                        txtCommutationCurrent.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 8220:
                        txtCommutationTime.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 8193:
                        // A changed selection also runs cbxEncoderType_SelectionChanged once the
                        // control is loaded.
                        cbxEncoderType.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                        SetTextEncoderType(cbxEncoderType.SelectedIndex);
                        if (cbxEncoderType.SelectedIndex == 0 && txtMotorID.tb.Text == "9999")
                            chkUseSingleEnded.IsEnabled = true;
                        else
                            chkUseSingleEnded.IsEnabled = false;
                        break;
                    case 8194:
                        // The rotary value is shown only in the rotary layout, but the static
                        // below is always updated.
                        if (chkLinearMotorSetup.IsChecked == false)
                            txtEncoderRes.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        ResolutionRotary = msg.SWAP32(frame.sd.DataDWord);
                        break;
                    case 8217:
                        // The linear value is shown only in the linear layout, but
                        // ResolutionLinear is always updated.
                        if (chkLinearMotorSetup.IsChecked == true)
                            txtEncoderRes.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        ResolutionLinear = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 8197:
                        cbxEncConfig.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                        SetTextAbsEncoderCfg(cbxEncConfig.SelectedIndex);
                        break;
                    case 8221:
                        txtGratingPrd.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 8229:
                        ScaleNum = msg.SWAP32(frame.sd.DataDWord);
                        break;
                    case 8230:
                        ScaleDen = msg.SWAP32(frame.sd.DataDWord);
                        break;
                    case 8225:
                        LoadEncoderType = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 8224:
                        // Refreshes the working copy so later bit changes start from the drive's
                        // value. A set bit 15 checks the single-ended box, whose handler writes
                        // the same word back.
                        bkHallPhaseConfig = msg.SWAP16(frame.sd.DataWord);
                        chkUseSingleEnded.IsChecked = ((bkHallPhaseConfig & 0x8000) == 0x8000 ? true : false);
                        break;
                    case 8234:
                        MotorEncoderConfig = msg.SWAP32(frame.sd.DataDWord);
                        break;
                    case 8235:
                        LoadEncoderConfig = msg.SWAP32(frame.sd.DataDWord);
                        break;
                    case 8236:
                        LinePerRevolution = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 8244:
                        SoftwareProtection = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 8245:
                        ThermalSensor1Fitted = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 8246:
                        ThermalSensor2Fitted = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 8226:
                        LoadEncoderDirection = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 8241:
                        OperationTimeAtPeak = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 10253:
                        txtMotorThermalTC.tb.Text = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                        // Both the box and the ThermalTC static take the same swapped float.
                        ThermalTC = msg.SWAPFLOAT(frame.sd.DataFloat);
                        break;

                    default: break;
                }
            }
        }

        /// <summary>
        /// Returns 128 for the same families that ResetObjectList shifts down, and 0 for all
        /// others. CheckFrameUsb adds it back to shifted reply indexes.
        /// </summary>
        private ushort CheckFrameIndex()
        {
            ushort offset;
            switch (nDrvFamily)
            {
                case 4:
                case 5:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19: offset = 128;
                    break;
                default: offset = 0;
                    break;
            }
            return offset;
        }

        /// <summary>
        /// Issues one read per table entry, 37 in total including the repeated motor type. The
        /// replies arrive later through AddtoQueue.
        /// </summary>
        private void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                if (vectData[i].Lenght == 1)
                    msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2)
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 4)
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }


        public void StopCommandAndHidePanel()
        {
        }


        public void ShowCmdPanel()
        {
            // Showing the panel only rereads the table. It does not reset indexes or send the
            // load-parameter writes.
            ReadParameters();
        }

        public void UpdateChartData()
        {
            // The whole drain, including every CheckFrameUsb call and the handlers its selection
            // changes start, runs while holding msg.lockObj.
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        /// <summary>
        /// The order matters. Indexes are first fitted to the family, then the load-parameter
        /// writes are queued before the reads, so the reads follow them.
        /// </summary>
        public void EnterPanel()
        {
            isActive = true;
            ResetObjectList();
            SetVisiableForDrive();
            LoadMotorParameter();
            ReadParameters();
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
        /// Unlike CheckFrameUsb, this compares with the already shifted table. For example, with
        /// family 4, index 10113 matches entry 1.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            index &= (ushort)~IdxOffset;
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index) return true;
            }
            return false;
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        /// <summary>
        /// Shifts the table first, then rebuilds the lists. Clearing the lists leaves no selection,
        /// which the type and encoder handlers ignore.
        /// </summary>
        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
            ResetObjectList();
            FillComboBox();
            SetVisiableForDrive();
        }

        public void SetDriveAxis(ushort numAxis, string Axis)
        {
            // For example, axis 2 gives an offset of 4096.
            IdxOffset = (ushort)(numAxis * 2048);
            ReadParameters();
        }

        /// <summary>
        /// Families 0, 6 and 7 disable the encoder and motor groups, the third-party panel and the
        /// main grid. Every other family enables them.
        /// </summary>
        public void SetVisiableForDrive()
        {
            switch (nDrvFamily)
            {
                case 0:
                case 6:
                case 7:
                    gbxEncoderSetup.IsEnabled = false;
                    gbxMotorSetup.IsEnabled = false;
                    thirdpartymotor.IsEnabled = false;
                    gridEncoderMotor.IsEnabled = false;
                    break;
                default:
                    gbxEncoderSetup.IsEnabled = true;
                    gbxMotorSetup.IsEnabled = true;
                    thirdpartymotor.IsEnabled = true;
                    gridEncoderMotor.IsEnabled = true;
                    break;
            }
        }

        /// <summary>
        /// Each list position is the code written to the drive, so "Reserved" entries hold places
        /// and must not be removed. Of the families that set it, only family 3 shows the setup
        /// detail button.
        /// </summary>
        private void FillComboBox()
        {
            cbxTypeMotor.Items.Clear();
            cbxEncoderType.Items.Clear();
            switch (nDrvFamily)
            {
                case 4:
                case 5:
                    cbxTypeMotor.Items.Add("Rotary, brushless");
                    cbxTypeMotor.Items.Add("Linear, brushless");
                    cbxEncoderType.Items.Add("BiSS");
                    cbxEncoderType.Items.Add("Panasonic (ABS)");
                    cbxEncoderType.Items.Add("Panasonic (INC)");
                    cbxEncoderType.Items.Add("Panasonic A6 (ABS)");
                    btSetupDetail.Visibility = Visibility.Collapsed;
                    break;

                case 10:
                    cbxTypeMotor.Items.Add("Rotary, brushless");
                    cbxTypeMotor.Items.Add("Linear, brushless");
                    cbxEncoderType.Items.Add("Quadrature");
                    cbxEncoderType.Items.Add("BiSS(C) Absolute");
                    cbxEncoderType.Items.Add("BiSS(B) Absolute");
                    btSetupDetail.Visibility = Visibility.Collapsed;
                    break;


                case 3:
                    cbxTypeMotor.Items.Add("Rotary, brushless");
                    cbxTypeMotor.Items.Add("Linear, brushless");
                    cbxTypeMotor.Items.Add("Rotary, brushed");
                    cbxTypeMotor.Items.Add("Linear, brushed");
                    cbxEncoderType.Items.Add("Not selected");
                    cbxEncoderType.Items.Add("Quadrature, Port A");
                    cbxEncoderType.Items.Add("Quadrature, Port B");
                    cbxEncoderType.Items.Add("BiSS, Port A");
                    cbxEncoderType.Items.Add("BiSS, Port B");
                    cbxEncoderType.Items.Add("Sinusoidal, Port B");
                    cbxEncoderType.Items.Add("Analog hall, Port B");
                    cbxEncoderType.Items.Add("SSI, Port A");
                    cbxEncoderType.Items.Add("SSI, Port B");
                    cbxEncoderType.Items.Add("Panasonic, Port A");
                    cbxEncoderType.Items.Add("Panasonic, Port B");
                    cbxEncoderType.Items.Add("Tamagawa, Port A");
                    cbxEncoderType.Items.Add("Tamagawa, Port B");
                    cbxEncoderType.Items.Add("EnDat, Port A");
                    cbxEncoderType.Items.Add("EnDat, Port B");
                    cbxEncoderType.Items.Add("Resolver, Port B");
                    cbxEncoderType.Items.Add("BiSS converter(sinusoidal), Port A");
                    cbxEncoderType.Items.Add("BiSS converter(sinusoidal), Port B");
                    cbxEncoderType.Items.Add("BiSS converter(analog hall), Port A");
                    cbxEncoderType.Items.Add("BiSS converter(analog hall), Port B");
                    cbxEncoderType.Items.Add("Nikon/Sanyo, Port A");
                    cbxEncoderType.Items.Add("Nikon/Sanyo, Port B");
                    btSetupDetail.Visibility = Visibility.Visible;
                    break;

                case 13:
                case 14:
                case 15:
                    cbxTypeMotor.Items.Add("Rotary, brushless");
                    cbxTypeMotor.Items.Add("Linear, brushless");
                    cbxEncoderType.Items.Add("Reserved");
                    cbxEncoderType.Items.Add("Reserved");
                    cbxEncoderType.Items.Add("BiSS(B) Absolute");
                    cbxEncoderType.Items.Add("Reserved");
                    cbxEncoderType.Items.Add("BiSS(C)_Absolute");
                    cbxEncoderType.Items.Add("Reserved");
                    cbxEncoderType.Items.Add("Tamagawa Multi-turn");
                    btSetupDetail.Visibility = Visibility.Collapsed;
                    break;
                case 16:
                case 17:
                case 18:
                    cbxTypeMotor.Items.Add("Rotary, brushless");
                    cbxTypeMotor.Items.Add("Linear, brushless");
                    cbxEncoderType.Items.Add("Quad. A lead B");
                    cbxEncoderType.Items.Add("Quad. B lead A");
                    cbxEncoderType.Items.Add("1st Enc : Biss(B) Single-turn");
                    cbxEncoderType.Items.Add("2nd Enc : Biss(B) Single-turn");
                    cbxEncoderType.Items.Add("1st Enc : Biss(C) Absolute");
                    cbxEncoderType.Items.Add("2nd Enc : Biss(C) Absolute");
                    cbxEncoderType.Items.Add("1st Enc : Tamagawa Multi-turn");
                    cbxEncoderType.Items.Add("Reserved");
                    cbxEncoderType.Items.Add("Reserved");
                    cbxEncoderType.Items.Add("2nd Enc : Tamagawa Multi-turn");
                    cbxEncoderType.Items.Add("1st Enc : Biss_General");
                    cbxEncoderType.Items.Add("1st Enc : Panasonic Single-turn");
                    cbxEncoderType.Items.Add("1st Enc : Panasonic Multi-turn");
                    cbxEncoderType.Items.Add("Reserved");
                    cbxEncoderType.Items.Add("1st Enc : Panasonic A6");
                    cbxEncoderType.Items.Add("Reserved");
                    cbxEncoderType.Items.Add("Reserved");
                    cbxEncoderType.Items.Add("2nd Enc : Panasonic A6");
                    break;
                case 12:
                    cbxTypeMotor.Items.Add("Rotary, brushless");
                    cbxTypeMotor.Items.Add("Linear, brushless");
                    cbxEncoderType.Items.Add("Quad. A lead B");
                    cbxEncoderType.Items.Add("Quad. B lead A");
                    cbxEncoderType.Items.Add("BiSS(B) Single-turn");
                    cbxEncoderType.Items.Add("Reserved");
                    cbxEncoderType.Items.Add("BiSS(C)_Absolute");
                    cbxEncoderType.Items.Add("Reserved");
                    cbxEncoderType.Items.Add("Tamagawa Multi-turn");
                    cbxEncoderType.Items.Add("Sinusoidal to Biss");
                    cbxEncoderType.Items.Add("Analog Hall to Biss");
                    cbxEncoderType.Items.Add("Reserved");
                    cbxEncoderType.Items.Add("Biss_General");
                    cbxEncoderType.Items.Add("Panasonic single-turn");
                    cbxEncoderType.Items.Add("Panasonic multi-turn");
                    cbxEncoderType.Items.Add("EnDat 2.2");
                    cbxEncoderType.Items.Add("Panasonic A6");
                    cbxEncoderType.Items.Add("Nikon");
                    cbxEncoderType.Items.Add("SSI");
                    btSetupDetail.Visibility = Visibility.Collapsed;
                    break;
                default:
                    cbxTypeMotor.Items.Add("Rotary, brushless");
                    cbxTypeMotor.Items.Add("Linear, brushless");
                    cbxEncoderType.Items.Add("Quad. A lead B");
                    cbxEncoderType.Items.Add("Quad. B lead A");
                    cbxEncoderType.Items.Add("BiSS(B) Absolute");
                    cbxEncoderType.Items.Add("BiSS(C)_12Bit_Multi-turn");
                    cbxEncoderType.Items.Add("BiSS(C)_Absolute");
                    cbxEncoderType.Items.Add("Tamagawa Single-turn");
                    cbxEncoderType.Items.Add("Tamagawa Multi-turn");
                    cbxEncoderType.Items.Add("Sinusoidal");
                    cbxEncoderType.Items.Add("Analog Hall");
                    cbxEncoderType.Items.Add("Sinusoidal2Biss");
                    cbxEncoderType.Items.Add("Biss_General");
                    cbxEncoderType.Items.Add("Panasonic single-turn");
                    cbxEncoderType.Items.Add("Panasonic multi-turn");
                    cbxEncoderType.Items.Add("EnDat 2.2");
                    cbxEncoderType.Items.Add("Panasonic A6");
                    btSetupDetail.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Moves the table between two bands. For the listed families, indexes 10240 to 10495 go
        /// down 128, so 10241 becomes 10113. Other families move 10112 to 10239 back up. Once
        /// shifted, an entry is outside the band it came from, so repeated calls for the same
        /// family change nothing.
        /// </summary>
        private void ResetObjectList()
        {
            switch (nDrvFamily)
            {
                case 4:
                case 5:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                    for (int i = 0; i < vectData.Length; i++)
                    {
                        if (vectData[i].Index >= 10240 && vectData[i].Index < 10496)
                            vectData[i].Index -= 128;
                    }
                    break;
                default:
                    for (int i = 0; i < vectData.Length; i++)
                    {
                        if (vectData[i].Index >= 10112 && vectData[i].Index < 10240)
                            vectData[i].Index += 128;
                    }
                    break;
            }
        }


        #endregion

        #region "events"
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void btLoadMotorParameter_Click(object sender, RoutedEventArgs e)
        {
            // Queues the load writes, then rereads everything so the controls show the loaded
            // values.
            LoadMotorParameter();
            ReadParameters();
        }

        /// <summary>
        /// Writes 1 to 9985, then 4100 to 9984, both at subindex 0, in that order.
        /// </summary>
        private void LoadMotorParameter()
        {
            msg.WriteSdoWord(9985, 0x00, 1);
            msg.WriteSdoWord(9984, 0x00, 4100);
       }

        /// <summary>
        /// Sends each static to its object at subindex 0. Each write uses a word, dword or float
        /// call that matches the static's type.
        /// </summary>
        public void ApplyMotorAndEncoderConfig()
        {
            msg.WriteSdoWord(8193, 0x00, MotorEncoderType);            //motor_encoder_type
            msg.WriteSdoWord(8225, 0x00, LoadEncoderType);            //load_encoder_type
            msg.WriteSdoDWord(8234, 0x00, MotorEncoderConfig);       //motor_encoder_configuration
            msg.WriteSdoDWord(8235, 0x00, LoadEncoderConfig);         //load_encoder_configuration
            msg.WriteSdoWord(8221, 0x00, GratingPeriod);            //grating_period
            msg.WriteSdoDWord(8194, 0x00, ResolutionRotary);    //encoder_resolution_rotary
            msg.WriteSdoWord(8217, 0x00, ResolutionLinear);     //encoder_resolution_linear
            msg.WriteSdoWord(8244, 0x00, SoftwareProtection);  //sw_protection
            msg.WriteSdoWord(8245, 0x00, ThermalSensor1Fitted);  //tsensor1_used
            msg.WriteSdoWord(8246, 0x00, ThermalSensor2Fitted);  //tsensor2_used
            msg.WriteSdoWord(8226, 0x00, LoadEncoderDirection);   //direction_of_lenc
            msg.WriteSdoWord(8241, 0x00, OperationTimeAtPeak);     //operation_time_at_peak
            msg.WriteSdoWord(10240, 0x00, MotorType);                    //motor_type
            msg.WriteSdoFloat(10253, 0x00, ThermalTC);                 //thermal_time_constant
            msg.WriteSdoWord(8216, 0x00, PolePitch);                  //magnetic_pole_pitch
            msg.WriteSdoDWord(8229, 0x00, ScaleNum);              //MOTOR_ENCODER_NUM
            msg.WriteSdoDWord(8230, 0x00, ScaleDen);                //MOTOR_ENCODER_DEN
            msg.WriteSdoWord(8236, 0x00, LinePerRevolution);                //line_per_revolution
        }
        #endregion
        /// <summary>
        /// Stores the current selections in the statics for the detail form. Empty text,
        /// non-numeric text, or values above 65535 show the parsing error and open no form.
        /// </summary>
        private void btSetupDetail_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no selection, the index -1 cast to ushort gives 65535.
                MotorEncoderType = (ushort)cbxEncoderType.SelectedIndex;
                GratingPeriod = Convert.ToUInt16(txtGratingPrd.tb.Text);
                MotorType = (ushort)cbxTypeMotor.SelectedIndex;
                PolePitch = Convert.ToUInt16(txtMagneticPolePitch.tb.Text);
            }
            catch
            {
                ErrorParsing("Grating period or Magnetic pole pitch");
                return;
            }

            // Each click creates and shows a new modeless form, so several can be open at once.
            MXP_A5_VB2010.Form1 form1Dialog = new MXP_A5_VB2010.Form1();   // Create an instance of the Form1.
            form1Dialog.Show();    // Display the form modelessly.
            form1Dialog.TopMost = true; // Keep it on the top of the owner.
        }

        /// <summary>
        /// Sets bit 15 and keeps the other bits of the last value read or written. For example,
        /// 0x0001 becomes 0x8001.
        /// </summary>
        private void chkUseSingleEnded_Checked(object sender, RoutedEventArgs e)
        {
            bkHallPhaseConfig |= 0x8000;
            msg.WriteSdoWord(8224, 0, bkHallPhaseConfig);
        }

        private void chkUseSingleEnded_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clears only bit 15. For example, 0x8001 becomes 0x0001.
            bkHallPhaseConfig &= 0x7FFF;
            msg.WriteSdoWord(8224, 0, bkHallPhaseConfig);
        }

        /// <summary>
        /// Shows the field name with the culture's error text, then rereads entries 0 to 11. Their
        /// replies replace rejected text with the drive's current values.
        /// </summary>
        private void ErrorParsing(string errMsg)
        {
            MessageBox.Show(errMsg + " : " + ParserFile.MsgError(0));
            for (int i = 0; i < 12; i++)
            {
                if (vectData[i].Lenght == 1)
                    msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2)
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 4)
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
            }

        }
 
    }
}
