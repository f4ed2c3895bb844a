/*
 * Connects the application to a drive over USB, UDP Ethernet, Modbus (RS-422) or Ethernet TCP, and
 * moves frames between the UI panels and the open link. The constructor loads the device database
 * from XML, builds the four network entries and reads the local IPv4 addresses, and sets up a 20
 * ms dispatcher timer. SetPanel must run before any ONLINE_* call, because every later step casts
 * entries of pPanel. An ONLINE_* call picks one transport as hw, opens it, registers the slave and
 * starts the timer. Each tick then sends queued panel frames, routes received frames to panels by
 * function code and object index, and closes the link when it drops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Timers;
using System.Net;
using System.Net.Sockets;
using System.Windows.Media;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.IO;
using System.Management;

namespace SelsaVan
{
    /// <summary>
    /// 网络类型配置定义
    /// </summary>
    public class CommManager
    {
        /// <summary>
        /// Runs dispatcherTimer_Tick every 20 ms; it is started only by a successful ONLINE_* call
        /// and stopped by CloseConnection.
        /// </summary>
        private DispatcherTimer tClock1;
        /// <summary>
        /// Panel slots indexed by ePanelType; sized to 42, so SetPanel throws if it is given more
        /// panels than that.
        /// </summary>
        private IPanel[] pPanel = new IPanel[42];
        private VelleRia hid = new VelleRia();
        private EthernetUdp ethNet = new EthernetUdp();
        private Modbusx modBus = new Modbusx();
        private EthernetTCP ethNetTCP = new EthernetTCP();
        private FrameUsbQueue csUsb = new FrameUsbQueue();
        public ParserFile xmlParser = new ParserFile();
        private UInt32 nTx = 0;
        private UInt32 nRx = 0;
        private UInt32 nErrRx = 0;
        List<NetworkHw> HwNet = new List<NetworkHw>();
        /// <summary>
        /// The transport currently in use (one of hid, ethNet, modBus or ethNetTCP), or null while
        /// offline; every tick and CloseConnection test it first.
        /// </summary>
        private IHw hw = null;
        private PanelStatusBar DiagStatus;
        private PanelSetupConfigDialog SetupConfig;
        private NetworkHw netUsb, netEthernet, netModbus, netEthernetTcp;
        /// <summary>
        /// Counts connected ticks so the receive LED and the Tx/Rx counters update every 25 ticks.
        /// </summary>
        private UInt32 nTickTimer = 0;
        /// <summary>
        /// Counts consecutive ticks with the link down; reset to 0 on every connected tick.
        /// </summary>
        private UInt32 nWDTimer = 0;
        private List<String> SlaveDevName = new List<String>();
        private System.Net.IPAddress[] localIPs;
        private List<String> NICIpAddress = new List<String>();
        public event SelectedProductTypeHandler evtGetDriveType;
        /// <summary>
        /// When false during a connected tick, the first pending received frame closes the
        /// connection instead of being handled.
        /// </summary>
        public static Boolean DrvMatch;
        public int nRcvProgress = 0;
        public static Boolean IsConnection;
        private UInt16 DriveTypeIndex;
        private String sCulture = "";

        /// <summary>
        /// Received frames whose tcData.FunCode is in this table go straight to the Trace panel's
        /// queue, before any other routing.
        /// </summary>
        private Byte[] Trace_Trigger_FunCode = { 100, 101, 103, 105, 106,
                                                 116, 117, 119, 121, 122,
                                                 132, 133, 135, 137, 138,
                                                 148, 149, 151, 153, 154,
                                                 200, 201, 203 };

        /// <summary>
        /// The calls keep this order: the device database first, then the network list that
        /// ONLINE_* indexes by position, then the local adapter addresses. Only then is the timer
        /// created, and it is not started here.
        /// </summary>
        public CommManager()
        {
            sCulture = ParserFile.Culture;

            InitXmlParse();
            InitHwNet();
            InitNetworkAdapter();
            // Loaded priority lets the ticks run on the WPF dispatcher thread alongside the panels
            // that the tick updates.
            tClock1 = new DispatcherTimer(DispatcherPriority.Loaded);
            tClock1.Tick += new EventHandler(dispatcherTimer_Tick);
            tClock1.Interval = new TimeSpan(0, 0, 0, 0, 20); // 20ms
        }
        private void InitXmlParse()
        {
            // XML PARSER
            xmlParser.StartParser();
            // Registers the object list of every device found in the XML, so GetObjectList can
            // serve any device index later.
            for (int i = 0; i < xmlParser.GetNumDevices(); i++)
            {
                xmlParser.SetObjectList(i);
            }
        }

        private void InitHwNet()
        {
            // Network Information 
            // Create Network List For Type Machine
            netUsb = new NetworkHw();
            netUsb.MasterName = "USB";
            netUsb.ImagePath = "/Images/UsbLogo.bmp";
            netUsb.IsEn = true;

            netEthernet = new NetworkHw();
            netEthernet.MasterName = "Ethernet";
            netEthernet.ImagePath = "/Images/Ethernet.bmp";
            netEthernet.IsEn = true;

            netModbus = new NetworkHw();
            netModbus.MasterName = "RS-422";
            netModbus.ImagePath = "/Images/EtherCatLogo.bmp";
            netModbus.IsEn = true;

            netEthernetTcp = new NetworkHw();
            netEthernetTcp.MasterName = "EthernetTCP";
            netEthernetTcp.ImagePath = "/Images/Ethernet.bmp";
            netEthernetTcp.IsEn = true;

            // This order sets the index that callers pass as nHwNetSelected or nNetworkType: 0
            // USB, 1 Ethernet, 2 RS-422, 3 EthernetTCP.
            HwNet.Add(netUsb);
            HwNet.Add(netEthernet);
            HwNet.Add(netModbus);
            HwNet.Add(netEthernetTcp);
        }

        private void InitNetworkAdapter()
        {
            System.Net.IPHostEntry host;

            // Resolves this machine's own host name and keeps only its IPv4 (InterNetwork)
            // addresses as strings.
            host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            foreach (System.Net.IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    NICIpAddress.Add(ip.ToString());
                }
            }
        }
        public void SetPanel(IPanel[] PanelAutomation)
        {
            // Every panel is first put into its inactive state; only the three panels entered
            // below start active.
            for (int i = 0; i < PanelAutomation.Length; i++)
            {
                pPanel[i] = PanelAutomation[i];
                pPanel[i].ExitPanel();
            }

            DiagStatus = (PanelStatusBar)pPanel[(int)ePanelType.StatusBar];
            SetupConfig = (PanelSetupConfigDialog)pPanel[(int)ePanelType.NetworkSetting];
            
            ((PanelPTP)pPanel[(int)ePanelType.PTP]).EnterPanel();

            ((PanelTraceSciChart)pPanel[(int)ePanelType.Trace]).EnterPanel();
            ((PanelStatusBar)pPanel[(int)ePanelType.StatusBar]).EnterPanel();
            // Shows the offline state until an ONLINE_* call succeeds.
            DiagStatus.SetStatus("Connection Closed", true);
            DiagStatus.VisibleSystemTune(false);
            SetupConfig.isOnline = false;
            // Firmware Update 
            ((PanelFirmwarePopDialog)pPanel[(int)ePanelType.PanelsUpdateFirmware]).evtCloseUSBConnection += new EventHandler(PanelNetwork_evtCloseUSBConnection);
            ((PanelDriveInfo)pPanel[(int)ePanelType.DriveInfo]).evtGetDriveCMInfomation += new DriveInformationHandler(GetDriveInfomation);
        }

        /// <summary>
        /// Closing the connection when the firmware-update dialog raises its event frees the
        /// current link.
        /// </summary>
        void PanelNetwork_evtCloseUSBConnection(object sender, EventArgs e)
        {
            CloseConnection();
        }

        /// <summary>
        /// Passes the selected drive family to every one of the 42 slots.
        /// </summary>
        private void SetPanelDriveType(UInt16 nDrvType)
        {            
            for (int i = 0; i < pPanel.Length; i++)
            {
                pPanel[i].SetDriveFamily(nDrvType);
            }
        }
        /// <summary>
        /// A static lock, so the tick, CloseConnection and OpenConnection of every instance
        /// serialize on the same object; Monitor locks are re-entrant, so CloseConnection called
        /// from inside the tick does not deadlock.
        /// </summary>
        private static readonly object lockObj = new object();
        /// <summary>
        /// Each connected tick runs three steps in order: send queued panel frames, drain the
        /// receive queue, then update the diagnostics. A tick with the link down only advances the
        /// watchdog.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            lock (lockObj)
            {
                if (hw == null)
                    return;

                if (hw.isOpenConnection())
                {
                    IsConnection = true;
                    nWDTimer = 0;
                    nTickTimer++;

                    {
                        // 드라이브 모델에 따른 전송패킷을 조정 
                        int nCountPacket = 0;

                        // In the servo branch at most one frame is sent per tick: the first panel
                        // in slot order that is active or has pending frames and has a frame sends
                        // it, and the loop ends.
                        if (ParserFile.isSystemServo)
                        {
                            for (int i = 0; i < pPanel.Length; i++)
                            {
                                if (pPanel[i].isPanelActive() || pPanel[i].GetNumberSendFrame() > 0)
                                    if (hw.isOpenConnection())
                                    {
                                        if (pPanel[i].GetNumberSendFrame() > 0)
                                        {
                                            hw.AddQueueFrameToSend(pPanel[i].DeQueueData());
                                            hw.ReadAndWriteToDevice();
                                            nTx++;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                            }
                        }
                        else
                        {

                            // In the other branch the Trace panel's send queue is drained
                            // completely, without a per-tick limit.
                            while (pPanel[(int)ePanelType.Trace].GetNumberSendFrame() > 0)
                            {
                                if (hw.isOpenConnection())
                                {
                                    hw.AddQueueFrameToSend(pPanel[(int)ePanelType.Trace].DeQueueData());
                                    hw.ReadAndWriteToDevice();
                                    nTx++;
                                }
                                else
                                {
                                    break;
                                }
                            }

                            // Parameter and Wizard share nCountPacket, which is incremented before
                            // the test. The two panels together send at most 19 frames per tick:
                            // the 20th increment breaks out.
                            if (pPanel[(int)ePanelType.Parameter].isPanelActive())
                            {
                                while (pPanel[(int)ePanelType.Parameter].GetNumberSendFrame() > 0)
                                {
                                    nCountPacket++;
                                    if (hw.isOpenConnection() && nCountPacket < 20)
                                    {
                                        hw.AddQueueFrameToSend(pPanel[(int)ePanelType.Parameter].DeQueueData());
                                        hw.ReadAndWriteToDevice();
                                        nTx++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }

                            if (pPanel[(int)ePanelType.Wizard].isPanelActive())
                            {
                                while (pPanel[(int)ePanelType.Wizard].GetNumberSendFrame() > 0)
                                {
                                    nCountPacket++;
                                    if (hw.isOpenConnection() && nCountPacket < 20)
                                    {
                                        hw.AddQueueFrameToSend(pPanel[(int)ePanelType.Wizard].DeQueueData());
                                        hw.ReadAndWriteToDevice();
                                        nTx++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }

                            // From slot 3 onward each panel with pending frames sends one frame
                            // per tick; the loop stops early only if the link drops.
                            for (int i = 3; i < pPanel.Length; i++)
                            {
                                if (pPanel[i].isPanelActive() || pPanel[i].GetNumberSendFrame() > 0)
                                    if (hw.isOpenConnection())
                                    {
                                        if (pPanel[i].GetNumberSendFrame() > 0)
                                        {
                                            hw.AddQueueFrameToSend(pPanel[i].DeQueueData());
                                            hw.ReadAndWriteToDevice();
                                            nTx++;

                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                            }
                        }
                    }

                    // Debug capture is turned on in the transport only while the communication
                    // diagnostics panel is active, and the captured messages are copied into its
                    // list.
                    if (pPanel[(int)ePanelType.CommDiag].isPanelActive() == true)
                    {
                        hw.SetDebug(true);

                        if (hw.nMsgDebug() > 0)
                        {
                            for (int i = 0; i < hw.nMsgDebug(); i++)
                            { 
                                ((PanelComDiag)pPanel[(int)ePanelType.CommDiag]).UpdateList(hw.GetMessageDebug());
                            }
                        }
                    }
                    else
                    {
                        hw.SetDebug(false);
                    }
                  
                    // USB 수신으로 들어 온 메시지를 판단하다
                    while (hw.nCountRcvQueue() > 0)
                    {
                        // A drive mismatch closes the link, runs the main window's online toggle
                        // and leaves the tick, so the frames still queued are discarded by
                        // CleanQueues.
                        if (DrvMatch == false)
                        {
                            IsConnection = false;
                            CloseConnection();
                            MainWindow.AppWindow.Online_Click();
                            return;
                        }
                        FRAMEUSB usbFrm = hw.GetFrameFromQueueToRcv();
                        nRx++;
                        nRcvProgress++;

                        // 실시간 데이타일 경우 트레이스로 전달
                        if (Array.Exists(Trace_Trigger_FunCode, x => x == usbFrm.tcData.FunCode))
                        {
                            pPanel[(int)ePanelType.Trace].AddtoQueue(usbFrm);
                        }
                        // SDO Read/Write 반응 일경우  
                        else if (usbFrm.tcData.FunCode == 0x2B ||
                                (ParserFile.isSystemServo == true && usbFrm.sys.FunCode == 0x2B))
                        {
                            if (((PanelTraceSciChart)pPanel[(int)ePanelType.Trace]).IsTraceRunning() != true)
                            {
                                // DBME 화면이 열려 있다면 반응 메시지 전달 
                                if (pPanel[(int)ePanelType.Parameter].isPanelActive())
                                {
                                    pPanel[(int)ePanelType.Parameter].AddtoQueue(usbFrm);
                                    ((PanelDataBaseModel)pPanel[(int)ePanelType.Parameter]).UpdateChartData();
                                }
                                else if (pPanel[(int)ePanelType.Wizard].isPanelActive())
                                {
                                    pPanel[(int)ePanelType.Wizard].AddtoQueue(usbFrm);
                                    ((PanelWizardMain)pPanel[(int)ePanelType.Wizard]).UpdateChartData();
                                }
                            }

                            String s = Convert.ToString(csUsb.SWAP16(usbFrm.sd.Index), 16);
                            // The index arrives byte-swapped; SWAP16 restores the value that
                            // isObjectListed compares against.
                            UInt16 nDataIndex = csUsb.SWAP16(usbFrm.sd.Index);

                            for (int i = 3; i < pPanel.Length; i++)
                            {
                                if (pPanel[i].isPanelActive())
                                {
                                    if(nDataIndex == 0x5000 || nDataIndex == 0x5800)
                                    {
                                        Console.WriteLine("rrr");
                                    }
                                    // 해당 패널에 포함된 객체들만 Queue에 넣는다.
                                    if (pPanel[i].isObjectListed(nDataIndex))
                                    {
                                        pPanel[i].AddtoQueue(usbFrm);
                                    }
                                }
                            }
                            // Trace Panel 일때 
                            if (pPanel[(int)ePanelType.Trace].isPanelActive() &&
                                pPanel[(int)ePanelType.Trace].isObjectListed(nDataIndex))
                                pPanel[(int)ePanelType.Trace].AddtoQueue(usbFrm);
                        }
                        // Timeout - CRC Failure - invalid index - length - subidx
                        if (usbFrm.tcData.FunCode == 0xAB)
                            nErrRx++;
                    }

                    // At 20 ms per tick, 25 ticks is about 500 ms. The counters are pushed to the
                    // diagnostics panel and zeroed and the LED turns on; the LED turns off again
                    // at tick 12, about 240 ms later, so it blinks while frames flow.
                    if (nTickTimer >= 25)
                    {
                        ((PanelComDiag)pPanel[(int)(int)ePanelType.CommDiag]).SetProgrRxTX((int)nTx, (int)(nRx + nErrRx));
                        nTickTimer = 0; nTx = 0; nRx = 0; nErrRx = 0;
                        DiagStatus.SetLedRcv(1);
                    }
                    else if (nTickTimer == 12)
                    {
                        DiagStatus.SetLedRcv(0);
                    }
                }
                else
                {
                    // The sixth consecutive tick with the link down (nWDTimer reaches 6, about 120
                    // ms) closes the connection and runs the main window's online toggle.
                    nWDTimer = nWDTimer + 1;
                    if (nWDTimer > 5)
                    {
                        IsConnection = false;
                        CloseConnection();
                        MainWindow.AppWindow.Online_Click();
                    }
                }
            }
        }

        /// <summary>
        /// Stops trace logging and the timer before closing the transport, then clears hw, every
        /// panel queue and every slave's connected flag. It does nothing when already offline, so
        /// calling it twice is harmless.
        /// </summary>
        public void CloseConnection()
        {
            lock (lockObj)
            {
                if (hw != null)
                {
                    ((PanelTraceSciChart)pPanel[(int)ePanelType.Trace]).StopFunctionLog();
                    ((PanelStatusBar)pPanel[(int)ePanelType.StatusBar]).ExitPanel();
                    nWDTimer = 0;
                    tClock1.Stop();
                    hw.CleanQueues();
                    hw.CloseConnection();
                    hw = null;
                    DiagStatus.SetStatus("Connection Closed", true);
                    DiagStatus.VisibleSystemTune(false);
                    SetupConfig.isOnline = false;
                    ClearAllQueuesPanel();
                    DiagStatus.SetLedRcv(0);
                    ResetConnectionFlag();
                    
                }
            }
        }

        /// <summary>
        /// Re-enters only the panels that are already active, so they can restart their work on the
        /// new link; the caller starts the timer first so anything they queue is sent from the next
        /// tick.
        /// </summary>
        private void OpenConnection()
        {
            lock (lockObj)
            {
                if (hw != null)
                {
                    for (int i = 0; i < pPanel.Length; i++)
                    {
                        if (pPanel[i].isPanelActive())
                        {
                            pPanel[i].EnterPanel();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Validates a Modbus node address as 0 to 255, showing a message in the current culture on
        /// failure. For example "300" fails; a string with no digits passes without a range check.
        /// </summary>
        private Boolean CheckModbusAddress(String sAddr)
        {
            Match match = Regex.Match(sAddr, @"\d{1,3}");
            if (match.Success)
            {
                Int16 dwTemp = Convert.ToInt16(sAddr);

                if (dwTemp < 0 || dwTemp > 255)
                {
                    switch (sCulture)
                    {
                        case "ko-KR": MessageBox.Show("모드버스 주소 : 범위 설정 오류! (0~255)"); break;
                        case "zh-CN": MessageBox.Show("所有的Bus, 范围出错 (0~255)"); break;
                        default: MessageBox.Show("Modbus Address : Range invalid! (0~255)"); break;
                    }
                    return false;
                }
            }
            return true;
        }
        private Boolean CheckIpSlaveAddress(String sIpAddr)
        {
            Match match = Regex.Match(sIpAddr, @"^[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\z");
            if (match.Success)
            {
                String[] words = sIpAddr.Split('.');
                for (int i = 0; i < words.Length; i++)
                {
                    Int16 dwTemp = Convert.ToInt16(words[i]);

                    if (dwTemp < 0 || dwTemp > 255)
                    {
                        switch (sCulture)
                        {
                            case "ko-KR": MessageBox.Show("Ip 주소 : 올바른 형식이 아닙니다. => 예 ... 172.16.17.145"); break;
                            case "zh-CN": MessageBox.Show("IP地址：格式不正确=>是 ... 172.16.17.145."); break;
                            default: MessageBox.Show("Ip Address : not correct format => ex ... 172.16.17.145"); break;
                        }
                        return false;
                    }
                }
            }
            else
            {
                switch (sCulture)
                {
                    case "ko-KR": MessageBox.Show("Ip 주소 : 올바른 형식이 아닙니다. => 예 ... 172.16.17.145"); break;
                    case "zh-CN": MessageBox.Show("IP地址：格式不正确=>是 ... 172.16.17.145."); break;
                    default: MessageBox.Show("Ip Address : not correct format => ex ... 172.16.17.145"); break;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Marks every slave on all four networks as disconnected and colours it red; each ONLINE_*
        /// call runs this first.
        /// </summary>
        private void ResetConnectionFlag()
        {
            for (int i = 0; i < netUsb.Slaves.Count; i++)
            {
                netUsb.Slaves[i].isConnected = false;
                netUsb.Slaves[i].Background = Brushes.Red;
            }
            for (int i = 0; i < netEthernet.Slaves.Count; i++)
            {
                netEthernet.Slaves[i].isConnected = false;
                netEthernet.Slaves[i].Background = Brushes.Red;
            }
            for (int i = 0; i < netModbus.Slaves.Count; i++)
            {
                netModbus.Slaves[i].isConnected = false;
                netModbus.Slaves[i].Background = Brushes.Red;
            }
            for (int i = 0; i < netEthernetTcp.Slaves.Count; i++)
            {
                netEthernetTcp.Slaves[i].isConnected = false;
                netEthernetTcp.Slaves[i].Background = Brushes.Red;
            }
        }
        private void ClearAllQueuesPanel()
        {
            for (int i = 0; i < pPanel.Length; i++)
            {
                pPanel[i].ClearQueue();
            }
        }
        private void btApplyMaster_Click(String sIp)
        {
            ethNet.SetIPEtherNetMaster(sIp);
        }
        /// <summary>
        /// Uses only the first slave's flag; returns false when the list has no entries or when
        /// that network has no slaves.
        /// </summary>
        public Boolean IsOnline(int nHwNetSelected)
        {
            if (HwNet.Count == 0 || HwNet[nHwNetSelected].Slaves.Count == 0)
                return false;
            else
                return HwNet[nHwNetSelected].Slaves[0].isConnected;
        }

        /// <summary>
        /// 연경해제 상태를 돋보기 위한 기능 
        /// </summary>
        /// <param name="nHwNetSelected"></param>
        /// <param name="nDriveFamily"></param>
        public void CloseChannel(int nHwNetSelected, int nDriveFamily)
        {
            // Closes the link and removes that network's slaves, so the next ONLINE_* call
            // registers a fresh slave at Slaves[0]; nDriveFamily is not used.
            if (HwNet.Count == 0 || HwNet[nHwNetSelected].Slaves.Count == 0)
                return;

            CloseConnection();
            HwNet[nHwNetSelected].Slaves.Clear();
        }

        /// <summary>
        /// Creates the slave record for the chosen product and reloads the Parameter and Trace
        /// object lists from that product's device entry in the database. It then adds the record
        /// to the network that matches the master name.
        /// </summary>
        public void AddNodeObject(int nHwNetSelected, int nProductSelected, String sInfo)
        {
            NetworkHw hwNet = HwNet[nHwNetSelected];
            if (hwNet != null)
            {
                String sSlaveName = gConst.ProductTypeArray[nProductSelected];
                SlaveElement sl = new SlaveElement();
                sl.SlaveName = sSlaveName;

                sl.nPosXmlModel = nProductSelected;
                String sKeyProductCode = gConst.Dict_ProductType[gConst.ProductTypeArray[nProductSelected]];

                int nDeviceIndex = xmlParser.GetDeviceindexFromESI(sKeyProductCode,999);
                ((PanelDataBaseModel)pPanel[(int)ePanelType.Parameter]).RefreshDbase(xmlParser.GetObjectList(nDeviceIndex));
                ((PanelTraceSciChart)pPanel[(int)ePanelType.Trace]).RefreshDbase(xmlParser.GetObjectList(nDeviceIndex));
                
                // "EthernetTCP" has to be tested before "Ethernet", because both names start with
                // "Ethernet". USB and EthernetTCP take a slave only when the list is empty.
                if (hwNet.MasterName.StartsWith("USB") & hwNet.Slaves.Count == 0)
                {
                    sl.nPos = netUsb.Slaves.Count + 1;
                    sl.NetType = (int)eUsbType.HID;
                    netUsb.Slaves.Add(sl);
                }
                else if (hwNet.MasterName.StartsWith("EthernetTCP") & hwNet.Slaves.Count == 0)
                {
                    sl.nPos = netEthernetTcp.Slaves.Count + 1;
                    sl.NetType = (int)eUsbType.HID;
                    netEthernetTcp.Slaves.Add(sl);
                }
                else if (hwNet.MasterName.StartsWith("Ethernet"))
                {
                    sl.nPos = netEthernet.Slaves.Count + 1;
                    sl.NetType = (int)eUsbType.ETHERNET;
                    // An Ethernet or RS-422 slave is added only when its address validates, so the
                    // list can stay empty after a failed check.
                    if (CheckIpSlaveAddress(sInfo))
                    {
                        sl.IpAddress = sInfo;
                        ethNet.SetIPEthernetSlave(sl.IpAddress);
                        netEthernet.Slaves.Add(sl);
                    }
                }
                else if (hwNet.MasterName.StartsWith("RS-422"))
                {
                    sl.nPos = netModbus.Slaves.Count + 1;
                    sl.NetType = (int)eUsbType.MODBUS;
                    if (CheckModbusAddress(sInfo))
                    {
                        sl.Rs422NodeID = sInfo;
                        modBus.SetNodeAddress(sl.Rs422NodeID);
                        netModbus.Slaves.Add(sl);
                    }
                }
            }
        }

        /// <summary>
        /// All four ONLINE_* methods follow the same order. Reset the flags, close any previous
        /// transport, configure and open the new one, then register the slave at Slaves[0] and push
        /// the drive family to the panels. After that they clear the queues, start the timer,
        /// re-enter the active panels and mark the slave connected. They return false and leave hw
        /// set when the open fails.
        /// </summary>
        public Boolean ONLINE_ENET_TCP(int nNetworkType, int nDriveFamily, String sModuleIP, String sModulePort)
        {
            Boolean IsOnline = false;
            
            ResetConnectionFlag();
            if (hw == null)
                hw = ethNetTCP;
            else if (hw != null)
            {
                ((PanelTraceSciChart)pPanel[(int)ePanelType.Trace]).ExitPanel();
                CloseConnection();
                hw = ethNetTCP;
            }
            
            // Module IP and port are set before OpenConnection, which uses them.
            ethNetTCP.SetIPEtherNetModule(sModuleIP);
            ethNetTCP.SetPortEthernetModule(sModulePort);

            if (hw.OpenConnection())
            {
                AddNodeObject(nNetworkType, nDriveFamily, sModuleIP);
                SlaveElement sl = HwNet[nNetworkType].Slaves[0];
                sl.nPosXmlModel = nDriveFamily;
                SetPanelDriveType((UInt16)sl.nPosXmlModel);
                ClearAllQueuesPanel();
                ((PanelTraceSciChart)pPanel[(int)ePanelType.Trace]).SetHwInterfaceType(nNetworkType, false);
                tClock1.Start();
                OpenConnection();
                sl.Background = Brushes.Gold;
                DiagStatus.SetStatus("Ethernet_TCP Connected", false);
                SetupConfig.isOnline = true;
                sl.isConnected = true;

                IsOnline = sl.isConnected;
            }
            return IsOnline;
        }

        public Boolean ONLINE_MODBUS(int nNetworkType, int nDriveFamily, String sTargetId)
        {
            Boolean IsOnline = false;
            ResetConnectionFlag();
            if (hw == null)
                hw = modBus;
            else if (hw != null)
            {
                ((PanelTraceSciChart)pPanel[(int)ePanelType.Trace]).ExitPanel();
                CloseConnection();
                hw = modBus;
            }

            // The node address is set before opening; AddNodeObject checks the same string again
            // and skips the slave if it is out of range.
            modBus.SetNodeAddress(sTargetId);

            if (hw.OpenConnection())
            {
                AddNodeObject(nNetworkType, nDriveFamily, sTargetId);
                SlaveElement sl = HwNet[nNetworkType].Slaves[0];
                sl.nPosXmlModel = nDriveFamily;
                SetPanelDriveType((UInt16)sl.nPosXmlModel);
                ClearAllQueuesPanel();
                ((PanelTraceSciChart)pPanel[(int)ePanelType.Trace]).SetHwInterfaceType(nNetworkType, false);
                tClock1.Start();
                OpenConnection();
                sl.Background = Brushes.Gold;
                DiagStatus.SetStatus("RS-422 Connected", false);
                SetupConfig.isOnline = true;
                sl.isConnected = true;
                
                IsOnline = sl.isConnected;
            }
            return IsOnline;
        }

        public Boolean ONLINE_ENET(int nNetworkType, int nDriveFamily, String sLocalIp, String sTargetIp)
        {
            Boolean IsOnline = false;
            ResetConnectionFlag();
            if (hw == null)
                hw = ethNet;
            else if (hw != null)
            {
                ((PanelTraceSciChart)pPanel[(int)ePanelType.Trace]).ExitPanel();
                CloseConnection();
                hw = ethNet;
            }
            ethNet.SetIPEtherNetMaster(sLocalIp);
            ethNet.SetIPEthernetSlave(sTargetIp);

            if (hw.OpenConnection())
            {
                AddNodeObject(nNetworkType, nDriveFamily, sTargetIp);
                // If the target IP failed validation, no slave was added, so the link just opened
                // is closed and false is returned.
                if (HwNet[nNetworkType].Slaves.Count == 0)
                {
                    CloseConnection();
                    return IsOnline;
                }
                SlaveElement sl = HwNet[nNetworkType].Slaves[0];
                sl.nPosXmlModel = nDriveFamily;
                SetPanelDriveType((UInt16)sl.nPosXmlModel);
                ClearAllQueuesPanel();
                ((PanelTraceSciChart)pPanel[(int)ePanelType.Trace]).SetHwInterfaceType(nNetworkType, false);
                tClock1.Start();
                OpenConnection();
                sl.Background = Brushes.Gold;
                DiagStatus.SetStatus("Ethernet Connected", false);
                SetupConfig.isOnline = true;
                sl.isConnected = true;

                IsOnline = sl.isConnected;
            }
            return IsOnline;
        }

        public Boolean ONLINE_USB(int nNetworkType, int nDriveFamily)
        {
            Boolean IsOnline = false;
            ResetConnectionFlag();
            if (hw == null)
                hw = hid;
            else if (hw != null)
            {
                ((PanelTraceSciChart)pPanel[(int)ePanelType.Trace]).ExitPanel();
                CloseConnection();
                hw = hid;
            }

            if (hw.OpenConnection())
            {
                AddNodeObject(nNetworkType, nDriveFamily, "");
                SlaveElement sl = HwNet[nNetworkType].Slaves[0];
                sl.nPosXmlModel = nDriveFamily;
                SetPanelDriveType((UInt16)sl.nPosXmlModel);
                ClearAllQueuesPanel();
                ((PanelTraceSciChart)pPanel[(int)ePanelType.Trace]).SetHwInterfaceType(nNetworkType, true);
                tClock1.Start();
                // With model search enabled, the DriveInfo panel is asked for the drive family
                // before the panels are re-entered; its reply comes back through
                // GetDriveInfomation.
                if (ParserFile.CheckSerachModel == true)
                {
                    ((PanelDriveInfo)pPanel[(int)ePanelType.DriveInfo]).GetDriveFamilly();
                   OpenConnection();                    
                }
                else
                {
                    OpenConnection();
                }
                // A USB slave is shown green, while the other transports show gold.
                sl.Background = Brushes.Green;
                DiagStatus.SetStatus("USB Connected", false);
                SetupConfig.isOnline = true;
                sl.isConnected = true;

                IsOnline = sl.isConnected;
            }
            return IsOnline;
        }

        /// <summary>
        /// USB 연결을 위한 Driver 정보 확보
        /// </summary>
        /// <param name="e"></param>
        private void GetDriveInfomation(DriveInfoEventArgs e)
        {
            // Builds the product code as "0x" plus eight uppercase hex digits; for example a
            // ProductCode of 0x12 gives "0x00000012". Drive names starting with L7P or L7C replace
            // it with fixed codes.
            uint pc = e.ProductCode;
            uint rev = e.Revision;
            String pod;
            pod = "0x" + pc.ToString("X8");
            if (e.DriveName.StartsWith("L7P"))
                pod = "0x00010002";
            else if (e.DriveName.StartsWith("L7C"))
                pod = "0x00010004";

            // The revision selects among database entries that share the product code.
            int node = xmlParser.GetDeviceindexFromESI(pod, (int)rev);

            int j = 0;
            // j is the position of the matching code in the enumeration of
            // Dict_ProductType.Values. The event is raised only on a match and only if there is a
            // subscriber.
            foreach (String sValue in gConst.Dict_ProductType.Values)
            {
                if (pod == sValue)
                {
                    if (evtGetDriveType != null)
                    {                        
                        evtGetDriveType(new DriveTypeEventArgs() { DriveTypeIndex = (ushort)j, ESIIndex = (ushort)node});
                    }
                    break;
                }
                j++;
            }
        }
    }
}
