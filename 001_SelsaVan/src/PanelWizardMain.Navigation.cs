/*
 * Runs the navigation side of a WPF setup wizard for servo drives: the comm-mode and drive-model
 * radio buttons, page stepping, section marks and parameter writes to a connected drive. The
 * chosen model name lives in ObjectData.LEVEL_0[0] and the wizard state in ObjectData.LEVEL_1:
 * index 0 is "0" online or "1" offline, index 1 is a model code and indices 2 to 8 hold drive
 * information and the user name. CurrentPageIndex and Panel_Visible decide which page SwitchPanel
 * shows. Write_Mark_Section holds one flag per left-side section header, and UpdateExpaderColor
 * repaints the headers from those flags. InitControl must run first so the culture, offline mode
 * and page 0 are set before any navigation.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using System.IO;



namespace SelsaVan
{
    /// <summary>
    /// PanelWizardMain.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelWizardMain : UserControl, IPanel
    {
        #region DrivePanel

        /// <summary>
        /// Tests whether DriveFamillyName begins with the prefix that fits the model chosen in
        /// LEVEL_0[0], and returns true on a match. PEGA also accepts names that begin with "XIP".
        /// Any other model uses its own name as the prefix, so "iX7NH" matches only names that
        /// begin with "iX7NH". An empty DriveFamillyName never matches a non-empty prefix.
        /// </summary>
        private bool CheckDriveFamilly()
        {
            bool check = false;

            switch (ObjectData.LEVEL_0[0])
            {
                case "PEGA":
                    check = DriveFamillyName.StartsWith("PEGA") || DriveFamillyName.StartsWith("XIP");
                    break;
                case "L7P":
                    check = DriveFamillyName.StartsWith("L7P");
                    break;
                case "L7NH":
                    check = DriveFamillyName.StartsWith("L7NH");
                    break;
                case "L7MMT":
                    check = DriveFamillyName.StartsWith("L7MMT");
                    break;
                case "L7C":
                    check = DriveFamillyName.StartsWith("L7C");
                    break;
                case "PHOX":
                    check = DriveFamillyName.StartsWith("PHOX");
                    break;
                default:
                    check = DriveFamillyName.StartsWith(ObjectData.LEVEL_0[0]);
                    break;
            }

            return check;            
        }

        /// <summary>
        /// Sends one parameter value to the drive. The SDO write is chosen by the type text and the
        /// byte length. An empty value or an index of 0 writes nothing.
        /// </summary>
        private void WriteToDrive(ushort index,byte subindex, ushort length, string type, string value)
        {
            if (value == "") return;

            if (index != 0)
            {
                try
                {
                    // Strings are sent only when they have 16 characters or fewer, otherwise
                    // nothing is written. The write always goes to object 9229, subindex 0,
                    // whatever index and subindex were passed in.
                    if (type == "String")
                    {
                        char[] ch = value.ToCharArray();
                        if (ch.Length <= (17-1))
                        {
                            msg.WriteSdoArrByte((ushort)9229, 0, ch);
                        }
                    }
                    else if (type == "REAL")
                    {
                        try
                        {
                            // The first parse uses the current culture and allows only digits and
                            // a decimal point, so "-1.5", "1e3" or a value with spaces throws here
                            // and goes to the error box below. The value actually written is
                            // parsed again with the invariant culture, where '.' is the decimal
                            // separator.
                            float sp = float.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint);
                            msg.WriteSdoFloat(index, subindex,float.Parse(value, System.Globalization.CultureInfo.InvariantCulture)); 
                        }
                        catch
                        {
                            // The index is shown in hexadecimal, for example 8192 shows as "2000",
                            // next to the parser's error text 0.
                            MessageBox.Show("index : " + index.ToString("X") + "\nError : " + ParserFile.MsgError(0));
                        }
                    }
                    else
                    {
                        if (length == 1)
                        {
							// One-byte values are parsed as signed, from -128 to 127, and then
							// cast to byte with the bits kept. For example "-1" writes 0xFF. "200"
							// throws OverflowException, and the outer catch reports it.
							SByte n = SByte.Parse(value);
                            msg.WriteSdoByte(index, subindex, (byte)n);

                        }
                        else if (length == 2)
                        {
                            if (type == "HEX")
                            {
                                // HEX words are parsed without a "0x" prefix. For example "1A"
                                // becomes 26, while "0x1A" throws.
                                UInt16 hData = UInt16.Parse(value, System.Globalization.NumberStyles.HexNumber);
                                msg.WriteSdoWord(index, subindex, System.Convert.ToUInt16(hData));
                            }
                            else
                            {
                                // Decimal words must fit from 0 to 65535, otherwise Convert throws
                                // and the outer catch reports it.
                                msg.WriteSdoWord(index, subindex, System.Convert.ToUInt16(value));
                            }
                        }
                        else if (length == 4)
                        {
                            // Four-byte values are parsed as unsigned 32-bit. Lengths other than
                            // 1, 2 and 4 write nothing.
                            msg.WriteSdoDWord(index, subindex, System.Convert.ToUInt32(value));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any parse, conversion or write failure in the branches above ends here and
                    // shows the full exception text.
                    MessageBox.Show(ex.ToString());
                }
            }
        }
        #endregion

        #region Init Wizard
        /// <summary>
        /// Resets the wizard to its starting state in a fixed order. The culture is stored first
        /// because ShowPanelScript reads sCulture. Offline mode and the hidden setup panels come
        /// next, then both side borders, and last SwitchPanel(0) shows the first page.
        /// </summary>
        private void InitControl()
        {
            sCulture = ParserFile.Culture;

            LoadParam_flag = false;
            rbOffLine.IsChecked = true;

            HideSetupPanel();

            InitCenterBorder();

            InitLeftBorder();

            CurrentPageIndex = 0;
            SwitchPanel(CurrentPageIndex);
        }



        #endregion

        #region InitCenterBorder
        /// <summary>
        /// Sets up the centre area from WizardGlobalVar.Connection. When connected, it enables the
        /// USB group, shows the drive-write button and requests object 0x1008 subindex 0 from the
        /// drive. When disconnected, it forces offline mode with the L7P defaults and blank drive
        /// information.
        /// </summary>
        private void InitCenterBorder()
        {

            if (WizardGlobalVar.Connection)
            {
                stpUSBCon.IsEnabled = true;

                btnSaveDrive.Visibility = Visibility.Visible;

                // DriveFamillyName is cleared before the read is issued, so CheckDriveFamilly
                // cannot match a name left from an earlier drive.
                DriveFamillyName = "";
                msg.ReadSdoWord(0x1008, 0x00);            
            }
            else
            {
                stpUSBCon.IsEnabled = false;
                btnSaveDrive.Visibility = Visibility.Collapsed;

                rbOffLine.IsChecked = true;

                ResetCommSelection();
                ResetDriveSelection();
                ResetDriveInformation();    
            }

            // Back stays hidden here because page 0 is the first page.
            btnBack.Visibility = Visibility.Hidden;

        }

        private void ResetCommSelection()
        {
            rbOffLine.IsChecked = true;
        }

        /// <summary>
        /// Selects L7P as the default model and loads its default parameter data through
        /// UpdateDefaultData.
        /// </summary>
        private void ResetDriveSelection()
        {
                rbL7P.IsChecked = true;
                ObjectData.LEVEL_0[0] = "L7P";
                UpdateDefaultData(ObjectData.LEVEL_0[0]);
        }

        /// <summary>
        /// The chained assignment sets every drive-information text box and the user-name box to an
        /// empty string.
        /// </summary>
        private void ResetDriveInformation()
        {
            txtDrvFamilly.Text = txtSwVersion.Text = txtSwVersion.Text = txtBTVersion.Text = txtFPGAVersion.Text
                = txtDriveCurrent.Text = txtNode.Text = txtUserName.tb.Text = "";
        }

        #endregion

        #region InitLeftBorder

        /// <summary>
        /// Hides the collapse panel and then resets the write marks for the left-side sections.
        /// </summary>
        private void InitLeftBorder()
        {
            HideCollapsePanel();

            InitWriteMarkSection();
        }

        /// <summary>
        /// Paints every result border of the summary area light grey, from drive selection through
        /// homing.
        /// </summary>
        private void ResetResultborderColor()
        {
            bdSelDrv.Background = bdMotor.Background = bdEncType.Background = bdEncRes.Background = bdControlMode.Background
                = bdNotSupport0.Background = bdNotSupport1.Background = bdNotSupport2.Background = bdCoordinate.Background = bdOverride.Background
                = bdPlsLogic.Background = bdPlsFilter.Background = bdVelCmd.Background = bdAnVelCmd.Background = bdAntqCmd.Background
                = bdSpdLmt.Background = bdRotate.Background = bdGearRatio.Background = bdEmgStop.Background = bdEmgTorque.Background
                =bdBakeSignal.Background =bdTqLmTFunc.Background = bdPOSSignal.Background = bdSPDSignal.Background = bdInput.Background
                = bdOutput.Background = bdAnMon.Background = bdHoming.Background =System.Windows.Media.Brushes.LightGray;

        }

        #endregion

        #region Panel Switch & Color change

        /// <summary>
        /// Hides the main setup border and each setup page's border and panel as pairs, so no setup
        /// page stays visible before one is shown again.
        /// </summary>
        public void HideSetupPanel()
        {
            BorderSetupMain.Visibility = Visibility.Hidden;

            BorderSetupSelDrive.Visibility = pSetupSelDrive.Visibility = Visibility.Hidden;
            BorderSetupMotorEnc.Visibility = pSetupMotorEnc.Visibility = Visibility.Hidden;
            BorderSetupMotor.Visibility = pSetupMotor.Visibility = Visibility.Hidden;
            BorderSetupEnc.Visibility = pSetupEnc.Visibility = Visibility.Hidden;
            BorderSetupControlMode.Visibility = pSetupControlMode.Visibility = Visibility.Hidden;

            BorderSetupIdxConfig.Visibility = pSetupIdxConfig.Visibility = Visibility.Hidden;
            BorderSetupPlsInput.Visibility = pSetupPlsInput.Visibility = Visibility.Hidden;
            BorderSetupVelocityCmd.Visibility = pSetupVelocityCmd.Visibility = Visibility.Hidden;
            BorderSetupAnVelCmd.Visibility = pSetupAnVelCmd.Visibility = Visibility.Hidden;
            BorderSetupAnTqCmd.Visibility = pSetupAnTqCmd.Visibility = Visibility.Hidden;
            BorderSetupRot.Visibility = pSetupRot.Visibility = Visibility.Hidden;
            BorderSetupBasic.Visibility = pSetupBasic.Visibility = Visibility.Hidden;

            BorderSetupStopConf.Visibility = pSetupStopConf.Visibility = Visibility.Hidden;
            BorderSetupBrake.Visibility = pSetupBrk.Visibility = Visibility.Hidden;
            BorderSetupTqLmt.Visibility = pSetupTqLmt.Visibility = Visibility.Hidden;

            BorderSetupInPos.Visibility = pSetupInPos.Visibility = Visibility.Hidden;
            BorderSetupSignal.Visibility = pSetupSignal.Visibility = Visibility.Hidden;

            BorderSetupInput.Visibility = pSetupInput.Visibility = Visibility.Hidden;
            BorderSetupOutput.Visibility = pSetupOutput.Visibility = Visibility.Hidden;

            BorderSetupAnMon.Visibility = pSetupAnMon.Visibility = Visibility.Hidden;

            BorderSetupHoming.Visibility = pSetupHoming.Visibility = Visibility.Hidden;
        }
        #endregion

        #region WriteMarkSection

        /// <summary>
        /// Repaints the seven section headers from Write_Mark_Section, which must have at least
        /// seven entries. Index 0 is drive selection, 1 motor, 2 control mode, 3 reference, 4
        /// general, 5 I/O and 6 homing. A true flag gives MediumVioletRed, and a false flag gives
        /// the opaque colour #FF465A7D.
        /// </summary>
        private void UpdateExpaderColor()
        {
            // A new BrushConverter is made on each call to turn the hex colour text into a Brush.
            BrushConverter brushConverter = new BrushConverter();

            if (Write_Mark_Section[0]) { 
                HeaderSelDrv.Background = Brushes.MediumVioletRed;
            }
            else {
                HeaderSelDrv.Background = (System.Windows.Media.Brush)brushConverter.ConvertFrom("#FF465A7D");
            }

            if (Write_Mark_Section[1]) { 
                HeaderMotor.Background = Brushes.MediumVioletRed;
            }
            else { 
                HeaderMotor.Background = (System.Windows.Media.Brush)brushConverter.ConvertFrom("#FF465A7D");
            }
            
            if (Write_Mark_Section[2]) { 
                HeaderConMode.Background = Brushes.MediumVioletRed;
            }
            else { 
                HeaderConMode.Background = (System.Windows.Media.Brush)brushConverter.ConvertFrom("#FF465A7D");
            } 
            
            if (Write_Mark_Section[3]){
                HeaderRef.Background = Brushes.MediumVioletRed;
            }
            else { 
                HeaderRef.Background = (System.Windows.Media.Brush)brushConverter.ConvertFrom("#FF465A7D");
            } 
            
            if (Write_Mark_Section[4]) { 
                HeaderGeneral.Background = Brushes.MediumVioletRed;
            }
            else { 
                HeaderGeneral.Background = (System.Windows.Media.Brush)brushConverter.ConvertFrom("#FF465A7D");
            } 
            
            if (Write_Mark_Section[5]) { 
                HeaderIO.Background = Brushes.MediumVioletRed;
            }
            else { 
                HeaderIO.Background = (System.Windows.Media.Brush)brushConverter.ConvertFrom("#FF465A7D");
            } 
            
            if (Write_Mark_Section[6]) { 
                HeaderHome.Background = Brushes.MediumVioletRed;
            }
            else { 
                HeaderHome.Background = (System.Windows.Media.Brush)brushConverter.ConvertFrom("#FF465A7D");
            } 
            
        }

        #endregion

        //Radio Button Event Handler

        #region rbControl

        private void rbSelDrive_Checked(object sender, RoutedEventArgs e)
        {
            // Handles a check on any drive-model radio button. All seven captions are first set to
            // black, and then only the checked one is painted red. The model name goes into
            // LEVEL_0[0] and a code into LEVEL_1[1]; for example rbL7MMT stores "L7MMT" and "10".
            // A button name that no case matches leaves LEVEL_0[0] as it was.
            RadioButton RBT = e.OriginalSource as RadioButton;

            rbPEGA.Foreground = rbL7NH.Foreground = rbL7P.Foreground = rbL7C.Foreground = rbL7MMT.Foreground = rbiX7NH.Foreground = rbPHOX.Foreground = Brushes.Black;

            switch (RBT.Name.ToString())
            {
                case "rbPEGA":
                    rbPEGA.Foreground = Brushes.Red;

                    ObjectData.LEVEL_0[0] = "PEGA";
                    ObjectData.LEVEL_1[1] = "0";
                    break;

                case "rbL7NH":
                    rbL7NH.Foreground = Brushes.Red;

                    ObjectData.LEVEL_0[0] = "L7NH";
                    ObjectData.LEVEL_1[1] = "1";
                    break;

                case "rbL7P":
                    rbL7P.Foreground = Brushes.Red;

                    ObjectData.LEVEL_0[0] = "L7P";
                    ObjectData.LEVEL_1[1] = "2";
                    break;

                case "rbL7C":
                    rbL7C.Foreground = Brushes.Red;
                    ObjectData.LEVEL_0[0] = "L7C";
                    ObjectData.LEVEL_1[1] = "3";
                    break;

                case "rbL7MMT":
                    rbL7MMT.Foreground = Brushes.Red;

                    ObjectData.LEVEL_0[0] = "L7MMT";
                    ObjectData.LEVEL_1[1] = "10";
                    break;

                case "rbiX7NH":
                    rbiX7NH.Foreground = Brushes.Red;

                    ObjectData.LEVEL_0[0] = "iX7NH";
                    ObjectData.LEVEL_1[1] = "11";
                    break;

                case "rbPHOX":
                    rbPHOX.Foreground = System.Windows.Media.Brushes.Red;

                    ObjectData.LEVEL_0[0] = "PHOX";
                    ObjectData.LEVEL_1[1] = "4";
                    break;
            }
                        
            // The chosen model is passed on to the collapse view and used to show or hide the
            // model-dependent panels.
            collapse.DriveModel = ObjectData.LEVEL_0[0];

            // Switch Indivisual Script disable = hide
            SetDrivePanelvisible(ObjectData.LEVEL_0[0]);

            // Only in offline mode, and only when no parameter file is being loaded, are all
            // section marks cleared and the model defaults reloaded. This keeps values loaded from
            // a file from being overwritten by the defaults.
            if (ObjectData.LEVEL_1[0] == "1" && !LoadParam_flag)
            {
                for (int i = 0; i < Write_Mark_Section.Length; i++)
                {
                    Write_Mark_Section[i] = false;
                }

                UpdateDefaultData(ObjectData.LEVEL_0[0]);

                UpdateExpaderColor();
            }

            HideCollapsePanel();
        }

        /// <summary>
        /// Loads the UI from values already in ObjectData, for example after a file is read. The
        /// model name is normalised: "Pegasus" becomes "PEGA" and any unknown name falls back to
        /// L7P. LEVEL_1[0] selects online ("0") or offline (anything else). LEVEL_1[2] to
        /// LEVEL_1[8] fill the information boxes, so LEVEL_1 needs at least nine entries.
        /// </summary>
        private void UpdataDrivePanel()
        {
            switch (ObjectData.LEVEL_0[0])
            {
                case "Pegasus":
                case "PEGA":
                    rbPEGA.IsChecked = true;
                    ObjectData.LEVEL_0[0] = "PEGA";
                    break;
                case "L7NH":
                    rbL7NH.IsChecked = true;
                    ObjectData.LEVEL_0[0] = "L7NH";
                    break;
                case "L7P":
                    rbL7P.IsChecked = true;
                    ObjectData.LEVEL_0[0] = "L7P";
                    break;
                case "L7C":
                    rbL7C.IsChecked = true;
                    ObjectData.LEVEL_0[0] = "L7C";
                    break;
                case "L7MMT":
                    rbL7MMT.IsChecked = true;
                    ObjectData.LEVEL_0[0] = "L7MMT";
                    break;
                case "iX7NH":
                    rbiX7NH.IsChecked = true;
                    ObjectData.LEVEL_0[0] = "iX7NH";
                    break;
                case "PHOX":
                    rbPHOX.IsChecked = true;
                    ObjectData.LEVEL_0[0] = "PHOX";
                    break;
                default:
                    rbL7P.IsChecked = true;
                    ObjectData.LEVEL_0[0] = "L7P";
                    break;
            }

            if (ObjectData.LEVEL_1[0] == "0")
            {
                rbOnLine.IsChecked = true;
            }
            else
            {
                rbOffLine.IsChecked = true;
            }

            txtDrvFamilly.Text = ObjectData.LEVEL_1[2];
            txtSwVersion.Text = ObjectData.LEVEL_1[3];
            txtBTVersion.Text = ObjectData.LEVEL_1[4];
            txtFPGAVersion.Text = ObjectData.LEVEL_1[5];
            txtDriveCurrent.Text = ObjectData.LEVEL_1[6];
            txtNode.Text = ObjectData.LEVEL_1[7];
            txtUserName.tb.Text = ObjectData.LEVEL_1[8];

        }

        /// <summary>
        /// Copies the user name into LEVEL_1[8] only when the custom text box reports a change, so
        /// an unchanged box leaves the stored name alone.
        /// </summary>
        private void txtUserName_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtUserName.IsChanged())
            {
                ObjectData.LEVEL_1[8] = txtUserName.tb.Text;
            }
        }
       

        /// <summary>
        /// Reacts to a change in the connection while the wizard is active, and does nothing when
        /// it is not. The prompt language follows ParserFile.Culture, and any culture other than
        /// ko-KR or zh-CN gets English. Yes clears isActive and re-enters the panel. No keeps the
        /// current settings and only shows or hides the drive-write button to match the new status.
        /// </summary>
        public void SetOnlineStatus(bool status)
        {
            if (!isActive) return;

            MessageBoxResult result;

            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    result = MessageBox.Show("통신 연결 상태가 변경되었습니다. \n셋업 위자드 설정을 다시 시작하시겠습니까?", "확인", MessageBoxButton.YesNo);
                    break;
                case "zh-CN":
                    result = MessageBox.Show("通讯状态发生变化。 \n您想重新启动安装向导设置吗.", "警告", MessageBoxButton.YesNo);
                    break;
                case "en-US":
                default:
                    result = MessageBox.Show("The communication status has changed. \nWould you like to restart the Setup Wizard settings?", "Warning", MessageBoxButton.YesNo);
                    break;
            }


            if (result == MessageBoxResult.Yes)
            {
                isActive = false;    
                EnterPanel();
            }
            else
            {
                if(status)
                    btnSaveDrive.Visibility = Visibility.Visible;
                else
                    btnSaveDrive.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Switches to online mode after the user confirms. It does nothing when LEVEL_1[0] is
        /// already "0", so setting IsChecked again in code does not prompt a second time.
        /// </summary>
        private void rbOnLine_Checked(object sender, RoutedEventArgs e)
        {
            if (ObjectData.LEVEL_1[0] == "0") return;

            rbOffLine.IsChecked = false;

            MessageBoxResult result = MessageBox.Show("Do you want to read parameters from Drive?", "", MessageBoxButton.YesNo);


            if (result == MessageBoxResult.Yes)
            {
                InitWriteMarkSection();
                // Online is recorded before selectDriveModel runs. Because rbOnLine is checked,
                // SetDriveParameter then reads from the drive instead of loading defaults, and
                // rbSelDrive_Checked skips its offline reset.
                ObjectData.LEVEL_1[0] = "0";
                selectDriveModel(nDrvFamily);
                
                // The model selection is locked while online, because the model comes from
                // nDrvFamily.
                stpSelDrive.IsEnabled = false;
            }
            else
            {
                // Declining the prompt goes back to the offline button.
                rbOffLine.IsChecked = true;
            }
            
        }

        /// <summary>
        /// Switches to offline mode unless LEVEL_1[0] is already "1". It clears the drive
        /// information, unlocks the model selection and selects L7P as the starting model.
        /// </summary>
        private void rbOffLine_Checked(object sender, RoutedEventArgs e)
        {
            if (ObjectData.LEVEL_1[0] == "1") return;

            ObjectData.LEVEL_1[0] = "1";
            ResetDriveInformation();

            stpSelDrive.IsEnabled = true;

            rbL7P.IsChecked = true;

        }

        #endregion

        /// <summary>
        /// Maps a numeric drive family to a model: 0 PEGA, 1 L7NH, 2 L7P, 3 PHOX, 10 L7C, 11 L7MMT
        /// and 12 iX7NH. Any other code leaves the radio buttons and LEVEL_0[0] unchanged, but
        /// SetDriveParameter still runs for the model already chosen.
        /// </summary>
        private void selectDriveModel(ushort nDrvFamily)
        {
            switch (nDrvFamily)
            {
                case 0:
                    rbPEGA.IsChecked = true;
                    ObjectData.LEVEL_0[0] = "PEGA";
                    break;
                case 1:
                    rbL7NH.IsChecked = true;
                    ObjectData.LEVEL_0[0] = "L7NH";
                    break;
                case 2:
                    rbL7P.IsChecked = true;
                    ObjectData.LEVEL_0[0] = "L7P";
                    break;
                case 10:
                    rbL7C.IsChecked = true;
                    ObjectData.LEVEL_0[0] = "L7C";
                    break;
                case 11:
                    rbL7MMT.IsChecked = true;
                    ObjectData.LEVEL_0[0] = "L7MMT";
                    break;
                case 12:
                    rbiX7NH.IsChecked = true;
                    ObjectData.LEVEL_0[0] = "iX7NH";
                    break;
                case 3:
                    rbPHOX.IsChecked = true;
                    ObjectData.LEVEL_0[0] = "PHOX";
                    break;
            }

            SetDriveParameter();
        }

        /// <summary>
        /// Online mode reads the parameters from the drive, and offline mode loads the defaults for
        /// the current model. IsChecked is a nullable bool, so the "== true" tests treat an unset
        /// state as false, and if neither button is checked nothing happens.
        /// </summary>
        private void SetDriveParameter()
        {
            if (rbOnLine.IsChecked == true)
            {
                ReadParameters();
            }
            else if (rbOffLine.IsChecked == true)
            {
             
                UpdateDefaultData(ObjectData.LEVEL_0[0]);                
            }
            
        }
        #region  Motor&Encoder Event Handler

        #region MotorTypeSelect
        #endregion

        #region MotorEncoderResolution

        #endregion

        #region MotorRatedSpeed
        #endregion

        #endregion

        #region Event Handler_Trans Btn

        /// <summary>
        /// Marks the section that owns the current page as done. For example, page 7 sets
        /// Write_Mark_Section[3] and page 19 sets index 5. Pages 2, 10 to 14 and 17 set no flag.
        /// After the headers are repainted, the wizard jumps straight to page 21, the save and
        /// write page.
        /// </summary>
        private void btnDone_Click(object sender, RoutedEventArgs e)
        {
            switch (CurrentPageIndex)
            {
                case 0:
                    Write_Mark_Section[0] = true;
                    break;
                case 1:
                case 3:
                    Write_Mark_Section[1] = true;
                    break;
                case 4:
                    Write_Mark_Section[2] = true;
                    break;
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                    Write_Mark_Section[3] = true;
                    break;
                case 15:
                case 16:
                    Write_Mark_Section[4] = true;
                    break;
                case 18:
                case 19:
                    Write_Mark_Section[5] = true;
                    break;
                case 20:
                    Write_Mark_Section[6] = true;
                    break;
            }

            UpdateExpaderColor();
            SwitchPanel(21);
        }

        /// <summary>
        /// After confirmation, resets to offline mode, reloads the defaults for the current model,
        /// clears all section marks, hides the collapse panel and empties the collapse view's Save
        /// text.
        /// </summary>
        private void btnInitial_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Do you want to initialize setting value?", "", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {

                rbOffLine.IsChecked = true;
                UpdateDefaultData(ObjectData.LEVEL_0[0]);
                InitWriteMarkSection();
                HideCollapsePanel();
                collapse.Save = "";
            }
            
        }

        /// <summary>
        /// Steps back one page at a time until it reaches a page whose Panel_Visible entry is true.
        /// For example, from page 5 with page 4 hidden and page 3 visible, it lands on page 3.
        /// </summary>
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            do
            {
                CurrentPageIndex--;
            } while (!Panel_Visible[CurrentPageIndex]);


            SwitchPanel(CurrentPageIndex);
        }

        /// <summary>
        /// Marks the current page's section, repaints the headers and then moves forward past any
        /// hidden pages before showing the first visible one. For example, from page 0 with page 1
        /// hidden, the loop passes page 1 and stops at the next page that is visible.
        /// </summary>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            

            LoadParam_flag = false; // control array init even though file to load
            // The mark is recorded for the page being left, before the index moves.
            SetWriteMarkSection(CurrentPageIndex);

            UpdateExpaderColor();
            do
            {
 
                CurrentPageIndex++;

                //- I/O Monitor Page Not Support ? Reason(Lsm Function)
                //처리시간 및 HMI 특성상 구현 불가
                // 차상위 HMI에서 제어가 권장됨
                if (CurrentPageIndex == 1)
                {
                    // A hidden page 1 is not skipped without a sign: the not-supported badge for
                    // it becomes visible in the summary.
                    if(!Panel_Visible[1])
                        bdNotSupport0.Visibility = Visibility.Visible;
                }

                if (CurrentPageIndex == 4)
                {
                    if (!Panel_Visible[4])
                    {
                        // A hidden page 4 shows the two not-supported badges that belong to it.
                        bdNotSupport1.Visibility = bdNotSupport2.Visibility = Visibility.Visible;
                    }
                }


            }while (!Panel_Visible[CurrentPageIndex]);


            SwitchPanel(CurrentPageIndex);
        }

        /// <summary>
        /// Sets the help text for a page. Only page 0, the drive-selection page, and page 21, the
        /// save and write page, have text. Any other panel number leaves tbDecript unchanged. The
        /// Korean text is used only for the ko-KR culture, and every other culture, zh-CN included,
        /// gets English.
        /// </summary>
        private void ShowPanelScript(ushort panelNum)
        {
            switch (panelNum)
            {
                case 0:
                    if (sCulture == "ko-KR")
                    {
                        tbDecript.Content =
                       " 통신 연결, 드라이브 선택, 드라이브 정보의 표시" +
                       "\n\n1. 드라이브와 USB 통신 가능 상태일 때, 'USB Connection'이 활성화 됩니다." +
                       "\n  - On-Line 선택 시 드라이브와의 통신을 시작합니다." +
                       "\n\n2. 사용할 드라이브를 선택해 주십시오." +
                       "\n   (드라이브가 정상 연결되어 통신이 가능한 경우 드라이브 선택 및 정보가 자동 표시됩니다.)" +
                       "\n\n3. 드라이브 확인 후 '다음' 버튼을 클릭해 주십시오." +
                       "\n  주) '설정' --> '파일 열기' 에서 저장된 설정 파일(.cfg)을 불러 올 수 있습니다." +
                       "\n      '초기화'버튼으로 로드 된 설정값 또는 설정 중인 값을 초기화 할 수 있습니다.";

                    }
                    else
                    {
                        tbDecript.Content =
                            "Communication Connection, Drive Selection and Drive Information Display" +
                            "\n\n1.“USB Connection” will be activated when it is possible to communicate with the USB port of Drive." +
                            "\n  - Start communication with Drive when you select On-Line." +
                            "\n\n2. Select Drive you want to use." +
                            "\n  (The information and Selection of Drive will be displayed when Drive is connected normally and communication is possible.)" +
                            "\n\n3. Click “Next” Button after checking Drive." +
                            "\n  Note) You can recall the stored setting file(.cfg) in 'Configuration' --> 'Load'" +
                            "\n        'Initialize' can initialize the stored or storing value that is already loaded.";
                    }

                    break;

                case 21:
                    if (sCulture == "ko-KR")
                    {
                        tbDecript.Content =
                            "파일 저장 및 드라이브 쓰기" +
                            "\n1. 'Save to File' 버튼은 지금까지 설정한 값들을 파일(.cfg)로 저장합니다." +
                            "\n\n2. 'Write to Drive' 버튼은 지금까지 설정한 값들을 연결된 드라이브로 전송하고 메모리에 저장합니다." +
                            "\n    단, 드라이브가 정상 통신 연결되었을 경우만 활성화 되며" +
                            "\n        완료 후 드라이브의 전원을 재 투입하거나 소프트웨어 리셋을 하여 주십시오.)";
                    }
                    else
                    {
                        tbDecript.Content =
                            "File Save & Write into the drive" +
                            "\n1. 'Save to File' Button stores current setting values to file(.cfg)." +
                            "\n2. 'Write to Drive' Button  transfer current setting values to drive and store to memory." +
                            "\n   (This is activated when drive is connected with communication normally." +
                            "\n   Also please reset SW or switch on/off Power.)";
                    }
                    break;
            }
        }

        /// <summary>
        /// Waits for about MS milliseconds without blocking the message loop, by calling WinForms
        /// DoEvents repeatedly until the clock passes the start time plus MS. It returns the time
        /// at which the wait ended. With MS = 0 the loop runs once, and with a negative MS it does
        /// not run at all. While it waits, other UI events can run and re-enter this control.
        /// </summary>
        private static DateTime Delay(int MS)
        {
            DateTime ThisMoment = DateTime.Now;

            TimeSpan duration = new TimeSpan(0, 0, 0, 0, MS);

            DateTime AfterWards = ThisMoment.Add(duration);

            while (AfterWards >= ThisMoment)
            {
                System.Windows.Forms.Application.DoEvents();
                ThisMoment = DateTime.Now;
            }

            return DateTime.Now;
        }
        #endregion
    }
}
