/*
 * A WPF diagnostic window that shows a list of traced communication lines, two Tx/Rx progress bars
 * and a snapshot of the current process's resource figures. UpdateList appends only
 * "Write"/"Input" lines, optionally filtered by a text box, and btSave writes the list to a text
 * file. Frame queue calls are passed to a BaseProtocol instance, and adding a frame also drains
 * that instance's receive queue under its own lock. Closing hides the window and cancels the close
 * unless SetKillWindow(true) was called first. lock1 guards both the resource snapshot and the
 * list updates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.ComponentModel;
using System.Resources;
using Microsoft.Win32;

namespace SelsaVan
{
    public partial class PanelComDiag : Window, IPanel
    {
        /// <summary>
        /// Divisor for the byte counts in GetRefreshResources; 1024000 is 1000 × 1024, so 2,048,000
        /// bytes becomes 2, and integer division drops any remainder.
        /// </summary>
        long MEGABYTE = 1024000;

        BaseProtocol msg = new BaseProtocol();
        string szMemErrorWrite;
        /// <summary>
        /// Read by Window_Closing; while false, closing only hides the window.
        /// </summary>
        bool isKillingWindow = false;
        /// <summary>
        /// Latest resource snapshot, written by GetRefreshResources under lock1.
        /// </summary>
        _DATA_PROCESS_ proc1 = new _DATA_PROCESS_();
        /// <summary>
        /// Static, so one lock is shared by every instance of this panel.
        /// </summary>
        static object lock1 = new object();
        bool isActive;
        ushort nDrvFamily = 0;


        public PanelComDiag()
        {
            InitializeComponent();           

            txtFilterTrace.SetRangeString(0, 0, 0, 0);
            this.SetLanguageDictionary();

            
            this.Closing += new System.ComponentModel.CancelEventHandler(Window_Closing);

            InitLabels();

            // Trimming is on by default and logging is off, so UpdateList ignores every line until
            // the user checks chkEnabledLog.
            this.chkClearList.IsChecked = true;
            this.chkEnabledLog.IsChecked = false;
          
        }

        /// <summary>
        /// Marks the panel inactive and hides it. Cancelling the close keeps the Window object
        /// alive so it can be shown again; the close only goes through after SetKillWindow(true).
        /// </summary>
        void Window_Closing(object sender, CancelEventArgs e)
        {
            // For cleanup
            ExitPanel();
            Hide();            
            if (!isKillingWindow) e.Cancel = true;
            else(e.Cancel) = false;

        }


        void InitLabels()
        {

        }   
     


        public void GetRefreshResources()
        {
            lock (lock1)
            {
                // Each property calls Process.GetCurrentProcess() again, so each value comes from
                // a new Process object sampled at a slightly different moment.
                proc1.HandleCount = Process.GetCurrentProcess().HandleCount;
                proc1.Id = Process.GetCurrentProcess().Id;
                proc1.MachineName = Process.GetCurrentProcess().MachineName;
                proc1.NonpagedSystemMemorySize64 = Process.GetCurrentProcess().NonpagedSystemMemorySize64 / MEGABYTE;
                proc1.PagedMemorySize64 = Process.GetCurrentProcess().PagedMemorySize64 / MEGABYTE;
                proc1.PagedSystemMemorySize64 = Process.GetCurrentProcess().PagedSystemMemorySize64 / MEGABYTE;
                proc1.PeakPagedMemorySize64 = Process.GetCurrentProcess().PeakPagedMemorySize64 / MEGABYTE;
                proc1.PeakVirtualMemorySize64 = Process.GetCurrentProcess().PeakVirtualMemorySize64 / MEGABYTE;
                proc1.PeakWorkingSet64 = Process.GetCurrentProcess().PeakWorkingSet64 / MEGABYTE;
                proc1.PrivateMemorySize64 = Process.GetCurrentProcess().PrivateMemorySize64 / MEGABYTE;
                proc1.ProcessName = Process.GetCurrentProcess().ProcessName;
                proc1.StartTime = Process.GetCurrentProcess().StartTime;
                proc1.TotalProcessorTime = Process.GetCurrentProcess().TotalProcessorTime;
                proc1.UserProcessorTime = Process.GetCurrentProcess().UserProcessorTime;
                proc1.VirtualMemorySize64 = Process.GetCurrentProcess().VirtualMemorySize64 / MEGABYTE;
                proc1.WorkingSet64 = Process.GetCurrentProcess().WorkingSet64 / MEGABYTE;                
            }
        
        }


    
        public void SetProgrRxTX(Int32 Tx, Int32 Rx)
        {
            // Only values from 0 to 299 are accepted and scaled by 4, so Tx = 100 sets the bar to
            // 400. Out-of-range values leave the bar unchanged.
            if (Tx < 300 && Tx >= 0) barTxFrame.Value = (Double)Tx*4;
            if (Rx < 300 && Rx >= 0) barRxFrame.Value = (Double)Rx*4;
        }

        public void UpdateList(string info)
        {
            lock (lock1)
            {
                Boolean isShow = false;
                // Past 2000 items the whole list is cleared before the new line is considered, not
                // just the oldest entries.
                if (chkClearList.IsChecked == true && listBox1.Items.Count > 2000)
                    ClearList1();

                if (chkEnabledLog.IsChecked == true && info != null)
                {
                    // The line is split on single spaces and needs more than four tokens. The
                    // second token must start with "Write" or "Input": for "t0 WriteReq a b c",
                    // results[1] is "WriteReq", so the line is shown.
                    string[] results = info.Split(' ');
                    if (results.Length > 4)
                    {
                        if (chkFilterOK.IsChecked == true)
                        {
                            // With the filter checked, the whole line must also contain the filter
                            // box text.
                            if ((results[1].StartsWith("Write") || results[1].StartsWith("Input")) && info.Contains(txtFilterTrace.tb.Text))
                                isShow = true;
                        }
                        else if (results[1].StartsWith("Write") || results[1].StartsWith("Input"))
                            isShow = true;


                        if (isShow)
                        {
                            listBox1.Items.Add(info);
                            // Selecting the newest item and scrolling to it keeps the view on the
                            // latest entry.
                            listBox1.SelectedIndex = listBox1.Items.Count - 1;
                            listBox1.ScrollIntoView(listBox1.SelectedItem);
                        }
                    }
                }
            }
        }


        public void ClearList1()
        {
            if (listBox1.Items.Count > 0) listBox1.Items.Clear();
        }

        void timer1_Tick(object sender, EventArgs e)
        {
            GetRefreshResources();
        }

        void btClear_Click(object sender, RoutedEventArgs e)
        {
            ClearList1();
        }


        void btSave_Click(object sender, RoutedEventArgs e)
        {
            // Create SaveFileDialog 
            SaveFileDialog dlg = new SaveFileDialog();

            // Set filter for file extension and default file extension 
            dlg.Filter = "Text|*.txt";
            dlg.Title = "Save Debug USB";
            // Display SaveFileDialog by calling ShowDialog method
            try
            {

                // The dialog result is not checked. A cancelled dialog leaves FileName empty,
                // which the next test catches.
                dlg.ShowDialog();

                // Get the selected file name and write the list to it 
                if (dlg.FileName != "")
                {
                    int Count = listBox1.Items.Count;
                    // StreamWriter overwrites an existing file. Only IOException is caught here.
                    System.IO.TextWriter writer = new System.IO.StreamWriter(dlg.FileName);
                    for (int i = 0; i < Count; i++)
                    {
                        writer.WriteLine(listBox1.Items[i].ToString());
                    }
                    writer.Close();

                }
            }
            catch (System.IO.IOException error)
            {
                System.Windows.MessageBox.Show(error.ToString());
            }
        }


        public FRAMEUSB DeQueueData()
        {
            return (msg.DeQueueData());
        }

        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            // Each enqueue also drains the protocol's receive queue.
            UpdateChartData();
        }

        public Int32 GetNumberSendFrame()
        {
            return (msg.GetNumberSendFrame());
        }



        public void CheckFrameUsb(FRAMEUSB frame)
        {
        }

        public void StopCommandAndHidePanel()
        {

            return;
        }

        public void ShowCmdPanel()
        {
            return;
        }


        /// <summary>
        /// Under msg.lockObj, removes every queued received request and passes each to
        /// CheckFrameUsb, whose body is empty in this class.
        /// </summary>
        public void UpdateChartData()
        {
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }


        public void EnterPanel()
        {
            isActive = true;
        }

        public void ExitPanel()
        {
            isActive = false;
        }

        public bool isPanelActive()
        {
            return isActive;
        }


        public void ClearQueue()
        {

            msg.ClearAllQueue();

        }


        public bool isObjectListed(ushort index)
        {                   
            return false;
        }



        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }

        public void SetDriveAxis(ushort numAxis, string Axis)
        {

        }

        /// <summary>
        /// Must be called with true before Close for the window to actually close instead of
        /// hiding.
        /// </summary>
        public void SetKillWindow(bool value)
        {
            isKillingWindow = value;
        }
        void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void SetLanguageDictionary()
        {
            ResourceDictionary dict = new ResourceDictionary();
            // "ko-KR" and "zh-CN" pick their own resource files; any other culture uses
            // StringResources.xaml. Each call adds another merged dictionary; the constructor
            // calls it once.
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    dict.Source = new Uri("..\\Resources\\StringResource.ko-KR.xaml", UriKind.Relative);
                    break;
                case "zh-CN":
                    dict.Source = new Uri("..\\Resources\\StringResource.zh-CN.xaml", UriKind.Relative);
                    break;
                default:
                    dict.Source = new Uri("..\\Resources\\StringResources.xaml", UriKind.Relative);
                    break;
            }
            this.Resources.MergedDictionaries.Add(dict);
        
        }

        public void  SetVisiableForDrive()
        {
        }
    }
}
