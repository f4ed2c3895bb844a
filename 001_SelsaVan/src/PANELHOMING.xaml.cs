/*
 * Provides a WPF panel that sets up and runs drive homing by reading and writing object
 * index/subindex pairs through the BaseProtocol instance held in msg. EnterPanel builds the
 * homing-method list for the drive family, queues reads of the 17 objects in vectData and starts a
 * one-second timer that polls position, signals and flags. Replies come back through AddtoQueue,
 * which drains the receive queue into CheckFrameUsb; that method masks off the axis offset and
 * updates boxes, lamps, the method combo and the behaviour checkbox. In the other direction, key
 * presses in the range boxes, the combo selection, the checkbox and the buttons each write
 * objects. The state shared across these paths is nDrvFamily, which picks the method list and its
 * mappings, IdxOffset, which is set per axis, and the static Flag_FillCmb, which stops writes
 * while the list is rebuilt.
 */
using System ;
using System.Linq ;
using System.Threading ;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input ;
using System.Windows.Media ;
using System.Windows.Media.Imaging ;
using System.Timers ;


namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelHoming.xaml
    /// </summary>
    public partial class PanelHoming : System.Windows.Controls.UserControl, IPanel
    {
        /// <summary>
        /// Builds the fixed table of 17 objects the panel reads, ties each editable box to its
        /// object and value range, fills placeholder values and picks the note texts for the
        /// culture. No msg call is made here; reads start with EnterPanel, ShowCmdPanel or
        /// SetDriveAxis.
        /// </summary>
        public PanelHoming ()
        {
            InitializeComponent() ;

            Setup_BrandUI() ;

            // The timer is created disabled with a 1000 ms interval, so OnTimedEvent polling
            // starts only when EnableTimer runs from EnterPanel.
            timerReadPos        = new System.Timers.Timer() ;
            timerReadPos.Elapsed   += new ElapsedEventHandler(OnTimedEvent) ;
            timerReadPos.Interval   = 1000 ;
            timerReadPos.Enabled    = false ;
            // Culture is read once here; the note texts below and every later SetHomingDescription
            // call use this copy, so a later change of ParserFile.Culture does not reach a panel
            // that is already built.
            Culture                 = ParserFile.Culture ;

            // The combo is not loaded yet during construction, so cbxS1_SelectionChanged returns
            // early, and neither this selection nor the -1 below writes a homing method to the
            // drive.
            cbxS1.SelectedIndex = 0 ;     // default Block get Position

            // Each entry's Lenght (1, 2 or 4) chooses ReadSdoByte, ReadSdoWord or ReadSdoDWord in
            // ReadParameters. OnTimedEvent picks entries 0, 1, 3, 4, 12, 13 and 14 by position, so
            // the array order must stay as it is.
            vectData[0]         = new _OBJECT_TUNINNG_() ;          // Position Actual
            vectData[0].Index   = 0x6064 ;
            vectData[0].SubIdx  = 0x00 ;
            vectData[0].Lenght  = 0x04 ;

            vectData[1]         = new _OBJECT_TUNINNG_() ;          // Homing mode actual value
            vectData[1].Index   = 0x6061 ;
            vectData[1].SubIdx  = 0x00 ;
            vectData[1].Lenght  = 0x01 ;

            vectData[2]         = new _OBJECT_TUNINNG_() ;          // op mode indication
            vectData[2].Index   = 0x6060 ;
            vectData[2].SubIdx  = 0x00 ;
            vectData[2].Lenght  = 0x01 ;

            vectData[3]         = new _OBJECT_TUNINNG_() ;          // Statud word
            vectData[3].Index   = 0x6041 ;
            vectData[3].SubIdx  = 0x00 ;
            vectData[3].Lenght  = 0x02 ;

            vectData[4]         = new _OBJECT_TUNINNG_() ;          // Digital input status
            vectData[4].Index   = 0x60FD ;
            vectData[4].SubIdx  = 0x00 ;
            vectData[4].Lenght  = 0x04 ;

            vectData[5]         = new _OBJECT_TUNINNG_() ;          // homing method
            vectData[5].Index   = 0x6098 ;
            vectData[5].SubIdx  = 0x00 ;
            vectData[5].Lenght  = 0x01 ;

            vectData[6]            = new _OBJECT_TUNINNG_() ;        // Homing speed 01
            vectData[6].Index      = 0x6099 ;
            vectData[6].SubIdx     = 0x01 ;
            vectData[6].Lenght     = 0x04 ;
            // The same object index and subindex are read back from the box's Index and SubIdx in
            // its KeyDown handler, so this call decides where an edit goes; the limits are 0 to
            // 1073741824.
            txtSetSpeedxSwitch.SetRangeDWord(vectData[6].Index, vectData[6].SubIdx, MINHOMESPEEDACC, MAXHOMESPEEDACC) ;

            vectData[7]         = new _OBJECT_TUNINNG_() ;         // Homing speed 02
            vectData[7].Index   = 0x6099 ;
            vectData[7].SubIdx  = 0x02 ;
            vectData[7].Lenght  = 0x04 ;
            txtSetSpeedxZero.SetRangeDWord(vectData[7].Index, vectData[7].SubIdx, MINHOMESPEEDACC, MAXHOMESPEEDACC) ;

            vectData[8]         = new _OBJECT_TUNINNG_() ;          // Homing acceleration
            vectData[8].Index   = 0x609A ;
            vectData[8].SubIdx  = 0x00 ;
            vectData[8].Lenght  = 0x04 ;
            txtSetAcc.SetRangeDWord(vectData[8].Index, vectData[8].SubIdx, MINHOMESPEEDACC, MAXHOMESPEEDACC) ;

            vectData[9]         = new _OBJECT_TUNINNG_() ;            // Home offset
            vectData[9].Index   = 0x607C ;
            vectData[9].SubIdx  = 0x00 ;
            vectData[9].Lenght  = 0x04 ;
            // Home offset is signed, so it takes the SDWord range, the full int range from
            // -2147483648 to 2147483647, and its handler writes DATA32S with WriteSdoSDWord.
            txtSetHomeOffset.SetRangeSDWord(vectData[9].Index, vectData[9].SubIdx, MINHOMEOFFSET, MAXHOMEOFFSET) ;

            vectData[10]            = new _OBJECT_TUNINNG_() ;      // Torque Limit
            vectData[10].Index      = 0x2409 ;
            vectData[10].SubIdx     = 0x00 ;
            vectData[10].Lenght     = 0x02 ;
            // Torque limit accepts 0 to 2000 and the time limit below accepts 0 to 1000.
            // cbxS1_SelectionChanged enables both boxes only for the stopper methods -1 to -4.
            txtSetTorqueLimit.SetRangeWord(vectData[10].Index, vectData[10].SubIdx, MINTORQUELIMIT, MAXTORQUELIMIT) ;

            vectData[11]            = new _OBJECT_TUNINNG_() ;      // Time Limit
            vectData[11].Index      = 0x240A ;
            vectData[11].SubIdx     = 0x00 ;
            vectData[11].Lenght     = 0x02 ;
            txtSetTimeLimit.SetRangeWord(vectData[11].Index, vectData[11].SubIdx, MINTIMEVALUE, MAXTIMEVALUE) ;

            // Entries 12 to 14, like entries 0 to 4, have no edit box and are only read.
            // CheckFrameUsb shows some of them as text or lamps, while replies for 0x6061, 0x6060,
            // the status word and 0x211F pass through without a display.
            vectData[12]            = new _OBJECT_TUNINNG_() ;      // Home Done
            vectData[12].Index      = 0x2122 ;
            vectData[12].SubIdx     = 0x00 ;
            vectData[12].Lenght     = 0x02 ;

            vectData[13]            = new _OBJECT_TUNINNG_() ;      // Torque limit status
            vectData[13].Index      = 0x2121 ;
            vectData[13].SubIdx     = 0x00 ;
            vectData[13].Lenght     = 0x02 ;

            vectData[14]            = new _OBJECT_TUNINNG_() ;      // Control Word
            vectData[14].Index      = 0x211F ;
            vectData[14].SubIdx     = 0x00 ;
            vectData[14].Lenght     = 0x02 ;

            vectData[15]            = new _OBJECT_TUNINNG_() ;      // Homing stop deceleration
            vectData[15].Index      = 0x6085 ;
            vectData[15].SubIdx     = 0x00 ;
            vectData[15].Lenght     = 0x04 ;
            // Stop deceleration accepts 0 to 2147483647, the largest int, while the speed and
            // acceleration boxes stop at 1073741824.
            txtSetStopDec.SetRangeDWord(vectData[15].Index, vectData[15].SubIdx, 0, 2147483647) ;

            // Homing behaviour has no range box. Its reply sets cbHomingBehaviour, and the
            // checkbox's Checked and Unchecked handlers write it as 1 or 0.
            vectData[16]            = new _OBJECT_TUNINNG_() ;      // Homing Behaviour
            vectData[16].Index      = 0x201E ;
            vectData[16].SubIdx     = 0x00 ;
            vectData[16].Lenght     = 0x02 ;

            // These placeholder values stay visible until ReadParameters replies overwrite them
            // through CheckFrameUsb. Setting tb.Text raises no KeyDown, so nothing is written to
            // the drive here.
            txtSetSpeedxSwitch.tb.Text = "50000" ;
            txtSetSpeedxZero.tb.Text   = "50000" ;
            txtSetAcc.tb.Text          = "50000" ;
            txtSetHomeOffset.tb.Text   = "0" ;
            txtSetTorqueLimit.tb.Text  = "1000" ;
            txtSetTimeLimit.tb.Text    = "1000" ;

            // Start and Stop stay locked until btEnable_Click has selected homing mode;
            // btDisable_Click locks them again.
            btStart.IsEnabled    = false ;
            btStop.IsEnabled    = false ;

            cbxS1.SelectedIndex = -1 ;

            // Any culture other than ko-KR and zh-CN falls through to the English texts.
            switch ( Culture ) {
                case "ko-KR" :
                    tbNote1.Text        = MessageCollection.PTPNote1_kr ;
                    tbNote2.Text        = MessageCollection.ManualJog_Note1_kr ;
                    break ;

                case "zh-CN" :
                    tbNote1.Text        = MessageCollection.PTPNote1_ch ;
                    tbNote2.Text        = MessageCollection.ManualJog_Note1_ch ;
                    break ;

                default:            // "en-US"
                    tbNote1.Text        = MessageCollection.PTPNote1_en ;
                    tbNote2.Text        = MessageCollection.ManualJog_Note1_en ;
                    break ;
            }
        }

        /// <summary>
        /// Sets the four unit labels to the same fixed unit text.
        /// </summary>
        private void Setup_BrandUI ()
        {
            lbUnit1.Content = "UU/s" ;
            lbUnit2.Content = "UU/s" ;
            lbUnit3.Content = "UU/s" ;
            lbUnit4.Content = "UU/s" ;
        }

        // Specify what you want to happen when the Elapsed event is raised.
        private void OnTimedEvent ( object source, ElapsedEventArgs e )
        {
            // Runs once a second on a thread-pool thread while the timer is enabled. A new batch
            // of seven reads is queued only when the send queue is empty, so on a slow link ticks
            // are skipped instead of piling up requests.
            if ( msg.queueSendReq.nCount() < 1 ) {
                msg.ReadSdoWord(vectData[0].Index, vectData[0].SubIdx) ;
                msg.ReadSdoByte(vectData[1].Index, vectData[1].SubIdx) ;
                msg.ReadSdoWord(vectData[3].Index, vectData[3].SubIdx) ;
                msg.ReadSdoWord(vectData[4].Index, vectData[4].SubIdx) ;
                msg.ReadSdoWord(vectData[12].Index, vectData[12].SubIdx) ; // home done
                msg.ReadSdoWord(vectData[13].Index, vectData[13].SubIdx) ; // torque limit status
                msg.ReadSdoWord(vectData[14].Index, vectData[14].SubIdx) ; // control word
            }
        }

        private void btSave_Click ( object sender, RoutedEventArgs e )
        {

        }

        /// <summary>
        /// Writes 0x1008 and then 0x1000 to 0x211F, so bit 3 is set and at once cleared again while
        /// bit 12 stays set. The two writes are queued back to back in that order.
        /// </summary>
        private void btStop_Click ( object sender, RoutedEventArgs e )
        {
            msg.WriteSdoWord(0x211F, 0x00, (UInt16)0x1008) ;
            msg.WriteSdoWord(0x211F, 0x00, (UInt16)0x1000) ;
        }

        /// <summary>
        /// Selects operation mode 6 in 0x6060, the same write SetOpHomeMode makes, clears 0x2120
        /// and writes 0x1000 to 0x211F, then unlocks Start and Stop.
        /// </summary>
        private void btEnable_Click ( object sender, RoutedEventArgs e )
        {
            msg.WriteSdoByte(0x6060, 0x00, 0x06) ;
            msg.WriteSdoWord(0x2120, 0x00, 0x0000) ;
            msg.WriteSdoWord(0x211F, 0x00, 0x1000) ;
            btStart.IsEnabled = true ;
            btStop.IsEnabled = true ;
        }

        /// <summary>
        /// Clears 0x211F and 0x2120 first and locks Start and Stop, then writes 2 to 0x2701 and 0
        /// to 0x2700, which the inline comments label as clear and status.
        /// </summary>
        private void btDisable_Click ( object sender, RoutedEventArgs e )
        {
            msg.WriteSdoWord(0x211F, 0x00, 0x0000) ;
            msg.WriteSdoWord(0x2120, 0x00, 0x0000) ;
            btStart.IsEnabled = false ;
            btStop.IsEnabled = false ;
            msg.WriteSdoWord(0x2701, 0x00, 0x0002) ;        // Clear
            msg.WriteSdoWord(0x2700, 0x00, 0x0000) ;        // Statud
        }

        /// <summary>
        /// Click handlers run on the UI thread, so the 500 ms Thread.Sleep freezes the panel for
        /// half a second between the mode write and the start sequence. Writing 0 and then 8 to
        /// 0x2120 always gives a change from all bits clear to bit 3 set, even when bit 3 was still
        /// set from an earlier press.
        /// </summary>
        private void btStart_Click ( object sender, RoutedEventArgs e )
        {
            SetOpHomeMode() ;
            Thread.Sleep(500) ;
            msg.WriteSdoWord(0x2120, 0x00, 0x0000) ;
            msg.WriteSdoWord(0x2120, 0x00, 0x0008) ;
        }

        /// <summary>
        /// KeyDown fires for every key, and IsChanged decides whether a write happens. The unsigned
        /// 32-bit DATA32 goes to the box's Index and SubIdx, 0x6099 subindex 1.
        /// </summary>
        private void txtSetSpeedxSwitch_KeyDown ( object sender, System.Windows.Input.KeyEventArgs e )
        {
            if ( txtSetSpeedxSwitch.IsChanged() == true ) {
                msg.WriteSdoDWord(txtSetSpeedxSwitch.Index, txtSetSpeedxSwitch.SubIdx, txtSetSpeedxSwitch.oprVal.DATA32) ;
            }
        }

        /// <summary>
        /// Same pattern for the second homing speed, 0x6099 subindex 2, written as an unsigned
        /// 32-bit value.
        /// </summary>
        private void txtSetSpeedxZero_KeyDown ( object sender, System.Windows.Input.KeyEventArgs e )
        {
            if ( txtSetSpeedxZero.IsChanged() == true ) {
                msg.WriteSdoDWord(txtSetSpeedxZero.Index, txtSetSpeedxZero.SubIdx, txtSetSpeedxZero.oprVal.DATA32) ;
            }
        }

        /// <summary>
        /// Same pattern for the homing acceleration, 0x609A, written as an unsigned 32-bit value.
        /// </summary>
        private void txtSetAcc_KeyDown ( object sender, System.Windows.Input.KeyEventArgs e )
        {
            if ( txtSetAcc.IsChanged() == true ) {
                msg.WriteSdoDWord(txtSetAcc.Index, txtSetAcc.SubIdx, txtSetAcc.oprVal.DATA32) ;
            }
        }

        /// <summary>
        /// Uses the signed DATA32S and WriteSdoSDWord, so negative offsets keep their sign.
        /// </summary>
        private void txtSetHomeOffset_KeyDown ( object sender, System.Windows.Input.KeyEventArgs e )
        {
            if ( txtSetHomeOffset.IsChanged() == true ) {
                msg.WriteSdoSDWord(txtSetHomeOffset.Index, txtSetHomeOffset.SubIdx, txtSetHomeOffset.oprVal.DATA32S) ;
            }
        }

        /// <summary>
        /// Stop deceleration, 0x6085, is written as an unsigned 32-bit value, although its reply is
        /// shown through SWAPI32.
        /// </summary>
        private void txtSetStopDec_KeyDown ( object sender, KeyEventArgs e )
        {
            if ( txtSetStopDec.IsChanged() == true ) {
                msg.WriteSdoDWord(txtSetStopDec.Index, txtSetStopDec.SubIdx, txtSetStopDec.oprVal.DATA32) ;
            }
        }
        /// <summary>
        /// Torque and time limits are 16-bit objects, so DATA16 is written with WriteSdoWord.
        /// </summary>
        private void txtSetTorqueLimit_KeyDown ( object sender, System.Windows.Input.KeyEventArgs e )
        {
            if ( txtSetTorqueLimit.IsChanged() == true ) {
                msg.WriteSdoWord(txtSetTorqueLimit.Index, txtSetTorqueLimit.SubIdx, txtSetTorqueLimit.oprVal.DATA16) ;
            }
        }

        private void txtSetTimeLimit_KeyDown ( object sender, System.Windows.Input.KeyEventArgs e )
        {
            if ( txtSetTimeLimit.IsChanged() == true ) {
                msg.WriteSdoWord(txtSetTimeLimit.Index, txtSetTimeLimit.SubIdx, txtSetTimeLimit.oprVal.DATA16) ;
            }
        }

        /// <summary>
        /// Turns a combo position into a homing method number, updates the picture and description,
        /// and writes the number to 0x6098 as one byte. The early returns keep construction and
        /// list rebuilds from writing to the drive. The mapping must be the exact inverse of
        /// GetHomingMethod and follow the item order in RefreshHomeMethod. For example, on a
        /// non-MECHATROLINK drive position 10 gives 24 and position 15 gives -1.
        /// </summary>
        private void cbxS1_SelectionChanged ( object sender, SelectionChangedEventArgs e )
        {
            sbyte nValue = 0 ;
            if ( cbxS1.IsLoaded == false )
                return ;

            if ( Flag_FillCmb == false )
                return ;

            ComboBox c          = (ComboBox)sender ;

            // MECHATROLINK_II lists four methods. Any other position, such as -1 when nothing is
            // selected, maps to 0, which SetHomingDescription shows as not supported.
            if ( nDrvFamily == (ushort)eDriveFamily.MECHATROLINK_II ) {
                if ( c.SelectedIndex == 0 ) {
                    nValue      = 7 ;
                } else if ( c.SelectedIndex == 1 ) {
                    nValue      = 8 ;
                } else if ( c.SelectedIndex == 2 ) {
                    nValue      = 11 ;
                } else if ( c.SelectedIndex == 3 ) {
                    nValue      = 12 ;
                } else {
                    nValue      = 0 ;
                }
            } else {
                if ( c.SelectedIndex == 0 ) {
                    nValue      = 01 ;
                } else if ( c.SelectedIndex == 1 ) {
                    nValue      = 02 ;
                } else if ( c.SelectedIndex == 2 ) {
                    nValue      = 07 ;
                } else if ( c.SelectedIndex == 3 ) {
                    nValue      = 08 ;
                } else if ( c.SelectedIndex == 4 ) {
                    nValue      = 09 ;
                } else if ( c.SelectedIndex == 5 ) {
                    nValue      = 10 ;
                } else if ( c.SelectedIndex == 6 ) {
                    nValue      = 11 ;
                } else if ( c.SelectedIndex == 7 ) {
                    nValue      = 12 ;
                } else if ( c.SelectedIndex == 8 ) {
                    nValue      = 13 ;
                } else if ( c.SelectedIndex == 9 ) {
                    nValue      = 14 ;
                } else if ( c.SelectedIndex == 10 ) {
                    nValue      = 24 ;
                } else if ( c.SelectedIndex == 11 ) {
                    nValue      = 28 ;
                } else if ( c.SelectedIndex == 12 ) {
                    nValue      = 33 ;
                } else if ( c.SelectedIndex == 13 ) {
                    nValue      = 34 ;
                } else if ( c.SelectedIndex == 14 ) {
                    nValue      = 35 ;
                } else if ( c.SelectedIndex == 15 ) {
                    nValue      = -1 ;
                } else if ( c.SelectedIndex == 16 ) {
                    nValue      = -2 ;
                } else if ( c.SelectedIndex == 17 ) {
                    nValue      = -3 ;
                } else if ( c.SelectedIndex == 18 ) {
                    nValue      = -4 ;
                } else if ( c.SelectedIndex == 19 ) {
                    nValue      = -5 ;
                } else if ( c.SelectedIndex == 20 ) {
                    nValue      = -6 ;
                } else {
                    nValue      = 0 ;
                }
                // Positions 15 to 18 are the stopper methods -1 to -4, and only these enable the
                // torque and time limit boxes. On MECHATROLINK_II drives these boxes keep whatever
                // state they had.
                if ( c.SelectedIndex >= 15 && c.SelectedIndex <= 18 ) {
                    txtSetTorqueLimit.IsEnabled = true ;
                    txtSetTimeLimit.IsEnabled = true ;
                } else {
                    txtSetTorqueLimit.IsEnabled = false ;
                    txtSetTimeLimit.IsEnabled = false ;
                }
            }

            // The description is chosen by the method number, not by the combo position.
            SetHomingDescription((int)(nValue)) ;

            // The sbyte-to-byte cast keeps the bit pattern, so -1 is sent as 0xFF, -6 as 0xFA and
            // 0 as 0x00.
            msg.WriteSdoByte(0x6098, 0x00, (byte)nValue) ;
        }

        /// <summary>
        /// Picks a built-in image and a culture-specific text for a homing method number. A number
        /// that no branch handles keeps home.png and shows the not-supported text. On
        /// MECHATROLINK_II drives methods 7 and 8 share one image, as do 11 and 12, and the text
        /// becomes a single space. The other method numbers ignore the drive family.
        /// </summary>
        private void SetHomingDescription ( int index )
        {
            // This is the fallback image when no branch below matches, for example for method 0.
            var ResTeams        = new Uri("pack://application:,,,/Images/home.png", UriKind.RelativeOrAbsolute) ;

            if ( index == 1 ) {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod 1.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "역방향(CW)으로 운전하면서, (NOT)신호에 도달 후 CCW방향으로 전환하여 첫번째 인덱스 위치로 원점 운전합니다." ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "往正方向(CW)运转, 到达(NOT)信号后，转换为CCW方向，并向第一Index位置原点运转." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CCW index after the negative limit switch(NOT) is reached." ;
                        break ;
                }
            } else if ( index == 2 ) {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod 2.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "정방향(CCW)으로 운전하면서, (POT)신호에 도달 후 CW방향으로 전환하여 첫번째 인덱스 위치로 원점 운전합니다." ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "往正方向(CCW)运转, 到达(POT)信号后，转换为CW方向，并向第一Index位置原点运转." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CW index after the positive limit switch(POT) is reached." ;
                        break ;
                }
            } else if ( index == 7 ) {
                // The family test only changes the picture and text; the method number is written
                // to the drive unchanged either way.
                if ( nDrvFamily == (ushort)eDriveFamily.MECHATROLINK_II )
                { 
                    ResTeams        = new Uri("pack://application:,,,/Images/Homing Method 7 8.jpg", UriKind.RelativeOrAbsolute) ;
                    txtHomeDescription.Text = " " ;
                    
                }
                else
                {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod 7.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "정방향(CCW)으로 운전하면서, HOME 스위치 ON이 되면 CW 방향으로 전환하여 첫번째 인덱스 위치로 원점 운전합니다." ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "往正方向(CCW)运转, HOME 开关 ON时转换为CW方向，并向第一Index位置原点运转." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CW index of positive edge of home switch(HOME)." ;
                        break ;
                    }
                 }
            } else if ( index == 8 ) {

                if ( nDrvFamily == (ushort)eDriveFamily.MECHATROLINK_II )
                {
                    ResTeams        = new Uri("pack://application:,,,/Images/Homing Method 7 8.jpg", UriKind.RelativeOrAbsolute) ;
                    txtHomeDescription.Text = " " ;
                }
                else
                {
                    ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod 8.jpg", UriKind.RelativeOrAbsolute) ;
                    switch ( Culture ) {
                        case "ko-KR" :
                            txtHomeDescription.Text = "정방향(CCW)으로 운전하면서, HOME 스위치 ON이 되면 CCW 방향으로 전환하여 첫번째 인덱스 위치로 원점 운전합니다." ;
                            break ;
                        case "zh-CN" :
                            txtHomeDescription.Text = "往正方向(CCW)运转, HOME 开关 ON时转换为CCW方向，并向第一Index位置原点运转." ;
                            break ;
                        default:            // "en-US" :
                            txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CCW index of positive edge of home switch(HOME)." ;
                            break ;
                    }
                }
            } else if ( index == 9 ) {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod 9.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "정방향(CCW)으로 운전하면서, HOME 스위치 OFF이 되면 CW 방향으로 전환하여 첫번째 인덱스 위치로 원점 운전합니다." ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "往正方向(CCW)运转, HOME 开关 OFF时转换为CW方向，并向第一Index位置原点运转." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CW index of negative edge of home switch(HOME)." ;
                        break ;
                }
            } else if ( index == 10 ) {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod 10.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "정방향(CCW)으로 운전하면서, HOME 스위치 OFF이 되면 CCW 방향으로 전환하여 첫번째 인덱스 위치로 원점 운전합니다." ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "往正方向(CCW)运转, HOME 开关 OFF时转换为CCW方向，并向第一Index位置原点运转." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CCW index of negative edge of home switch(HOME)." ;
                        break ;
                }
            } else if ( index == 11 ) {
                if ( nDrvFamily == (ushort)eDriveFamily.MECHATROLINK_II )
                {
                    ResTeams        = new Uri("pack://application:,,,/Images/Homing Method 11 12.jpg", UriKind.RelativeOrAbsolute) ;
                    txtHomeDescription.Text = " " ;
                }
                else
                { 
                    ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod 11.jpg", UriKind.RelativeOrAbsolute) ;
                    switch ( Culture ) {
                        case "ko-KR" :
                            txtHomeDescription.Text = "역방향(CW)으로 운전하면서, HOME 스위치 ON이 되면 CCW 방향으로 전환하여 첫번째 인덱스 위치로 원점 운전합니다." ;
                            break ;
                        case "zh-CN" :
                            txtHomeDescription.Text = "往正方向(CW)运转, HOME 开关 ON时转换为CCW方向，并向第一Index位置原点运转." ;
                            break ;
                        default:            // "en-US" :
                            txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CCW index of positive edge of home switch(HOME)." ;
                            break ;
                    }
                }
            } else if ( index == 12 ) {
                if ( nDrvFamily == (ushort)eDriveFamily.MECHATROLINK_II )
                {
                    ResTeams        = new Uri("pack://application:,,,/Images/Homing Method 11 12.jpg", UriKind.RelativeOrAbsolute) ;
                    txtHomeDescription.Text = " " ;
                }
                else
                {
                    ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod 12.jpg", UriKind.RelativeOrAbsolute) ;
                    switch ( Culture ) {
                        case "ko-KR" :
                            txtHomeDescription.Text = "역방향(CW)으로 운전하면서, HOME 스위치 ON이 되면 CW 방향으로 전환하여 첫번째 인덱스 위치로 원점 운전합니다." ;
                            break ;
                        case "zh-CN" :
                            txtHomeDescription.Text = "往正方向(CW)运转, HOME 开关 ON时转换为CW方向，并向第一Index位置原点运转." ;
                            break ;
                        default:            // "en-US" :
                            txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CW index of positive edge of home switch(HOME)." ;
                            break ;
                    }
                }
            } else if ( index == 13 ) {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod 13.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "역방향(CW)으로 운전하며, Home 스위치(HOME)가 OFF되는 지점에서 CCW 방향으로 전환하여 첫번째 인덱스 지점이 HOME 위치가 됩니다." ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "往反方向(CW)运转, Home 开关(HOME)OFF的点， 转换为CCW方向，第一Index点将成为HOME位置." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CCW index of negative edge of home switch(HOME)." ;
                        break ;
                }
            } else if ( index == 14 ) {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod 14.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "역방향(CW)으로 운전하며, Home 스위치(HOME)가 OFF되는 지점에서 CCW방향으로 전환하여 첫번째 인덱스 지점이 HOME 위치가 됩니다." ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "往反方向(CW)运转, Home 开关(HOME)OFF的点，转换为CCW方向，第一Index点将成为HOME位置." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CCW index of negative edge of home switch(HOME)." ;
                        break ;
                }
            } else if ( index == 24 ) {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod 24.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "정방향(CCW)으로 운전하며, Home 스위치(HOME)가 ON되는 지점이 HOME 위치가 됩니다." ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "往正方向(CCW)运转, Home 开关(HOME) ON的点将成为HOME位置." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the home switch(HOME), bounce off positive limit switch(POT)" ;
                        break ;
                }
            } else if ( index == 28 ) {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod 28.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "역방향(CW)으로 운전하며, Home 스위치(HOME)가 ON되는 지점이 HOME 위치가 됩니다." ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "往反方向(CW)运转, Home 开关(HOME) ON的点将成为HOME位置." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Starts moveing CW direction. Homes to the home switch(HOME), bounce off negative limit switch(NOT)" ;
                        break ;
                }
            } else if ( index == 33 ) {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod 33.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "역방향(CW)으로 운전하며, 첫번째 인덱스 위치에 원점 복귀 완료합니다." ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "往反方向(CW)运转, 第一Index位置原点复位." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Starts moveing CW direction. Homes to the next index(Z)." ;
                        break ;
                }
            } else if ( index == 34 ) {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod 34.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "정방향(CCW)으로 운전하며, 첫번째 인덱스 위치에 원점 복귀 완료합니다." ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "往正方向(CCW)运转, 第一Index位置原点复位." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the next index(Z)." ;
                        break ;
                }
            } else if ( index == 35 ) {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod 35.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "현재의 위치가 HOME위치가 됩니다." ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "当前位置成为HOME位置." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Takes the current position to be the home position." ;
                        break ;
                }
            } else if ( index == -1 ) {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod -1.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "역방향(CW)으로 운전하며, 역방향 Stopper에 의해 방향을 전환(CCW)하여 첫번째 인덱스 위치에 원점 복귀 완료합니다." ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "往反方向(CW)运转, 根据反方向的Stopper进行方向转换（CCW) ，第一Index位置原点复位." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CCW index of negative stopper." ;
                        break ;
                }
            } else if ( index == -2 ) {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod -2.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "정방향(CCW)으로 운전하며, 정방향 Stopper에 의해 방향을 전환(CW)하여 첫번째 인덱스 위치에 원점 복귀 완료합니다. " ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "往正方向(CCW)运转, 根据正方向的Stopper进行方向转换（CW)，第一Index位置原点复位." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CW index of positive stopper." ;
                        break ;
                }
            } else if ( index == -3 ) {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod -3.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "역방향(CW)으로 운전하며, 역방향 Stopper에 의해 원점 복귀 완료합니다." ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "往反方向(CW)运转, 根据反方向的Stopper进行方向转换，原点复位." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Starts moveing CW direction. Homes to the negative stopper." ;
                        break ;
                }
            } else if ( index == -4 ) {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod -4.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "정방향(CCW)으로 운전하며, 정방향 Stopper에 의해 원점 복귀 완료합니다. " ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "往正方向(CCW)运转, 根据正方向Stopper 原点复位." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the positive stopper." ;
                        break ;
                }
            } else if ( index == -5 ) {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod -5.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "역방향(CW)으로 운전하며, HOME 스위치가 ON되면 감속 정지 후 원점 복귀 완료합니다." ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "往反方向(CW)运转, HOME 开关  ON时，减速停止之后原点复位." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Starts moveing CW direction. Homes to the home switch(HOME) wihout reversing direction." ;
                        break ;
                }
            } else if ( index == -6 ) {
                ResTeams        = new Uri("pack://application:,,,/Images/HomingMethod -6.jpg", UriKind.RelativeOrAbsolute) ;
                switch ( Culture ) {
                    case "ko-KR" :
                        txtHomeDescription.Text = "정방향(CCW)으로 운전하며, HOME 스위치가 ON되면 감속 정지 후 원점 복귀 완료합니다." ;
                        break ;
                    case "zh-CN" :
                        txtHomeDescription.Text = "往正方向(CCW)运转, HOME 开关  ON时，减速停止之后原点复位." ;
                        break ;
                    default:            // "en-US" :
                        txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the home switch(HOME) wihout reversing direction." ;
                        break ;
                }
            } else {
                switch ( Culture ) {
                    case "ko-KR":
                        txtHomeDescription.Text = "지원하지않음";
                        break;
                    case "zh-CN":
                        txtHomeDescription.Text = "不支持!";
                        break;
                    default:                // "en-US":
                        txtHomeDescription.Text = "Not Supported!";
                        break;
                }
            }
            // The figure changes only here, after a branch has chosen the URI. Each pack URI must
            // name an image resource built into the application.
            HomingFigure.Source = new BitmapImage(ResTeams);
        }

        /// <summary>
        /// Starts OnTimedEvent polling; EnterPanel calls this last.
        /// </summary>
        private void EnableTimer ()
        {
            timerReadPos.Enabled     = true ;
            timerReadPos.Start() ;
        }

        /// <summary>
        /// Stops polling; ExitPanel calls this after the servo-off write.
        /// </summary>
        private void DisableTimer ()
        {
            timerReadPos.Enabled     = false ;
            timerReadPos.Stop() ;
        }

        /// <summary>
        /// Queues one read per vectData entry in array order and picks the read width from Lenght,
        /// so an entry with any other Lenght would be skipped. Replies arrive later through
        /// AddtoQueue and are shown by CheckFrameUsb.
        /// </summary>
        private void ReadParameters ()
        {
            for ( int i = 0 ; i < vectData.Length ; i++ ) {
                if ( vectData[i].Lenght == 1 ) {
                    msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx) ;
                } else if ( vectData[i].Lenght == 2 ) {
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx) ;
                } else if ( vectData[i].Lenght == 4 ) {
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx) ;
                }
            }
        }

        /// <summary>
        /// Maps a method number read from 0x6098 to a combo position for the current family, the
        /// inverse of cbxS1_SelectionChanged. For example, on a non-MECHATROLINK drive 24 gives 10
        /// and -3 gives 17, while 9 on a MECHATROLINK_II drive gives 0xFF. 0xFF (255) can never be
        /// a real position, because the longest list has 21 items.
        /// </summary>
        private int GetHomingMethod ( sbyte val )
        {
            int nIndex ;

            if ( nDrvFamily == (ushort)eDriveFamily.MECHATROLINK_II ) {
                switch ( val ) {
                    case 07 :
                        nIndex  = 0 ;
                        break ;

                    case 08 :
                        nIndex  = 1 ;
                        break;

                    case 11 :
                        nIndex  = 2 ;
                        break ;

                    case 12 :
                        nIndex  = 3 ;
                        break ;

                    // An unrecognised method returns 0xFF, so the caller leaves the selection alone.
                    default:
                        nIndex  = 0xFF ;
                        break ;
                }
            } else {
                switch ( val ) {
                    case 01 :
                        nIndex  = 0 ;
                        break ;

                    case 02 :
                        nIndex  = 1 ;
                        break ;

                    case 07 :
                        nIndex  = 2 ;
                        break ;

                    case 08 :
                        nIndex  = 3 ;
                        break ;

                    case 09 :
                        nIndex  = 4 ;
                        break ;

                    case 10 :
                        nIndex  = 5 ;
                        break ;

                    case 11 :
                        nIndex  = 6 ;
                        break ;

                    case 12 :
                        nIndex  = 7 ;
                        break ;

                    case 13 :
                        nIndex  = 8 ;
                        break ;

                    case 14 :
                        nIndex  = 9 ;
                        break ;

                    case 24 :
                        nIndex  = 10 ;
                        break ;

                    case 28 :
                        nIndex  = 11 ;
                        break ;

                    case 33 :
                        nIndex  = 12 ;
                        break ;

                    case 34 :
                        nIndex  = 13 ;
                        break ;

                    case 35 :
                        nIndex  = 14 ;
                        break ;

                    case -1 :
                        nIndex  = 15 ;
                        break ;

                    case -2 :
                        nIndex  = 16 ;
                        break ;

                    case -3 :
                        nIndex  = 17 ;
                        break ;

                    case -4 :
                        nIndex  = 18 ;
                        break ;

                    case -5 :
                        nIndex  = 19 ;
                        break ;

                    case -6 :
                        nIndex  = 20 ;
                        break ;

                    // An unrecognised method returns 0xFF, so the caller leaves the selection alone.
                    default:
                        nIndex  = 0xFF ;
                        break ;
                }
            }
            return nIndex ;
        }

        /// <summary>
        /// Writes 0 to 0x211F, the first value btDisable_Click writes as well. EnterPanel,
        /// ExitPanel and StopCommandAndHidePanel call this.
        /// </summary>
        private void ServoOff ()
        {
            msg.WriteSdoWord(0x211F, 0x00, (UInt16)0x0000) ;
        }

        /// <summary>
        /// Writes 6 to 0x6060 as one byte, the same mode btEnable_Click selects.
        /// </summary>
        private void SetOpHomeMode ()
        {
            msg.WriteSdoByte(0x6060, 0x00, 0x06) ;
        }

        /// <summary>
        /// Hands out the next frame from msg; the panel keeps no queue of its own.
        /// </summary>
        public FRAMEUSB DeQueueData ()
        {
            return msg.DeQueueData() ;
        }

        /// <summary>
        /// After the frame is added, UpdateChartData drains msg's receive queue into CheckFrameUsb,
        /// so this call updates WPF controls and has to run on the panel's UI thread.
        /// </summary>
        public void AddtoQueue ( FRAMEUSB fr )
        {
            msg.AddtoQueue(fr) ;
            UpdateChartData() ;
        }

        public int GetNumberSendFrame ()
        {
            return (msg.GetNumberSendFrame()) ;
        }

        /// <summary>
        /// Decodes one reply. Index and byte count go through SWAP16, the axis offset is masked
        /// off, and only frames with ProtocolCtrl 0 are shown. For axis 1, IdxOffset is 0x800, so a
        /// reply for 0x6864 is masked to 0x6064 and shown as the actual position. Indexes with no
        /// case, such as 0x6060, pass through with no effect.
        /// </summary>
        public void CheckFrameUsb ( FRAMEUSB frame )
        {
            UInt16 uiIndex      = msg.SWAP16(frame.sd.Index) ;
            byte ucSubIdx       = frame.sd.SubIndex ;
            UInt16 uiNrOfBytes  = msg.SWAP16(frame.sd.NumberofBytes) ;

            // remove offset of each axis
            uiIndex             &= (UInt16)~IdxOffset ;

            if ( frame.sd.ProtocolCtrl == 0x00 ) {
                UInt16 uiTemp ;

                switch ( uiIndex ) {

                    case 0x6064 :                                                       // Position Actual
                        txtActualPosition.Text = (Convert.ToString(msg.SWAPI32(frame.sd.DataInt32))) ;
                        break ;

                    // Setting SelectedIndex raises cbxS1_SelectionChanged when the position
                    // changes. That handler then writes the same method back to 0x6098 and
                    // refreshes the picture and text.
                    case 0x6098 :
                        // GetHomingMethod returns 0xFF for a method that is not in the list, and
                        // then the selection is left as it is and nothing is written back.
                        int nHomingMethod = GetHomingMethod(frame.sd.DataSByte) ;
                        if ( nHomingMethod != 0xFF )
                            cbxS1.SelectedIndex = GetHomingMethod(frame.sd.DataSByte) ;
                        break ;

                    case 0x6041 :                                                       // status word
                        break ;

                    // Bits 0, 1 and 2 light the NOT, POT and HOME lamps. For example, 0x00000005
                    // lights NOT and HOME and greys POT; higher bits are ignored.
                    case 0x60FD:
                        UInt32 uiTempD = msg.SWAP32(frame.sd.DataDWord) ;
                        if ( (uiTempD & 0x00000001) != 0x00 )
                            txtSignalNOT.Background = Brushes.LightGreen ;
                        else
                            txtSignalNOT.Background = Brushes.LightGray ;
                        if ( (uiTempD & 0x00000002) != 0x00 )
                            txtSignalPOT.Background = Brushes.LightGreen ;
                        else
                            txtSignalPOT.Background = Brushes.LightGray ;
                        if ( (uiTempD & 0x00000004) != 0x00 )
                            txtSignalHome.Background = Brushes.LightGreen ;
                        else
                            txtSignalHome.Background = Brushes.LightGray ;
                        break ;

                    // Both homing speeds share 0x6099, so the subindex picks the box; subindexes
                    // other than 1 and 2 are ignored.
                    case 0x6099 :
                        if ( ucSubIdx == 0x01 ) {
                            txtSetSpeedxSwitch.tb.Text = (Convert.ToString(msg.SWAPI32(frame.sd.DataInt32))) ;
                        }
                        if ( ucSubIdx == 0x02 ) {
                            txtSetSpeedxZero.tb.Text = (Convert.ToString(msg.SWAPI32(frame.sd.DataInt32))) ;
                        }
                        break ;

                    // Acceleration is shown as unsigned through SWAP32, while the speeds, offset
                    // and stop deceleration go through SWAPI32.
                    case 0x609A :
                        txtSetAcc.tb.Text = (Convert.ToString(msg.SWAP32(frame.sd.DataDWord))) ;
                        break ;

                    // 24700 is the decimal form of 0x607C, the home offset entry in vectData.
                    case 24700:
                        txtSetHomeOffset.tb.Text = (Convert.ToString(msg.SWAPI32(frame.sd.DataInt32))) ;
                        break ;

                    case 0x2409 :     // Torque Limit
                        txtSetTorqueLimit.tb.Text = (Convert.ToString(msg.SWAP16(frame.sd.DataWord))) ;
                        break ;

                    case 0x240A :     // Time Limit
                        txtSetTimeLimit.tb.Text = (Convert.ToString(msg.SWAP16(frame.sd.DataWord))) ;
                        break ;

                    // Only bit 0 lights the home-done lamp; for example 0x0003 lights it and
                    // 0x0002 does not.
                    case 0x2122 :     // Home Done
                        uiTemp  = msg.SWAP16(frame.sd.DataWord) ;
                        if ( (uiTemp & 0x1) > 0 ) {
                            txtSignalHomeDone.Background = Brushes.LightGreen ;
                        } else {
                            txtSignalHomeDone.Background = Brushes.LightGray ;
                        }
                        break ;

                    // Only bit 5 (0x20) lights the torque-limit lamp; for example 0x0021 lights it
                    // and 0x0001 does not.
                    case 0x2121 :     // Torque Limit        
                        uiTemp  = msg.SWAP16(frame.sd.DataWord) ;
                        if ( (uiTemp & 0x20) > 0 ) {
                            txtSignalHTLMT.Background = Brushes.LightGreen ;
                        } else {
                            txtSignalHTLMT.Background = Brushes.LightGray ;
                        }
                        break ;

                    case 0x211F :
                        break ;

                    case 0x6085 :      // Stop Deceleration
                        txtSetStopDec.tb.Text = (Convert.ToString(msg.SWAPI32(frame.sd.DataInt32))) ;
                        break ;

                    // Any nonzero value checks the box. A change of IsChecked raises Checked or
                    // Unchecked, which writes 1 or 0 to 0x201E, so a read of 5 that checks the box
                    // is followed by a write of 1.
                    case 0x201E :   // Homing Behaviour
                        uiTemp  = msg.SWAP16(frame.sd.DataWord);
                        if ( uiTemp == 0 )
                            cbHomingBehaviour.IsChecked = false ;
                        else
                            cbHomingBehaviour.IsChecked = true ;
                        break ;
                }
            }
        }

        /// <summary>
        /// Writes servo off and nothing else; isActive and the timer are handled in ExitPanel.
        /// </summary>
        public void StopCommandAndHidePanel ()
        {
            ServoOff() ;
        }

        /// <summary>
        /// Rereads all 17 objects, so the panel shows the drive's current values.
        /// </summary>
        public void ShowCmdPanel ()
        {
            ReadParameters() ;
        }

        /// <summary>
        /// This drains the receive queue under msg.lockObj so that frames are not added or removed
        /// while the queue is walked, until it is empty.
        /// </summary>
        public void UpdateChartData ()
        {
            lock ( msg.lockObj ) {
                // Each DeToQueue removes one frame, so the loop ends when nCount reaches 0. Frames
                // are handled in queue order.
                while ( msg.queueRcvReq.nCount() > 0 ) {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue()) ;
                }
            }
        }

        /// <summary>
        /// The order matters. The combo list for the family is rebuilt before ReadParameters, so a
        /// 0x6098 reply selects a position in the right list. The servo is turned off before the
        /// reads, and polling starts last.
        /// </summary>
        public void EnterPanel ()
        {
            SetVisiableForDrive() ;
            RefreshHomeMethod(nDrvFamily) ;

            isActive = true ;
            ServoOff() ;
            ReadParameters() ;
            EnableTimer() ;
        }

        /// <summary>
        /// The parameter hides the field of the same name; callers pass the field. Flag_FillCmb is
        /// cleared while the items change, because Items.Clear drops the selection, and
        /// cbxS1_SelectionChanged on a loaded combo would otherwise write method 0 to the drive.
        /// The item order must match the mappings in cbxS1_SelectionChanged and GetHomingMethod.
        /// </summary>
        private void RefreshHomeMethod ( UInt16 nDrvFamily )
        {
            Flag_FillCmb = false ;

            cbxS1.Items.Clear() ;
            switch ( nDrvFamily ) {
                case (ushort)eDriveFamily.MECHATROLINK_II :
                    // Positions 0 to 3 are methods 7, 8, 11 and 12.
                    cbxS1.Items.Add("7") ;
                    cbxS1.Items.Add("8") ;
                    cbxS1.Items.Add("11") ;
                    cbxS1.Items.Add("12") ;
                    break ;

                default :               // not mechatrolink
                    // Position 0 is method 1 and position 20 is method -6, 21 items in all.
                    cbxS1.Items.Add("1") ;
                    cbxS1.Items.Add("2") ;
                    cbxS1.Items.Add("7") ;
                    cbxS1.Items.Add("8") ;
                    cbxS1.Items.Add("9") ;
                    cbxS1.Items.Add("10") ;
                    cbxS1.Items.Add("11") ;
                    cbxS1.Items.Add("12") ;
                    cbxS1.Items.Add("13") ;
                    cbxS1.Items.Add("14") ;
                    cbxS1.Items.Add("24") ;
                    cbxS1.Items.Add("28") ;
                    cbxS1.Items.Add("33") ;
                    cbxS1.Items.Add("34") ;
                    cbxS1.Items.Add("35") ;
                    cbxS1.Items.Add("-1") ;
                    cbxS1.Items.Add("-2") ;
                    cbxS1.Items.Add("-3") ;
                    cbxS1.Items.Add("-4") ;
                    cbxS1.Items.Add("-5") ;
                    cbxS1.Items.Add("-6") ;
                    break ;
            }
            // Set only after the list is complete, so selections from here on are written to the
            // drive.
            Flag_FillCmb    = true ;
        }
        /// <summary>
        /// Marks the panel inactive, queues the servo-off write and then stops polling.
        /// </summary>
        public void ExitPanel ()
        {
            isActive = false ;
            ServoOff() ;

            DisableTimer() ;
        }

        public bool isPanelActive ()
        {
            return isActive ;
        }

        /// <summary>
        /// Masks off the axis offset and compares the index with every entry. The subindex is not
        /// compared, so both 0x6099 entries match the same index.
        /// </summary>
        public bool isObjectListed ( ushort index )
        {
            // remove offset of each axis
            index                   &= (ushort)(~IdxOffset) ;

            for ( int i = 0 ; i < vectData.Length ; i++ ) {
                if ( index == vectData[i].Index ) {
                    return true ;
                }
            }
            return false ;
        }

        public void ClearQueue ()
        {
            msg.ClearAllQueue() ;
        }

        /// <summary>
        /// Stores the family used by the combo mappings and descriptions and updates the checkbox
        /// and axis label; the method list itself is rebuilt only in EnterPanel.
        /// </summary>
        public void SetDriveFamily ( ushort drvType )
        {
            nDrvFamily  = drvType ;

            SetVisiableForDrive() ;
        }

        public void SetDriveAxis ( ushort numAxis, string Axis )
        {
            // Each axis adds 0x800 to the object index; for example axis 2 gives 0x1000. The
            // product is cut to 16 bits, so numAxis 32 gives 0x10000, which is stored as 0. All
            // objects are then reread for the new axis.
            IdxOffset    = (ushort)(numAxis * 0x800) ;
            lblAxis.Content   = "(" + Axis + ")" ;

            ReadParameters() ;
        }

        /// <summary>
        /// Selecting all the text on focus lets typing replace the old value.
        /// </summary>
        private void TextBox_GotFocus ( object sender, System.Windows.RoutedEventArgs e )
        {
            TextBox txt     = (TextBox)sender ;
            txt.SelectAll() ;
            txt.Focus() ;
        }

        /// <summary>
        /// Raised by user clicks and also when CheckFrameUsb checks the box after a nonzero read.
        /// </summary>
        private void cbHomingBehaviour_Checked ( object sender, System.Windows.RoutedEventArgs e )
        {
            msg.WriteSdoWord(0x201E, 0x00, 0x0001) ;    // enable
        }

        /// <summary>
        /// Also raised when SetVisiableForDrive clears the box for a CiA_402 drive, which then
        /// writes 0 to 0x201E.
        /// </summary>
        private void cbHomingBehaviour_Unchecked ( object sender, System.Windows.RoutedEventArgs e )
        {
            msg.WriteSdoWord(0x201E, 0x00, 0x0000) ;    // disable
        }

        /// <summary>
        /// Resets the checkbox to enabled and the axis label to hidden, then adjusts them by
        /// family. CiA_402 disables and clears the checkbox, and the four families listed together
        /// show the axis label; any other family keeps the defaults.
        /// </summary>
        public void SetVisiableForDrive ()
        {
            cbHomingBehaviour.IsEnabled = true ;
            lblAxis.Visibility      = Visibility.Hidden ;

            switch ( nDrvFamily ) {
                case (UInt16)eDriveFamily.CiA_402 :                    // CiA 402
                    cbHomingBehaviour.IsEnabled     = false ;
                    cbHomingBehaviour.IsChecked     = false ;
                    break ;

                case (UInt16)eDriveFamily.LTP2D_H :
                case (UInt16)eDriveFamily.MDS_B :
                case (UInt16)eDriveFamily.ECSxA_B :
                case (UInt16)eDriveFamily.ECSxM_B :
                    lblAxis.Visibility      = Visibility.Visible ;
                    break ;
            }

        }

        /// <summary>
        /// Runs its body synchronously on the UI thread through Dispatcher.Invoke, so a timer
        /// thread can call it. Enable and Disable are locked only when DriveEnable is true and
        /// SW_SVON is false; in the other three combinations both are unlocked.
        /// </summary>
        private void CheckDriveEnabled ()
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new Action(
                    delegate ()
                    {

                        if ( ParserFile.DriveEnable == true &&
                            ParserFile.SW_SVON == false ) {
                                btEnable.IsEnabled = btDisable.IsEnabled = false ;
                        } else {
                            btEnable.IsEnabled = btDisable.IsEnabled = true ;
                        }

                    }
                ));
        }


        /// <summary>
        /// One row of the read table: object index, subindex and data size in bytes (1, 2 or 4).
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public UInt16 Index ;
            public byte SubIdx ;
            public UInt16 Lenght ;
        }

        /// <summary>
        /// 1073741824 is 2^30, the upper limit for both homing speeds and the acceleration; the
        /// home offset limits span the full int range.
        /// </summary>
        private const UInt32 MAXHOMESPEEDACC        = 1073741824 ;
        private const UInt32 MINHOMESPEEDACC        = 0 ;
        private const int MAXHOMEOFFSET             = 2147483647 ;
        private const int MINHOMEOFFSET             = -2147483648 ;

        /// <summary>
        /// Ranges for the SetRangeWord calls: torque limit 0 to 2000 and time limit 0 to 1000.
        /// </summary>
        private const UInt16 MAXTORQUELIMIT         = 2000 ;
        private const UInt16 MINTORQUELIMIT         = 0 ;
        private const UInt16 MAXTIMEVALUE           = 1000 ;
        private const UInt16 MINTIMEVALUE           = 0 ;

        /// <summary>
        /// Returned by isPanelActive; EnterPanel sets it and ExitPanel clears it.
        /// </summary>
        private bool isActive       = false ;
        private System.Timers.Timer timerReadPos    = new System.Timers.Timer(1000) ;

        /// <summary>
        /// Fixed at 17 entries, all filled by the constructor; ReadParameters and isObjectListed
        /// walk the whole array.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData         = new _OBJECT_TUNINNG_[17] ;
        /// <summary>
        /// Holds the send and receive queues and the lock object that UpdateChartData takes.
        /// </summary>
        private BaseProtocol msg                    = new BaseProtocol() ;
        /// <summary>
        /// Drive family code compared with eDriveFamily values; it stays 0 until SetDriveFamily is
        /// called.
        /// </summary>
        private UInt16 nDrvFamily = 0;
        private string Culture ;
        private UInt16 IdxOffset                    = 0x0000 ;          // each axis is 0x800 offset

        /// <summary>
        /// Because it is static, every PanelHoming shares one value; cbxS1_SelectionChanged ignores
        /// selection changes while it is false.
        /// </summary>
        private static bool Flag_FillCmb            = false ;

        private uint bk_EncoderPulse                = 0 ;
        private uint bk_SetAcc                      = 0 ;
        private int bk_SetStopDec                   = 0 ;
    }
}
