/*
 * Shows identity data for the connected drive (name, versions, rated current, node address,
 * product code, revision, serial and its date, clock) and lets the user write the drive's user
 * name and clock. Reads go out through the BaseProtocol instance msg as SDO requests for the
 * objects listed in vectData. Replies come back through AddtoQueue, are drained under msg.lockObj
 * by UpdateChartData, and are decoded by object index in CheckFrameUsb. That decoding fills the
 * text boxes, sets the trace window's sampling cycle and checks the reported model against
 * nDrvFamily. EnterPanel resets the fields, shows the rows that suit the family, queues the reads
 * and starts a 10 s clock re-read; ExitPanel clears the fields and stops it. SetPanel must run
 * before a name reply arrives, because decoding that reply uses traceWnd.
 */
using System;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Drawing;
using System.Timers;
using System.Windows.Threading;
using System.Threading;
using System.Text.RegularExpressions;
using DriveCM;
using System.Collections.Generic;
using static SelsaVan.BaseProtocol;
using ZonaTools;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelDriveInfo.xaml
    /// </summary>
    public partial class PanelDriveInfo : UserControl, IPanel
    {
        private bool isActive = false;
        /// <summary>
        /// Comes from slot 0 of the panels given to SetPanel; the decoded model name sets its
        /// nCycle and then calls InitSamplingTime.
        /// </summary>
        PanelTraceSciChart traceWnd;

        /// <summary>
        /// Raised with the name, product code and revision collected so far, only while
        /// ParserFile.CheckSerachModel and _bCheckModel are both true; the raise clears
        /// _bCheckModel, so one GetDriveFamilly request yields at most one event.
        /// </summary>
        public event DriveInformationHandler evtGetDriveCMInfomation;
        string _driveName;
        uint _productCode;
        uint _revision;
        /// <summary>
        /// Set by GetDriveFamilly and cleared by the first L7C name reply or the first 0x1018 sub 3
        /// (revision) reply, whichever handler reaches its clearing line.
        /// </summary>
        public bool _bCheckModel;
        /// <summary>
        /// Maps the letter at position 1 of a serial to the first three digits of a year;
        /// ConvertSerialtoDate appends the serial's next character as the last year digit.
        /// </summary>
        Dictionary<string, string> serial_year = new Dictionary<string, string>()
        {
            {"A","200"},
            {"B","201"},
            {"C","202"},
            {"D","203"},
            {"E","204"},
            {"F","205"},
            {"G","206"},
            {"H","207"},
            {"I","208"},
            {"J","209"},
            {"K","210"},
            {"L","211"},
        };

        /// <summary>
        /// Maps the letter at position 3 of a serial to a two-digit month, A through L giving "01"
        /// through "12".
        /// </summary>
        Dictionary<string, string> serial_month = new Dictionary<string, string>()
        {
            {"A","01" },
            {"B","02" },
            {"C","03" },
            {"D","04" },
            {"E","05" },
            {"F","06" },
            {"G","07" },
            {"H","08" },
            {"I","09" },
            {"J","10" },
            {"K","11" },
            {"L","12" },

        };

        /// <summary>
        /// Copies the given panels into pPanel, which has 42 slots, so a longer array throws; slot
        /// 0 must be a PanelTraceSciChart or the cast throws.
        /// </summary>
        public void SetPanel(IPanel[] PanelAutomation)
        {
            for (int i = 0; i < PanelAutomation.Length; i++)
            {
                pPanel[i] = PanelAutomation[i];
            }
            this.traceWnd = (PanelTraceSciChart)pPanel[0];
        }

        /// <summary>
        /// One readable object: index, subindex (left at its default of 0 where not set) and an
        /// expected byte length.
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Lenght;
        };
        /// <summary>
        /// Read table shared by ReadParameters, OnTimedEvent, GetDriveFamilly and isObjectListed;
        /// positions matter, since code reaches entries by number (8 and 9 for the clock, 14 to 16
        /// for 0x1018, 17 for 0x2424).
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[18];
        private BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// Elapses on a thread-pool thread, not the UI thread, so OnTimedEvent only queues requests
        /// and touches no controls.
        /// </summary>
        System.Timers.Timer timerReadParam = new System.Timers.Timer(10000);
        /// <summary>
        /// Drive family chosen from outside through SetDriveFamily; 19 selects the alternate set of
        /// objects throughout this class.
        /// </summary>
        UInt16 nDrvFamily = 0;
        /// <summary>
        /// Mask cleared from incoming and queried indices; SetDriveAxis keeps it at 0, so the mask
        /// currently leaves indices unchanged.
        /// </summary>
        UInt16 IdxOffset = 0;

        /// <summary>
        /// Model tags searched in order with Contains, and the first hit wins; "L7NHF" sits before
        /// "L7NH", so a name holding "L7NHF" is matched to the longer tag.
        /// </summary>
        string[] DRIVE_NAME = { "SMT_DA", "SMT_DB", "SMT_DD", "L7MMT", "L7NHF", "iX7NH", "PHOX", "L7NH", "L7P", "L7C", "iX7M", "PEG", "Gem"};
        IPanel[] pPanel = new IPanel[42];

        public PanelDriveInfo()
        {
            InitializeComponent();
            SetLanguageDictionary();

            // Replaces the field's timer with a fresh one set to the same 10 s interval; it stays
            // stopped until EnterPanel calls EnableTimer.
            timerReadParam = new System.Timers.Timer();
            timerReadParam.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            timerReadParam.Interval = 10000;
            timerReadParam.Enabled = false;         //자동 활성화: false(비활성), true(활성화) 

            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 0x1008;
            vectData[0].SubIdx = 0x00;
            vectData[0].Lenght = 11;

            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x1009;
            vectData[1].SubIdx = 0x00;
            vectData[1].Lenght = 6;

            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x100a;
            vectData[2].SubIdx = 0x00;
            vectData[2].Lenght = 6;

            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x2613;
            vectData[3].SubIdx = 0x00;
            vectData[3].Lenght = 6;

            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x2611;
            vectData[4].SubIdx = 0x00;
            vectData[4].Lenght = 6;

            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x2003;
            vectData[5].SubIdx = 0;
            vectData[5].Lenght = 2;

            //Rated current
            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 0x2610;
            vectData[6].Lenght = 2;

            vectData[7] = new _OBJECT_TUNINNG_();
            vectData[7].Index = 0x240D;
            vectData[7].Lenght = 2;

            vectData[8] = new _OBJECT_TUNINNG_();
            vectData[8].Index = 0x2622;
            vectData[8].SubIdx = 0;
            vectData[8].Lenght = 4;

            vectData[9] = new _OBJECT_TUNINNG_();
            vectData[9].Index = 0x2623;
            vectData[9].SubIdx = 0;
            vectData[9].Lenght = 4;

            vectData[10] = new _OBJECT_TUNINNG_();
            vectData[10].Index = 0x2021;
            vectData[10].Lenght = 13;

            vectData[11] = new _OBJECT_TUNINNG_();
            vectData[11].Index = 0x2020;
            vectData[11].Lenght = 6;

            vectData[12] = new _OBJECT_TUNINNG_();
            vectData[12].Index = 0x2025;
            vectData[12].Lenght = 6;

            vectData[13] = new _OBJECT_TUNINNG_();
            vectData[13].Index = 0x2011;
            vectData[13].Lenght = 2;

            vectData[14] = new _OBJECT_TUNINNG_();
            vectData[14].Index = 0x1018;
            vectData[14].SubIdx = 2;
            vectData[14].Lenght = 4;

            vectData[15] = new _OBJECT_TUNINNG_();
            vectData[15].Index = 0x1018;
            vectData[15].SubIdx = 3;
            vectData[15].Lenght = 4;

            vectData[16] = new _OBJECT_TUNINNG_();
            vectData[16].Index = 0x1018;
            vectData[16].SubIdx = 4;
            vectData[16].Lenght = 4;

            vectData[17] = new _OBJECT_TUNINNG_();
            vectData[17].Index = 0x2424;
            vectData[17].SubIdx = 0;
            vectData[17].Lenght = 4;

            // Presumably the four zeros set no range limit on the name box; the next lines only
            // center its text and hide the clock row until SetVisiableForDrive decides.
            txtUserDrvName.SetRangeString(0, 0, 0, 0);
            stpDriveTime.Visibility = Visibility.Collapsed;
            txtUserDrvName.tb.HorizontalContentAlignment = HorizontalAlignment.Center;
            txtUserDrvName.tb.VerticalContentAlignment = VerticalAlignment.Center;
        }

        /// <summary>
        /// Every 10 s, queues reads of the two clock objects (entries 8 and 9) unless the family is
        /// 19, and only while fewer than 5 frames wait to be sent, so polling cannot pile up behind
        /// a stalled link.
        /// </summary>
        void OnTimedEvent(object sender, ElapsedEventArgs e)
        {
            if (nDrvFamily != 19)
            {
                if (msg.queueSendReq.nCount() < 5)
                {
                    msg.ReadSdoDWord(vectData[8].Index, vectData[8].SubIdx);
                    msg.ReadSdoDWord(vectData[9].Index, vectData[9].SubIdx);
                }
            }
        }

        void EnableTimer()
        {
            timerReadParam.Enabled = true;
            timerReadParam.Start();
        }

        void DisableTimer()
        {
            timerReadParam.Enabled = false;
            timerReadParam.Stop();
        }

        /// <summary>
        /// Picks the string resource file from ParserFile.Culture; any culture other than ko-KR and
        /// zh-CN falls back to the English file.
        /// </summary>
        private void SetLanguageDictionary()
        {
            ResourceDictionary dict = new ResourceDictionary();
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    dict.Source = new Uri("..\\Resources\\StringResource.ko-KR.xaml", UriKind.Relative);
                    break;
                case "zh-CN":
                    dict.Source = new Uri("..\\Resources\\StringResource.zh-CN.xaml", UriKind.Relative);
                    break;
                case "en-US":
                default:
                    dict.Source = new Uri("..\\Resources\\StringResources.xaml", UriKind.Relative);
                    break;
            }
            this.Resources.MergedDictionaries.Add(dict);
        }

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Queues the incoming frame and then drains and decodes the whole receive queue at once,
        /// so every reply is handled by the time this call returns.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        public void UpdateChartData()
        {
            // The lock keeps frames from being added to or taken from the receive queue by other
            // users of msg.lockObj while it is drained.
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        public void StopCommandAndHidePanel()
        {

        }

        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        /// <summary>
        /// Order matters: ClearParameters empties txtCurrentTime, and SetVisiableForDrive then
        /// writes the 19-character placeholder that the clock decoders edit in place, before
        /// ReadParameters asks for the clock.
        /// </summary>
        public void EnterPanel()
        {
            isActive = true;
            CommManager.DrvMatch = true;
            ClearParameters();
            SetVisiableForDrive();
            ReadParameters();
            EnableTimer();
        }

        public void ExitPanel()
        {
            isActive = false;
            ClearParameters();
            DisableTimer();
        }

        /// <summary>
        /// Decodes one reply: the index and byte count are byte-swapped with SWAP16, the axis mask
        /// is removed, and only frames whose ProtocolCtrl is 0 are dispatched by index; all other
        /// frames are ignored.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            UInt16 idx = msg.SWAP16(frame.sd.Index);
            byte subidx = frame.sd.SubIndex;
            UInt16 datasize = msg.SWAP16(frame.sd.NumberofBytes);
            idx = (UInt16)(idx & ~IdxOffset);  //subtract drive axis offset(downscale).

            if (frame.sd.ProtocolCtrl == 0)
            {
                switch (idx)
                {
                    case 0x1008:
                        // The name is stored in three places at once (field, text box,
                        // ParserFile.DriveName) before the model search, so later handlers and the
                        // event see it.
                        var driveName = _driveName = txtDrvInfo.Text = GetNameFromSdo(frame, datasize);
                        ParserFile.DriveName = driveName;
                        for (int i = 0; i < DRIVE_NAME.Length; i++)
                        {
                            if (driveName.Contains(DRIVE_NAME[i]))
                            {
                                // for time stamp
                                SetTimeScaleForDrive(driveName, DRIVE_NAME[i]);
                                // end for time stamp
                                if(ParserFile.CheckSerachModel==false) CheckConnectedDrives(DRIVE_NAME[i]);
                                // L7C names raise the event here, while other models wait for the
                                // revision reply below, which raises it with the product code too.
                                if (driveName.StartsWith("L7C"))
                                {
                                    if (ParserFile.CheckSerachModel && _bCheckModel)
                                    {
                                        if (evtGetDriveCMInfomation != null)
                                        {
                                            evtGetDriveCMInfomation(new DriveInfoEventArgs() { DriveName = _driveName, ProductCode = _productCode, Revision = _revision });
                                        }
                                    }
                                    _bCheckModel = false;
                                }
                                break;
                            }
                        }
                        break;

                    case 0x1018:
                        switch (subidx)
                        {
                            case 0x02:
                                // Shown as eight lowercase hex digits, for example 0x1A becomes
                                // "0x0000001a".
                                _productCode = msg.SWAP32(frame.sd.DataDWord);
                                txtPdCode.Text = "0x" + _productCode.ToString("x8");
                                break;
                            case 0x03:
                                _revision = msg.SWAP32(frame.sd.DataDWord);
                                txtRevision.Text = _revision.ToString();
                                if (ParserFile.CheckSerachModel && _bCheckModel)
                                {
                                    if (evtGetDriveCMInfomation != null)
                                    {
                                        evtGetDriveCMInfomation(new DriveInfoEventArgs() { DriveName = _driveName, ProductCode = _productCode, Revision = _revision });
                                    }
                                }
                                _bCheckModel = false;
                                break;
                            case 0x04:
                                // A 4-byte serial reply is not shown; instead object 0x2424 (entry
                                // 17) is read, and its reply is handled as a text serial by the
                                // 0x2424 case.
                                if (datasize == 4)
                                {
                                    //ASCII => UINT
                                    msg.FixedReadSdoWord(vectData[17].Index, vectData[17].SubIdx);
                                }
                                else  //DataSize == 6 : ASCII
                                {
                                    var serial_str =  txtSerial.Text = GetNameFromSdo(frame, datasize);
                                    txtSerialDate.Text = ConvertSerialtoDate(serial_str);
                                }
                                break;
                        }
                        break;
                    case 0x2424:
                        var serial_str1 = GetNameFromSdo(frame, datasize);
                        txtSerial.Text = serial_str1;
                        txtSerialDate.Text = ConvertSerialtoDate(serial_str1);
                        break;
                    case 0x100a:
                        txtSwVersion.Text = GetNameFromSdo(frame, datasize);
                        break;
                    case 0x2613:
                        txtBootVersion.Text = GetNameFromSdo(frame, datasize);
                        break;
                    case 0x2611:
                        txtFpgaVersion.Text = GetNameFromSdo(frame, datasize);
                        break;
                    case 0x2610:
                        // Raw word is in tenths, so a swapped value of 35 shows as "3.5".
                        txtDriveRatedCurrent.Text = Convert.ToString((double)Convert.ToDouble(msg.SWAP16(frame.sd.DataWord)) * 0.1);
                        break;
                    case 0x2011:
                        // For family 19 this object carries the rated current in the same tenths
                        // scale; other families ignore it.
                        if(nDrvFamily == 19)  //LS7C PCI : Double Conversion
                        {
                            txtDriveRatedCurrent.Text = Convert.ToString((double)Convert.ToDouble(msg.SWAP16(frame.sd.DataWord)) * 0.1);
                        }
                        break;
                    case 0x2003:
                        txtNodeAddress.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x240D:
                        txtUserDrvName.tb.Text = GetNameFromSdo(frame, datasize);
                        break;
                    case 0x2622:		//TIME_RD_HI
                        // The clock word holds two decimal digits per byte, so formatting it as
                        // hex gives the digits back: 0x143045 becomes "143045" and then
                        // "14:30:45"; PadLeft restores the leading zero of hours below 10.
                        var str_time = String.Format("{0:X}", msg.SWAP32(frame.sd.DataDWord)).PadLeft(6, '0');
                        str_time = str_time.Substring(0, 2) + ":" + str_time.Substring(2, 2) + ":" + str_time.Substring(4, 2);
                        // Replaces characters 11 to 18 of the placeholder from
                        // SetVisiableForDrive; the text must already be at least 19 characters
                        // long for Remove to succeed.
                        txtCurrentTime.Text = txtCurrentTime.Text.Remove(11, 8).Insert(11, str_time);
                        break;
                    case 0x2623:		//TIME_RD_LO
                        str_time = String.Format("{0:X}", msg.SWAP32(frame.sd.DataDWord)).PadLeft(6, '0');
                        // The low word holds year, month and day digit pairs as "yyMMdd"; they are
                        // reordered to "MM/dd/20yy " (11 characters) to replace the date part of
                        // the text.
                        str_time = str_time.Substring(2, 2) + "/" + str_time.Substring(4, 2) + "/" + "20" + str_time.Substring(0, 2) + " ";
                        txtCurrentTime.Text = txtCurrentTime.Text.Remove(0, 11).Insert(0, str_time);
                        break;
                    case 0x2021:  // LS7C PCI : name
                        // Family 19 reports its name here instead of 0x1008; the model is matched
                        // the same way but checked against the family without regard to search
                        // mode, and no event is raised.
                        if (nDrvFamily == 19)
                        {
                            var driveName1 = txtDrvInfo.Text = GetNameFromSdo(frame, datasize);
                            for (int i = 0; i < DRIVE_NAME.Length; i++)
                            {
                                if (driveName1.Contains(DRIVE_NAME[i]))
                                {
                                    // for time stamp
                                    SetTimeScaleForDrive(driveName1, DRIVE_NAME[i]);
                                    // end for time stamp
                                    CheckConnectedDrives(DRIVE_NAME[i]);
                                    break;
                                }
                            }
                        }
                        break;
                    case 0x2020:  //LS7PCI : SW Version
                        if (nDrvFamily == 19)
                        {
                            txtSwVersion.Text = GetNameFromSdo(frame, datasize);
                        }
                        break;
                    case 0x2025:  //LS7PCI : Boot
                        if (nDrvFamily == 19)
                        {
                            txtBootVersion.Text = GetNameFromSdo(frame, datasize);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Colors the name box red with white text on a mismatch and disables the clock row; a
        /// match restores the default colors.
        /// </summary>
        private void CheckMatchedDrive(bool matched)
        {
            if (matched == true)
            {
                txtDrvInfo.Background = System.Windows.Media.Brushes.WhiteSmoke;
                txtDrvInfo.Foreground = System.Windows.Media.Brushes.Black;
                stpDriveTime.IsEnabled = true;
            }
            else
            {
                txtDrvInfo.Background = System.Windows.Media.Brushes.Red;
                txtDrvInfo.Foreground = System.Windows.Media.Brushes.White;
                stpDriveTime.IsEnabled = false;
            }
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Answers whether a frame index belongs to this panel; because only the index is compared,
        /// any subindex of 0x1018 counts as listed.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            index = (UInt16)(index & ~IdxOffset);  //subtract drive axis offset(downscale).

            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Family changes take effect on row visibility at once; the reads already queued are not
        /// changed.
        /// </summary>
        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
            SetVisiableForDrive();
        }

        public void SetDriveAxis(UInt16 numAxis, string Axis)
        {
            IdxOffset = 0;           //no axis offset for drive info
        }

        /// <summary>
        /// Starts from all rows visible with default labels and the placeholder clock text, then
        /// applies the per-family changes; families not listed keep the defaults with the clock row
        /// hidden.
        /// </summary>
        public void SetVisiableForDrive()
        {
            //Default
            AllVisiblePanel();
            lbFPGAVersion.Content = "FPGA Ver.";
            txtCurrentTime.Text = "01/01/2021 00:00:00";
            stpDriveTime.Visibility = Visibility.Collapsed;

            switch (nDrvFamily)
            {
                case 10:    //L7C
                    lbFPGAVersion.Content = "H/W Ver.";
                    break;
                case 12:    //iX7
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                    stpDriveTime.Visibility = Visibility.Visible;
                    break;
                case 19:    //LS7C PCI
                    stpFPGA.Visibility = stpNode.Visibility = stpUserName.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        private void AllVisiblePanel()
        {
            stpDrvInfo.Visibility = stpSW.Visibility = stpBoot.Visibility = stpFPGA.Visibility = stpDrvCurr.Visibility = stpNode.Visibility = stpUserName.Visibility = stpDriveTime.Visibility = Visibility.Visible;
        }

        private void ReadParameters()
        {
            // Family 19 reads entries 10 through 16: the loop stops before 17 (Length 18 minus 1),
            // and 0x2424 is read only on request from a 4-byte serial reply.
            if (nDrvFamily == 19)  //LS7C PCI
            {
                for (int i= 10; i<vectData.Length-1;i++)
                    msg.FixedReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
            }
            else
            {
                // Other families read entries 0 through 9 (18 minus 8 gives 10), then the three
                // 0x1018 entries, skipping the family-19 objects at 10 to 13.
                for (int i = 0; i < vectData.Length - 8; i++)
                    msg.FixedReadSdoWord(vectData[i].Index, vectData[i].SubIdx);

                msg.FixedReadSdoWord(vectData[14].Index, vectData[14].SubIdx);
                msg.FixedReadSdoWord(vectData[15].Index, vectData[15].SubIdx);
                msg.FixedReadSdoWord(vectData[16].Index, vectData[16].SubIdx);
            }
        }

        private void ClearParameters()
        {
            txtDrvInfo.Text = txtSwVersion.Text = txtBootVersion.Text = txtFpgaVersion.Text = txtDriveRatedCurrent.Text = txtCurrentTime.Text = txtUserDrvName.tb.Text = txtPdCode.Text = txtRevision.Text = txtSerial.Text = txtSerialDate.Text = txtNodeAddress.Text = "";
            txtDrvInfo.Background = System.Windows.Media.Brushes.WhiteSmoke;
            txtDrvInfo.Foreground = System.Windows.Media.Brushes.Black;
        }

        /// <summary>
        /// Pressing Return writes the name to 0x240D as a char array only if it has at most 16
        /// characters; longer names are silently not sent, unlike in SaveEEPROM_Click.
        /// </summary>
        private void txtUserDrvName_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                char[] array_temp = txtUserDrvName.tb.Text.ToCharArray();
                if (array_temp.Length <= 16)
                    msg.WriteSdoArrByte(0x240D, 0, array_temp);
            }
        }

        private void SaveEEPROM_Click(object sender, RoutedEventArgs e)
        {
            // Writes 1 to 0x240E, waits 500 ms on the UI thread, writes the name, then writes 0 to
            // 0x240E; a name over 16 characters sends nothing and shows a localized message.
            char[] array_temp = txtUserDrvName.tb.Text.ToCharArray();
            if(array_temp.Length <= 16)
            {
                msg.WriteSdoWord(0x240E, 0, 1);
                Thread.Sleep(500);
                msg.WriteSdoArrByte(0x240D, 0, array_temp);
                msg.WriteSdoWord(0x240E, 0, 0);
            }
            else
            {
                switch (ParserFile.Culture)
                {
                    case "ko-KR":
                        System.Windows.MessageBox.Show("드라이브 명 길이 제한 : 16자 제한!");
                        break;
                    case "zh-CN":
                        System.Windows.MessageBox.Show("驱动器名称限制：16字!");
                        break;
                    case "en-US":
                    default:
                        System.Windows.MessageBox.Show("Name Too Long : limit 16 chars!");
                        break;
                }
            }
        }

        //Time Stamp
        private void btnSetNowTime_Click(object sender, RoutedEventArgs e)
        {
            // The format puts "00" before the date and the time, so characters 0 to 7 are
            // "00yyMMdd" and 8 to 15 are "00HHmmss"; parsing each half as hex makes every decimal
            // digit a hex nibble, for example "00143045" becomes 0x00143045.
            string this_year = DateTime.Now.ToString("00yyMMdd00HHmmss");
            UInt32 hi_time = Convert.ToUInt32(this_year.Substring(8, 8), 16);
            UInt32 lo_time = Convert.ToUInt32(this_year.Substring(0, 8), 16);
            msg.WriteSdoDWord(0x2410, 0, hi_time);
            msg.WriteSdoDWord(0x2411, 0, lo_time);
            // Waits 100 ms after the two clock writes before the save write, then queues reads of
            // both clock objects so the display shows the stored value.
            Thread.Sleep(100);
            msg.WriteSdoDWord(0x1010, 0x01, 0x65766173);  //save command
            //read again
            msg.FixedReadSdoWord(vectData[8].Index, vectData[8].SubIdx);
            msg.FixedReadSdoWord(vectData[9].Index, vectData[9].SubIdx);
        }

        /// <summary>
        /// Splits the full name on the matched tag, so strSplit[1] is the text after the tag; for
        /// example a name "L7NHA010U" splits into "" and "A010U".
        /// </summary>
        private void SetTimeScaleForDrive(string strDrvName, string model)
        {
            string[] strSplit = Regex.Split(strDrvName, model);
            switch (model)
            {
                case "L7NHF":
                case "L7NH":
                case "L7P":
                case "iX7NH":
                    SetTimeScaleForL7NH(strSplit[1]);
                    break;
                case "SMT_DA":
                case "SMT_DB":
                case "SMT_DD":
                    traceWnd.nCycle = 8;
                    break;
                case "PHOX":
                    // Looks at characters 1 and 2 after the tag; "16" there selects a cycle of 4,
                    // any other pair selects 8.
                    if (strSplit[1].Substring(1, 2) == "16")
                    {
                        traceWnd.nCycle = 4;
                    }
                    else
                    {
                        traceWnd.nCycle = 8;
                    }
                    break;
                case "PEG":
                case "Gem":
                    traceWnd.nCycle = 8;
                    break;
                case "L7MMT":
                case "L7M":
                    traceWnd.nCycle = 6;
                    break;
                case "L7C":
                    traceWnd.nCycle = 5;
                    break;
                default:
                    traceWnd.nCycle = 8;
                    break;
            }
            // Applied for every model, after nCycle is set, so the trace window recomputes its
            // sampling time from the new cycle.
            traceWnd.InitSamplingTime();

        }

        /// <summary>
        /// Takes the first four characters after the tag, so "A010U" selects "A010" and a cycle of
        /// 8; a suffix shorter than four characters makes Substring throw.
        /// </summary>
        private void SetTimeScaleForL7NH(string capa)
        {
            string model = capa.Substring(0, 4);
            switch (model)
            {
                case "A001":
                case "A002":
                case "A004":
                case "A008":
                case "A010":
                case "A020":
                case "A035":
                    traceWnd.nCycle = 8;
                    break;
                case "B010":
                case "B020":
                case "B035":
                    traceWnd.nCycle = 6;
                    break;
                case "A050":
                case "A075":
                case "A150":
                case "B050":
                case "B075":
                case "B150":
                case "B220":
                case "B370":
                    traceWnd.nCycle = 5;
                    break;
                default:
                    traceWnd.nCycle = 8;
                    break;
            }
        }

        /// <summary>
        /// Families with no case here (16 to 19 and any other value) accept every model; on a
        /// mismatch, the match flag, the colors and a localized warning are all updated.
        /// </summary>
        private void CheckConnectedDrives(string ModelName)
        {
            bool bResult = true;

            switch (nDrvFamily)
            {
                case 0: //PEG & XIP
                    if (ModelName != "PEG" && ModelName != "XIP") bResult = false;
                    break;
                case 1://L7NH
                    if (ModelName != "L7NH") bResult = false;
                    break;
                case 2://L7P 
                    if (ModelName != "L7P") bResult = false;
                    break;
                case 3://PHOX
                    if (ModelName != "PHOX") bResult = false;
                    break;
                case 4:
                case 5: //GEM
                    if (ModelName != "Gem") bResult = false;
                    break;
                case 6://SMT_DA
                    if (ModelName != "SMT_DA") bResult = false;
                    break;
                case 7://SMT_DB
                    if (ModelName != "SMT_DB") bResult = false;
                    break;
                case 8://SMT_DD
                    if (ModelName != "SMT_DD") bResult = false;
                    break;
                case 9://L7NHF
                    if (ModelName != "L7NHF") bResult = false;
                    break;
                case 10://L7C
                    if (ModelName != "L7C") bResult = false;
                    break;
                case 11://L7MMT
                    if (ModelName != "L7MMT") bResult = false;
                    break;
                case 12://iX7NH
                    if (ModelName != "iX7NH") bResult = false;
                    break;
                case 13:
                case 14:
                case 15://iX7M
                    if (ModelName != "iX7M") bResult = false;
                    break;
            }
            CommManager.DrvMatch = bResult;
            CheckMatchedDrive(bResult);

            if (bResult == false)
            {
                switch (ParserFile.Culture)
                {
                    case "ko-KR":
                        MessageBoxResult result1 = System.Windows.MessageBox.Show("드라이브 타입이 일치하지 않습니다.", "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        break;
                    case "zh-CN":
                        MessageBoxResult result2 = System.Windows.MessageBox.Show("驱动器类型不一致.", "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        break;
                    case "en-US":
                    default:
                        MessageBoxResult result3 = System.Windows.MessageBox.Show("Drive type does not matched.", "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        break;
                }
            }
        }

        /// <summary>
        /// Same handling as CheckConnectedDrives, except that the match test is string equality
        /// with ParserFile.ProductCode.
        /// </summary>
        private void ComparedProductCode(string pdCode)
        {
            bool bResult = true;
            if (ParserFile.ProductCode == pdCode)
                bResult = true;
            else
                bResult = false;

            CommManager.DrvMatch = bResult;
            CheckMatchedDrive(bResult);

            if (bResult == false)
            {
                switch (ParserFile.Culture)
                {
                    case "ko-KR":
                        MessageBoxResult result1 = System.Windows.MessageBox.Show("드라이브 타입이 일치하지 않습니다.", "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        break;
                    case "zh-CN":
                        MessageBoxResult result2 = System.Windows.MessageBox.Show("驱动器类型不一致.", "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        break;
                    case "en-US":
                    default:
                        MessageBoxResult result3 = System.Windows.MessageBox.Show("Drive type does not matched.", "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        break;
                }
            }
        }

        /// <summary>
        /// Serial positions 1 to 3 give year letter, last year digit and month letter; for example
        /// 'A', any character c and 'A' give "200" + c + " / 01". A short serial or a letter
        /// outside A to L throws inside try, and the result is then an empty string.
        /// </summary>
        private string ConvertSerialtoDate(string serial)
        {
            string date1 = "";
            try
            {
                date1 = serial_year[serial.Substring(1, 1)] + serial.Substring(2, 1) + " / " + serial_month[serial.Substring(3, 1)];
            }
            catch
            {
                date1 = "";
            }
            return date1;
        }

        /// <summary>
        /// Sets _bCheckModel, then queues the name and the 0x1018 subindexes 2, 3 and 4 in that
        /// order, so the revision reply that raises evtGetDriveCMInfomation follows the name and
        /// product code requests.
        /// </summary>
        public void GetDriveFamilly()
        {
            _bCheckModel = true;
            msg.ReadSdoWord(vectData[0].Index, vectData[0].SubIdx);
            msg.ReadSdoWord(vectData[14].Index, vectData[14].SubIdx);
            msg.ReadSdoWord(vectData[15].Index, vectData[15].SubIdx);
            msg.ReadSdoWord(vectData[16].Index, vectData[16].SubIdx);
        }

        // The status bar hands on the 0x2617 replies it polls.
        public void GetSEG7DataFromSdo(FRAMEUSB frame, ushort Len)
        {
            // Passes the frame and its length to MinSevenSegment, which writes the digits into the
            // five segment controls Seg0 to Seg4.
            MinSevenSegment.SetDigitsFromSdo(frame, Len, Seg0, Seg1, Seg2, Seg3, Seg4);
        }

        /// <summary>
        /// Shows or collapses the whole segment row; the digits themselves are not touched here.
        /// </summary>
        public void VisibleSegment(bool isVisible)
        {
            if (isVisible)
                stpSeg.Visibility = Visibility.Visible;
            else
                stpSeg.Visibility = Visibility.Collapsed;
        }

    }

}
