/*
 * A WPF user control that serves as one panel of the main window. It moves USB frames through a
 * protocol object: outgoing frames are taken from its send queue, and incoming frames are queued
 * and then handled straight away. It also routes the collapse-update events raised by its child
 * setup panels to one handler per category. EnterPanel and ExitPanel switch an active flag, so the
 * controls are set up again each time the panel is re-entered.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Threading;


namespace SelsaVan
{ 
    public partial class PanelWizardMain : UserControl, IPanel
    {
        Object idxObject = new Object();
        private ushort IdxOffset = 0;
        private BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// Static, so this value is shared by every instance of this panel and outlives any one of
        /// them.
        /// </summary>
        private static ushort CurrentPageIndex = 0;
        private static bool LoadParam_flag = false;
        private ushort nDrvFamily = 0;
        private string DriveFamillyName = "";
        private string sCulture = "";
        private string[] DriveFamilly = { "PEGA", "L7NH", "L7P", "PHOX", "GEMND", "GEMNS",
                                              "SMT-DA", "SMT-DB", "SMT-DC", "SMT-DD", "L7NHF", "L7C","L7MMT","iX7NH"};
        public bool isActive = false;
        private Collapse collapse = new Collapse();
        
        private bool[] Panel_Visible = new bool[22];

        public PanelWizardMain()
        {
            InitializeComponent();

            // Bindings in this control's markup resolve against the Collapse instance rather than
            // the control itself.
            this.DataContext = collapse;
            idxObject.InitObject();
            // Several child panels share each handler, so a handler cannot tell from the
            // subscription alone which panel raised the event.
            pSetupMotorEnc.evtUpdateCollapeData += new ReceiveCollapseMotorDataHandler(OnUpdateMotorEncoder);
            pSetupMotor.evtUpdateCollapeData += new ReceiveCollapseMotorDataHandler(OnUpdateMotorEncoder);
            pSetupEnc.evtUpdateCollapeData += new ReceiveCollapseMotorDataHandler(OnUpdateMotorEncoder);

            pSetupControlMode.evtUpdateCollapeData += new ReceiveCollapseControlModeDataHandler(OnUpdateControlMode);

            pSetupIdxConfig.evtUpdateCollapeData += new ReceiveCollapseReferenceDataHandler(OnUpdateReference);
            pSetupPlsInput.evtUpdateCollapeData += new ReceiveCollapseReferenceDataHandler(OnUpdateReference);
            pSetupVelocityCmd.evtUpdateCollapeData += new ReceiveCollapseReferenceDataHandler(OnUpdateReference);
            pSetupAnVelCmd.evtUpdateCollapeData += new ReceiveCollapseReferenceDataHandler(OnUpdateReference);
            pSetupAnTqCmd.evtUpdateCollapeData += new ReceiveCollapseReferenceDataHandler(OnUpdateReference);

            pSetupRot.evtUpdateCollapeData += new ReceiveCollapseGeneralDataHandler(OnUpdateGeneral);
            pSetupBasic.evtUpdateCollapeData += new ReceiveCollapseGeneralDataHandler(OnUpdateGeneral);
            pSetupStopConf.evtUpdateCollapeData += new ReceiveCollapseGeneralDataHandler(OnUpdateGeneral);
            pSetupBrk.evtUpdateCollapeData += new ReceiveCollapseGeneralDataHandler(OnUpdateGeneral);
            pSetupTqLmt.evtUpdateCollapeData += new ReceiveCollapseGeneralDataHandler(OnUpdateGeneral);
            pSetupInPos.evtUpdateCollapeData += new ReceiveCollapseGeneralDataHandler(OnUpdateGeneral);
            pSetupSignal.evtUpdateCollapeData += new ReceiveCollapseGeneralDataHandler(OnUpdateGeneral);

            pSetupInput.evtUpdateCollapeData += new ReceiveCollapseIOSignalDataHandler(OnUpdateIO);
            pSetupOutput.evtUpdateCollapeData += new ReceiveCollapseIOSignalDataHandler(OnUpdateIO);
            pSetupAnMon.evtUpdateCollapeData += new ReceiveCollapseIOSignalDataHandler(OnUpdateIO);

            pSetupHoming.evtUpdateCollapeData += new ReceiveCollapseHomingDataHandler(OnUpdateHoming);



            

            txtUserName.SetRangeString(0, 0, 0, 0);
        }

        public FRAMEUSB DeQueueData()
        {
            FRAMEUSB? LData = null;
            // Uses the same lock as AddtoQueue and UpdateChartData, so taking a send frame cannot
            // interleave with processing received frames.
            lock (lockObj)
            {
                if (msg.queueSendReq.nCount() > 0)
                    return msg.queueSendReq.DeToQueue();
            }
            return LData.Value;
        }

        public void AddtoQueue(FRAMEUSB fr)
        {
            lock (lockObj)
            {
                msg.queueRcvReq.AddToQueue(fr);
                // Received frames are processed at once on the caller's thread. Entering the lock
                // again inside UpdateChartData does not deadlock, because a C# lock is re-entrant
                // for the thread that already holds it.
                UpdateChartData();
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
        { }

        public void UpdateChartData()
        {
            lock (lockObj)
            {
                // Keeps taking frames until the receive queue count reaches zero, so each call
                // empties the whole backlog.
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }

        }


 

        public void ShowCmdPanel()
        {
        }

        public void EnterPanel()
        {
            // This guard means InitControl runs once per activation, and repeated EnterPanel calls
            // without an ExitPanel in between do not set the controls up again.
            if (!isActive)
            {
                isActive = true;
                InitControl();
            }
        }

        public void ExitPanel()
        {
            // Clearing the flag makes the next EnterPanel call InitControl again.
            isActive = false;
             
        }
    }



}
