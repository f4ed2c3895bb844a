/*
 * Shows a drive's object dictionary in a filtered data grid, lets the user edit rows in decimal or
 * hex and sends accepted values to the drive, and backs up, restores and compares parameter sets
 * through comma-separated text files. RefreshDbase turns an ObjectIndx array into CiaDs402 rows
 * and binds one collection view, and the view's Filter is swapped for each group tab, axis, search
 * or comparison. Every drive request goes through the BaseProtocol field msg as queued frames:
 * DeQueueData hands frames out, and AddtoQueue takes frames in and passes each to CheckFrameUsb,
 * which matches it to a row by index and subindex or counts it toward restore progress. Backup and
 * restore run on flags: a backup waits for replies to its read requests before writing the file,
 * and a restore writes line by line and ends when the progress value reaches its adjusted maximum.
 * nDrvFamily selects how many per-axis index ranges exist and which indices a restore skips or
 * defers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Data;
using Microsoft.Win32;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;

using System.Runtime.InteropServices;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelDataBaseModel.xaml
    /// </summary>
    public partial class PanelDataBaseModel : UserControl, IPanel
    {
        /// <summary>
        /// Win32 FindWindow with the class-name argument passed as IntPtr.Zero, so only the window
        /// title is matched; it returns a zero handle when no top-level window has that title.
        /// ShowAutoClosingMessageBox uses it to locate its own message box by caption.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);

        /// <summary>
        /// PostMessage queues the message to the window's thread and returns without waiting. Its
        /// only use here sends 0x0010, the standard Win32 WM_CLOSE message, to close a message box
        /// from a timer thread.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        static extern int PostMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

        /// <summary>
        /// Plain get and set over drive_enabled with no side effects. The servo-on check in
        /// btOpen_Click reads ParserFile.DriveEnable, not this value.
        /// </summary>
        public uint Drive_Enabled
        {
            set { drive_enabled = value; }
            get { return drive_enabled; }
        }

        /// <summary>
        /// These values are used directly as positions in dBase.Columns and are compared with
        /// CurrentColumn.DisplayIndex in dBase_PreviewKeyDown. The member order must therefore
        /// match the column order of the grid. Inserting or moving a column without changing this
        /// enum makes the wrong columns appear in DataGridColumnVisibility, and makes Return on the
        /// value cells pick the wrong handler.
        /// </summary>
        private enum Col
        {
            INDEX = 0,
            SUBIDX,
            NAME,
            VALUE,
            VALUEHEX,
            FILE_VALUE,
            FILE_VALUE_HEX,
            DEFAULT,
            DEFAULTDEC,
            RW,
            TYPE,
            UNIT,
            MIN,
            MAX,
            MINDEC,
            MAXDEC,
            PARAMSET
        }

        bool[] bRenderTab = new bool[10];
        /// <summary>
        /// All SDO read and write requests are built through msg, and it owns the send queue
        /// (queueSendReq) and the receive queue (queueRcvReq). lockObj guards the queue access in
        /// DeQueueData, AddtoQueue and UpdateChartData.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// The row collection bound to the grid. Positions in ObjList are the row numbers used by
        /// SetTypeValueToDb, by the Obj_cnt field of temp_OneParameter and by temp_end in
        /// btOpen_Click, so the list must not be reordered while those positions are held.
        /// </summary>
        ViewModelCiaDs402 listDs402 = new ViewModelCiaDs402();
        /// <summary>
        /// Static, so one lock object is shared by every instance of this panel class, not one per
        /// panel.
        /// </summary>
        private static readonly object lockObj = new object();
        /// <summary>
        /// Set by SetPanel. A restore disables its timer while it writes and turns it back on when
        /// the restore ends in CheckFrameUsb or when a bad line stops it in btOpen_Click.
        /// </summary>
        private PanelStatusBar pStatusbar;
        /// <summary>
        /// The default view of listDs402.ObjList, created in AdjustColumn; its Filter decides which
        /// rows the grid shows. It stays null until AdjustColumn first runs, so anything that sets
        /// Filter needs RefreshDbase or DeleteDbase to have run first.
        /// </summary>
        private ICollectionView grpView;
        /// <summary>
        /// bStartDbase is set by the constructor and bStartDbaseXml by RefreshDbase.
        /// ShowRowsParameters returns early until both are true, which keeps it from filtering or
        /// reading before any rows exist.
        /// </summary>
        private bool bStartDbase = false;
        private bool bStartDbaseXml = false;


        /// <summary>
        /// Set by EnterPanel and cleared by ExitPanel. SetListToDataGrid shows tab 0 only while the
        /// panel is active.
        /// </summary>
        private bool isActive;
        /// <summary>
        /// nDrvFamily comes from SetDriveFamily. It picks how many per-axis index ranges a tab uses
        /// (families 4, 13 and 17 use two, 14 and 18 use three, 15 uses four, others one) and which
        /// indices a restore skips. nCurrentIndexTab is the last group tab shown; tabs 998 and 999
        /// do not overwrite it, so Refresh and clearing a search return to it.
        /// </summary>
        private ushort nDrvFamily = 0, nCurrentIndexTab;
        /// <summary>
        /// While false, ReadTabsParameter sends no read requests, so switching tabs only changes
        /// the filter.
        /// </summary>
        private bool bOnline = false;
        /// <summary>
        /// sCurrentIndexFilterTab holds the index prefix of the last tab shown, or the raw search
        /// text; restore-to-default and the end of a restore reuse it. sCulture selects the message
        /// language: "ko-KR" and "zh-CN" get translated texts, and any other value gets English.
        /// </summary>
        private string sCurrentIndexFilterTab, sCulture = "";
        private uint drive_enabled;
        /// <summary>
        /// bBackupToFile is true from btSave_Click until the reply that triggers BackUpToFile.
        /// bRestoreFromFile is true during a file restore and makes CheckFrameUsb count frames that
        /// do not carry a row value. bWriteDriveControlInput is a per-line flag in btOpen_Click;
        /// false means that line is refused.
        /// </summary>
        private bool bBackupToFile, bRestoreFromFile, bWriteDriveControlInput=false;
        /// <summary>
        /// During a backup this counts matched value replies. During a restore it counts lines that
        /// were handed to OnKeyDownHandlerDec.
        /// </summary>
        private uint nCounterBackUpObject;
        /// <summary>
        /// When false, CheckFrameUsb does not store incoming values into rows and treats the frame
        /// as restore progress instead. dBase_PreviewKeyDown clears it on every key and sets it
        /// again on Return. ShowRowsParameters and EnterPanel set it true.
        /// </summary>
        private bool bUpdateParameter = false;
        /// <summary>
        /// SetDriveAxis sets this to numAxis * 2048. 2048 is 0x800, the same step that separates
        /// the per-axis index prefixes used in ShowRowsParameters: 0x2000, 0x2800, 0x3000 and
        /// 0x3800. For example, axis 1 gives 2048 and axis 3 gives 6144.
        /// </summary>
        private ushort IdxOffset = 0;
        /// <summary>
        /// Axis number passed to FilteredParameter, where 0 to 3 select one of four prefix pairs.
        /// Any other value except 999 leaves the current filter unchanged.
        /// </summary>
        private ushort Selected_Axis = 0;

        /// <summary>
        /// One restore value held back until the other writes are done. Index holds the numeric
        /// object index, and 0 marks an empty slot. Obj_cnt is the row position in ObjList, and
        /// Value is the text taken from the file.
        /// </summary>
        public struct _TEMP_BACKUP_VALUE_
        {
            public ushort Index;
            public int Obj_cnt;
            public byte SubIdx;
            public string Value;
        }
        /// <summary>
        /// Four slots, filled in btOpen_Click for 0x251A, 0x2D1A, 0x351A and 0x3D1A in that order.
        /// The numeric Index values 9498, 11546, 13594 and 15642 are those same indices in decimal;
        /// for example, 0x251A is 9498. DisableOneParameter clears the slots, and
        /// WriteBackUpOneParameter writes them back.
        /// </summary>
        private _TEMP_BACKUP_VALUE_[] temp_OneParameter = new _TEMP_BACKUP_VALUE_[4];

        public PanelDataBaseModel()
        {
            InitializeComponent();

            // The two buttons stay disabled until AdjustColumn binds the grid. Setting
            // rbtDec.IsChecked here fires rbtDec_Checked, which applies the decimal column layout.
            // The culture is read once, so a later change to ParserFile.Culture does not reach
            // this panel.
            btRestoreToDefault.IsEnabled = false;
            btReadSelected.IsEnabled = false;
            nCurrentIndexTab = 0;

            rbtDec.IsChecked = true;

            bBackupToFile = false;
            bRestoreFromFile = false;
            bStartDbase = true;

            sCulture = ParserFile.Culture;
        }

        /// <summary>
        /// Writes 1 to object 0x240E subindex 0 through SetWriteEEPROMSoon, and the Unchecked
        /// handler writes 0. ExitPanel and the start of a file restore also write 0. A restore
        /// writes 1 back at its very end only when the file held "1" for 0x240E.
        /// </summary>
        private void chkSaveEEPROMSoon_Checked(object sender, RoutedEventArgs e)
        {
            SetWriteEEPROMSoon();
        }

        /// <summary>
        /// This also fires when EnterPanel or ExitPanel uncheck the box while it is checked, so in
        /// that case the 0 is sent once more.
        /// </summary>
        private void chkSaveEEPROMSoon_Unchecked(object sender, RoutedEventArgs e)
        {
            RealeseWriteEEPROMSoon();
        }

        /// <summary>
        /// Writes a fixed 32-bit value to index 4112 (0x1010), subindex 1, with no confirmation or
        /// feedback. btSaveEEPROM_Click sends the same write and then shows a timed notice.
        /// </summary>
        private void btSaveToEEPROM_Click(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoDWord(4112, 1, 0x65766173);
        }

        /// <summary>
        /// Both radio handlers pass the current state of both controls, so the layout depends only
        /// on rbtDec and chkComprareFile, not on which button raised the event.
        /// </summary>
        private void rbtDec_Checked(object sender, RoutedEventArgs e)
        {
            DataGridColumnVisibility(rbtDec.IsChecked.Value, chkComprareFile.IsChecked.Value);
        }

        private void rbtHex_Checked(object sender, RoutedEventArgs e)
        {
            DataGridColumnVisibility(rbtDec.IsChecked.Value, chkComprareFile.IsChecked.Value);
        }

        /// <summary>
        /// The confirmation text follows sCulture. On Yes, rows in the current tab's index range
        /// are first set to their defaults and marked red, then written to the drive and marked
        /// green. Any other answer leaves the rows and the drive unchanged.
        /// </summary>
        private void btRestoreToDefault_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult res= MessageBoxResult.None;
            switch (sCulture)
            {
                case "ko-KR":
                    res = MessageBox.Show("파라메터 초기화 하시겠습니까?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    break;
                case "zh-CN":
                    res = MessageBox.Show("要初始化参数吗？", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    break;
                default:
                    res = MessageBox.Show("Do you want to reset parameters?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    break;
            }
            if (res == MessageBoxResult.Yes)
            {
                ReWriteDefaultValue(sCurrentIndexFilterTab);
                WriteAllObjects(sCurrentIndexFilterTab, true);
            }
        }
        /// <summary>
        /// Re-shows the current group tab. This reapplies its filter, clears the search box and,
        /// when online, clears and re-reads that tab's values.
        /// </summary>
        private void btRefreshData_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(nCurrentIndexTab, Selected_Axis, null);
        }

        /// <summary>
        /// Loads each row's default into its value cells and marks the row red, but sends nothing;
        /// WriteAllObjects does the sending afterwards. A row is chosen when it is "rw", has a
        /// non-empty DefValue and its index starts with FilterTap, or, for family 4, with the
        /// shifted prefix NewTap.
        /// </summary>
        private void ReWriteDefaultValue(string FilterTap)
        {
            ushort usVal1 = 0, tmp_Index, usVal2 = 0;
            byte cVal1 = 0;
            uint ulVal = 0;
            bool val = false;
            string NewTap;

            // Builds the family-4 second-axis prefix by adding 8 to the two hex digits after "0x".
            // For example, "0x20" gives 0x20 + 8 = 0x28, so "0x28"; "0x278" takes "27" and gives
            // "0x2F". Prefixes shorter than four characters such as "0x6" stay unchanged. If the
            // two characters are not hex, h stays 0 and NewTap becomes "0x8".
            if (FilterTap.Length >= 4)
            {
                short h;
                bool bHex = short.TryParse(FilterTap.Substring(2, 2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out h);
                h += 8;
                NewTap = FilterTap.Substring(0, 2) + h.ToString("X");
            }
            else NewTap = FilterTap;
            for (ushort i = 0; i < listDs402.ObjList.Count; i++)
            {
                val = listDs402.ObjList[i].RW.Equals("rw") && !listDs402.ObjList[i].DefValue.Equals("") && (listDs402.ObjList[i].ObjecIndex.ToString().StartsWith(FilterTap)|| (nDrvFamily==4&& listDs402.ObjList[i].ObjecIndex.ToString().StartsWith(NewTap)));
                if (val)
                {
                    // WriteValueDecFromHex returns "" for REAL, STRING and BOOL, so such rows get
                    // an empty ValDec and WriteAllObjects then passes over them. For integer
                    // types, Convert with base 16 accepts the "0x" prefix; for example, INT
                    // "0xFFFF" becomes "-1".
                    listDs402.ObjList[i].ValDec = WriteValueDecFromHex(listDs402.ObjList[i].DefValue, listDs402.ObjList[i].DataType);
                    listDs402.ObjList[i].ValHex = listDs402.ObjList[i].DefValue;

                    listDs402.ObjList[i].ColorRes = Brushes.Red;
                }
            }
        }

        /// <summary>
        /// Sends the current ValDec of "rw" rows that have a value, choosing a byte, word or
        /// double-word SDO write by the type's width. With bWithFilter false, every such row is
        /// written regardless of index. With it true, the same prefix rule as ReWriteDefaultValue
        /// applies, including the family-4 NewTap.
        /// </summary>
        private void WriteAllObjects(string FilterTap, bool bWithFilter)
        {
            ushort usVal1 = 0, tmp_Index, usVal2 = 0;
            byte cVal1 = 0;
            uint ulVal = 0;
            bool val = false;
            string NewTap;

            // Same prefix shift as in ReWriteDefaultValue; for example, "0x21" gives "0x29".
            if (FilterTap.Length >= 4)
            {
                short h;
                bool bHex = short.TryParse(FilterTap.Substring(2, 2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out h);
                h += 8;
                NewTap = FilterTap.Substring(0, 2) + h.ToString("X");
            }
            else NewTap = FilterTap;

            for (ushort i = 0; i < listDs402.ObjList.Count; i++)
            {
                if(!bWithFilter)
                    val = listDs402.ObjList[i].RW.Equals("rw") && !listDs402.ObjList[i].ValDec.Equals("");
                else
                    val = listDs402.ObjList[i].RW.Equals("rw") && !listDs402.ObjList[i].ValDec.Equals("") && (listDs402.ObjList[i].ObjecIndex.ToString().StartsWith(FilterTap) || (nDrvFamily == 4 && listDs402.ObjList[i].ObjecIndex.ToString().StartsWith(NewTap)));
                if (val)
                {
                    // Turns the decimal text into a width of 1, 2 or 4 and the matching unsigned
                    // value. A text that does not fit the type throws from Convert here.
                    WriteValueFromDb(listDs402.ObjList[i].ValDec, listDs402.ObjList[i].DataType, out usVal1, out cVal1, out usVal2, out ulVal);

                    // The SDO index and subindex are parsed from the row strings after their "0x"
                    // prefix; for example, "0x2010" and "0xA" give 0x2010 and 10. A width of 0
                    // (REAL, STRING, BOOL) sends no write.
                    if (usVal1 == 1) msg.WriteSdoByte(Convert.ToUInt16(listDs402.ObjList[i].ObjecIndex.Substring(2), 16), Convert.ToByte(listDs402.ObjList[i].SubIndex.Substring(2), 16), cVal1);
                    else if (usVal1 == 2) msg.WriteSdoWord(Convert.ToUInt16(listDs402.ObjList[i].ObjecIndex.Substring(2), 16), Convert.ToByte(listDs402.ObjList[i].SubIndex.Substring(2), 16), usVal2);
                    else if (usVal1 == 4) msg.WriteSdoDWord(Convert.ToUInt16(listDs402.ObjList[i].ObjecIndex.Substring(2), 16), Convert.ToByte(listDs402.ObjList[i].SubIndex.Substring(2), 16), ulVal);
                    listDs402.ObjList[i].ColorRes = Brushes.Green;
                    // Blocks the calling thread for 50 ms after each row, so 30 rows hold the UI
                    // for about 1.5 seconds.
                    System.Threading.Thread.Sleep(50);
                }

            }
        }

        /// <summary>
        /// Sends one row with the Fixed* write calls, and only when the row is "rw" and has a
        /// non-empty ValDec. STRING and REAL are tested before the width checks because their width
        /// from WriteValueFromDb is 0.
        /// </summary>
        private void WriteSelectedObject(CiaDs402 ItemToWrite)
        {
            ushort usVal1 = 0, tmp_Index, usVal2 = 0;
            byte cVal1 = 0;
            uint ulVal = 0;
            
            if (ItemToWrite.RW.Equals("rw") && !ItemToWrite.ValDec.Equals(""))
            {
                WriteValueFromDb(ItemToWrite.ValDec, ItemToWrite.DataType, out usVal1, out cVal1, out usVal2, out ulVal);
                if (ItemToWrite.DataType.StartsWith("STRING"))
                {
                    char[] val = ItemToWrite.ValDec.ToCharArray();
                    msg.FixedWriteSdoArrByte(Convert.ToUInt16(ItemToWrite.ObjecIndex.Substring(2), 16), Convert.ToByte(ItemToWrite.SubIndex.Substring(2), 16), val);
                }
                else if (ItemToWrite.DataType=="REAL")
                {
                    // Convert.ToSingle parses with the current culture, the same culture
                    // decimal.ToString used when OnKeyDownHandlerDec normalised the text. A
                    // FormatException is not caught here; both callers wrap their REAL writes in a
                    // try block.
                    float floatVal = Convert.ToSingle(ItemToWrite.ValDec);
                    msg.FixedWriteSdoFloat(Convert.ToUInt16(ItemToWrite.ObjecIndex.Substring(2), 16), Convert.ToByte(ItemToWrite.SubIndex.Substring(2), 16), floatVal);
                }
                else if (usVal1 == 1) msg.FixedWriteSdoByte(Convert.ToUInt16(ItemToWrite.ObjecIndex.Substring(2), 16), Convert.ToByte(ItemToWrite.SubIndex.Substring(2), 16), cVal1);
                else if (usVal1 == 2) msg.FixedWriteSdoWord(Convert.ToUInt16(ItemToWrite.ObjecIndex.Substring(2), 16), Convert.ToByte(ItemToWrite.SubIndex.Substring(2), 16), usVal2);
                else if (usVal1 == 4) msg.FixedWriteSdoDWord(Convert.ToUInt16(ItemToWrite.ObjecIndex.Substring(2), 16), Convert.ToByte(ItemToWrite.SubIndex.Substring(2), 16), ulVal);
                // Green is set as soon as the request is built; the method does not wait for a
                // drive reply.
                ItemToWrite.ColorRes = Brushes.Green;
            }

        }

        private void btSaveEEPROM_Click(object sender, RoutedEventArgs e)
        {
            // Sends the same value as btSaveToEEPROM_Click, then blocks on a notice that
            // ShowAutoClosingMessageBox closes after 3000 ms. The caption " " is what the timer
            // searches for to find the box.
            msg.WriteSdoDWord(4112, 1, 0x65766173);
            switch (sCulture)
            {
                case "ko-KR":
                    ShowAutoClosingMessageBox("파라메터 저장하는 시간이 걸리며, 완료 후 메시지 박스는 자동으로 사라집니다.", " ", 3000);
                    break;
                case "zh-CN":
                    ShowAutoClosingMessageBox("请等待一段时间，参数保存后信息窗口会自动关闭.", " ", 3000);
                    break;
                default:
                    ShowAutoClosingMessageBox("Please wait a few second while saving parameters! This message box will disappear automatically.", " ", 3000);
                    break;
            }
        }

        /// <summary>
        /// Starts a one-shot timer, then shows a modal box that blocks the calling thread until it
        /// closes. When the timer fires on a thread-pool thread, it looks up a top-level window
        /// titled with caption and posts WM_CLOSE to it. If the user has already closed the box,
        /// the lookup finds nothing and nothing is posted. nWait is a short, so the longest wait is
        /// 32767 ms.
        /// </summary>
        public void ShowAutoClosingMessageBox(string message, string caption, short nWait)
        {
            System.Timers.Timer _Timer = new System.Timers.Timer(nWait) { AutoReset = false };
            _Timer.Elapsed += delegate {
                IntPtr _BoxWindow = FindWindowByCaption(IntPtr.Zero, caption);
                if (_BoxWindow.ToInt32() != 0)
                    PostMessage(_BoxWindow, 0x0010, 0, 0);
            };
            // The timer is started before Show, so the delay counts from just before the box
            // appears, not from when it is drawn.
            _Timer.Enabled = true;
            MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private void btRestoreEEPROM_Click(object sender, RoutedEventArgs e)
        {
            // Writes a fixed 32-bit value to index 0x1011, subindex 1, with no confirmation.
            msg.WriteSdoDWord(0x1011, 1, 0x64616F6C);
        }

        /// <summary>
        /// Queues a fixed read request for every row and then arms the backup. Replies arrive
        /// through CheckFrameUsb, which counts them and calls BackUpToFile once the last row has
        /// answered. The progress maximum gets 20 counts of headroom above the row count.
        /// </summary>
        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            ReadAllObjects();
            bBackupToFile = true;
            nCounterBackUpObject = 0;
            brBackUpParam.Maximum = listDs402.ObjList.Count + 20;
        }

        /// <summary>
        /// Writes one line per kept row, in the form index,subindex,name,ValDec, which is the same
        /// layout that btOpen_Click and btnCompareFile_Click read back. Rows are kept or dropped by
        /// index prefix depending on nDrvFamily. Cancelling the dialog writes nothing.
        /// </summary>
        private void BackUpToFile()
        {
            bool val = false;
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Text|*.txt|Csv |*.csv";
            dlg.Title = "Save Database Objects";

            // The grid filter changes before the dialog opens and stays after saving. It hides
            // rows under 0x1 and rows whose value equals the loaded comparison value. With no
            // comparison file loaded, FileValDec is "", so every row outside 0x1 that holds a
            // value stays visible.
            grpView.Filter = o => !((CiaDs402)o).ObjecIndex.StartsWith("0x1") && ((CiaDs402)o).ValDec != ((CiaDs402)o).FileValDec;

            try
            {
                if (dlg.ShowDialog() == true)
                {
                    if (dlg.FileName != "")
                    {
                        TextWriter Tex = new StreamWriter(dlg.FileName);
                        for (int i = 0; i < listDs402.ObjList.Count; i++)
                        {
                            val = false;
                            // Examples of excluded prefixes: family 16 drops 0x1 and 0x270;
                            // families 4, 13 and 17 also drop 0x2F0; families 14 and 18 add 0x370;
                            // family 15 adds 0x3F0. The default case drops all of 0x27, which also
                            // removes motor rows such as 0x2780.
                            switch (nDrvFamily)
                            {
                                case 16: if (!listDs402.ObjList[i].ObjecIndex.StartsWith("0x1") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x270")) { val = true; }
                                    break;
                                case 4:
                                case 13:
                                case 17:
                                    if (!listDs402.ObjList[i].ObjecIndex.StartsWith("0x1") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x270") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x2F0")) { val = true; }
                                    break;
                                case 14:
                                case 18:
                                    if (!listDs402.ObjList[i].ObjecIndex.StartsWith("0x1") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x270") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x2F0") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x370")) { val = true; }
                                    break;
                                case 15:
                                    if (!listDs402.ObjList[i].ObjecIndex.StartsWith("0x1") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x270") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x2F0") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x370") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x3F0")) { val = true; }
                                    break;
                                default: if (!listDs402.ObjList[i].ObjecIndex.StartsWith("0x1") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x27")) { val = true; }
                                    break;
                            }
                            if (val)
                            {
                                // Both branches write the same text. A REAL ValDec was formatted
                                // with the current culture and may hold a comma decimal separator,
                                // which turns the line into five comma fields; the readers rejoin
                                // fields four and five for that reason.
                                if (listDs402.ObjList[i].DataType == "REAL")   // float (micom)
                                {
                                    Tex.Write(listDs402.ObjList[i].ObjecIndex + "," + listDs402.ObjList[i].SubIndex + "," + listDs402.ObjList[i].Name + "," + listDs402.ObjList[i].ValDec);
                                    Tex.WriteLine();
                                }
                                else
                                {
                                    Tex.Write(listDs402.ObjList[i].ObjecIndex + "," + listDs402.ObjList[i].SubIndex + "," + listDs402.ObjList[i].Name + "," + listDs402.ObjList[i].ValDec);
                                    Tex.WriteLine();
                                }
                            }
                        }
                        Tex.Close();
                        lbProgress.Content = "File saved.";
                    }
                    else lbProgress.Content = "File not saved.";
                }
            }
            catch (IOException excpt)
            {
                System.Windows.Forms.MessageBox.Show(excpt.ToString());
            }
        }

        /// <summary>
        /// Restores parameters from a backup file. It first counts the file's lines for the
        /// progress bar. It then releases 0x240E and zeroes the deferred objects, and walks the
        /// lines, writing each accepted value through OnKeyDownHandlerDec and skipping protected,
        /// read-only and unknown entries. Deferred values and 0x240E are written last, and the grid
        /// filter for the current tab is then restored.
        /// </summary>
        private void btOpen_Click(object sender, RoutedEventArgs e)
        {
            // A restore is refused while the drive reports servo-on, before any dialog opens or
            // any write is sent.
            if (ParserFile.DriveEnable)
            {
                switch (sCulture)
                {
                    case "ko-KR":
                        MessageBox.Show("드라이브가 서보온 상태입니다. \n서보 오프 상태로 전환 후 사용하십시오.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                        break;
                    case "zh-CN":
                        MessageBox.Show("驱动器处于伺服开启状态. \n切换到伺服关闭状态后使.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                        break;
                    default:
                        MessageBox.Show("The drive is in servo-on state. \nUse it after switching to servo-off state.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                        break;
                }
                return;
            }

            MessageBoxResult mResult;

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Text|*.txt|Csv |*.csv";
            dlg.Title = "Read Database Objects";

            string sLine;
            uint ulVal = 0;
            bool bDisEnWrite = false;
            int temp_obj = 0, temp_val = 0, temp_num = 0, temp_end = 0;
            bool chk_temp_move_ena = false;

            try
            {
                if (listDs402 == null) return;

                if (dlg.ShowDialog() == true)
                {
                    if (dlg.FileName != "")
                    {
                        string sCurrentIndexFilterTab1;
                        // The first pass only counts lines, so Maximum starts as the line count.
                        // Every skipped line later takes one off, which leaves Maximum equal to
                        // the number of lines actually sent. For example, 100 lines with 12
                        // skipped give 88. CheckFrameUsb ends the restore when Value reaches
                        // Maximum. The status-bar timer is paused for the whole restore.
                        TextReader Tex = new StreamReader(dlg.FileName);
                        nCounterBackUpObject = 0;
                        bRestoreFromFile = true;
                        pStatusbar.DisableTimer();
                        brBackUpParam.Value = 0;
                        brBackUpParam.Maximum = 0;
                        
                        while (Tex.ReadLine() != null)
                        {
                            brBackUpParam.Maximum++;
                        }
                        Tex = new StreamReader(dlg.FileName);
                        // Before any file value is written, 0x240E is set to 0 and the deferred
                        // per-axis objects are zeroed, with their slots cleared.
                        RealeseWriteEEPROMSoon();
                        DisableOneParameter();
                        while ((sLine = Tex.ReadLine()) != null)
                        {
                            string[] item = sLine.Split(',');
                            // A line needs 4 or 5 comma fields. The whole restore stops at the
                            // first bad line, and the values written before it stay on the drive.
                            if(item.Length<4||item.Length>5)
                            {
                                bRestoreFromFile = false;
                                pStatusbar.EnableTimer();
                                switch (sCulture)
                                {
                                    case "ko-KR":
                                        MessageBox.Show("오류 파일 내용 : 형식에 맞지 않는 줄. \nObject : " + item[0]);
                                        break;
                                    case "zh-CN":
                                        MessageBox.Show("错误文件内容：行不符合格式. \nObject : " + item[0]);
                                        break;
                                    default:
                                        MessageBox.Show("Error File Content : No Correct line \nObject : " + item[0]);
                                        break;
                                }
                                return;
                            }
                            // A five-field line comes from a value with a comma decimal separator.
                            // For example, the fields 0x2500, 0x0, name, 1, 5 give item[3] =
                            // "1,5".
                            if (item.Length == 5)
                            {
                                item[3] = item[3] + "," + item[4];
                            }
                            // Linear scan matching the exact strings of index and subindex, such
                            // as "0x2010" and "0x0", so the file must use the spelling
                            // FillDataGrid produces: an uppercase hex subindex with a "0x" prefix.
                            for (int i = 0; i < listDs402.ObjList.Count; i++)
                            {
                                if (listDs402.ObjList[i].ObjecIndex.Equals(item[0]) && listDs402.ObjList[i].SubIndex.Equals(item[1]))
                                {
                                    string obj = listDs402.ObjList[i].ObjecIndex;
                                    string rw = listDs402.ObjList[i].RW;
                                    // Indices ending in 15, 16 and 17 within each axis range are
                                    // never restored. Families 4 and 13 cover two axes, 14 three,
                                    // 15 four, and the others only the 0x20 range. Each skip
                                    // lowers Maximum.
                                    if (nDrvFamily == 4||nDrvFamily==13)
                                    {
                                        if (listDs402.ObjList[i].ObjecIndex.Equals("0x2015")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x2016")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x2017")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x2815")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x2816")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x2817"))
                                        {
                                            brBackUpParam.Maximum--;
                                            break;
                                        }
                                    }
                                    else if (nDrvFamily == 14)
                                    {
                                        if (listDs402.ObjList[i].ObjecIndex.Equals("0x2015")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x2016")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x2017")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x2815")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x2816")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x2817")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x3015")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x3016")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x3017"))
                                        {
                                            brBackUpParam.Maximum--;
                                            break;
                                        }
                                    }
                                    else if (nDrvFamily == 15)
                                    {
                                        if (listDs402.ObjList[i].ObjecIndex.Equals("0x2015")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x2016")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x2017")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x2815")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x2816")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x2817")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x3015")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x3016")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x3017")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x3815")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x3816")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x3817"))
                                        {
                                            brBackUpParam.Maximum--;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (listDs402.ObjList[i].ObjecIndex.Equals("0x2015")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x2016")
                                            || listDs402.ObjList[i].ObjecIndex.Equals("0x2017"))
                                        {
                                            brBackUpParam.Maximum--;
                                            break;
                                        }
                                    }
                                    // Read-only rows, rows under 0x1, 0x27 or 0x2F, and lines with
                                    // an empty value are skipped, with some family exceptions. In
                                    // families 4, 5, 16 and 17, a non-empty value for an index
                                    // under 0x278 or 0x2F8 is still written, even when the row is
                                    // read-only. For example, "0x2780" with value "5" goes on to
                                    // the write, while "0x2700" is skipped. Families 14, 18 and 15
                                    // add 0x378 and 0x3F8 to those exceptions.
                                    if (listDs402.ObjList[i].RW.Equals("ro")
                                        || listDs402.ObjList[i].ObjecIndex.StartsWith("0x1")
                                        || listDs402.ObjList[i].ObjecIndex.StartsWith("0x27")
                                        || listDs402.ObjList[i].ObjecIndex.StartsWith("0x2F")
                                        || item[3].Equals(""))
                                    {
                                        if (nDrvFamily == 4||nDrvFamily==5||nDrvFamily==16||nDrvFamily==17)
                                        {
                                            if (item[3].Equals("") || (!listDs402.ObjList[i].ObjecIndex.StartsWith("0x278") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x2F8")))
                                            {
                                                brBackUpParam.Maximum--;
                                                break;
                                            }
                                        }
                                        else if (nDrvFamily == 14 || nDrvFamily == 18)
                                        {
                                            if (item[3].Equals("") || (!listDs402.ObjList[i].ObjecIndex.StartsWith("0x278") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x2F8") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x378")))
                                            {
                                                brBackUpParam.Maximum--;
                                                break;
                                            }
                                        }
                                        else if (nDrvFamily == 15)
                                        {
                                            if (item[3].Equals("") || (!listDs402.ObjList[i].ObjecIndex.StartsWith("0x278") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x2F8") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x378") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x3F8")))
                                            {
                                                brBackUpParam.Maximum--;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            brBackUpParam.Maximum--;
                                            break;
                                        }
                                    }
                                    else if (listDs402.ObjList[i].ObjecIndex.Equals("0x240E"))
                                    {
                                        temp_end = i;
                                        if (item[3].Equals("1"))
                                        {
                                            chk_temp_move_ena = true;
                                            break;
                                        }
                                        else
                                        {
                                            chk_temp_move_ena = false;
                                            break;
                                        }
                                    }
                                    else if (listDs402.ObjList[i].ObjecIndex.Equals("0x251A"))
                                    {
                                        temp_OneParameter[0].Index = 9498; temp_OneParameter[0].SubIdx = 0; temp_OneParameter[0].Obj_cnt = i; temp_OneParameter[0].Value = item[3];
                                        break;
                                    }
                                    else if (listDs402.ObjList[i].ObjecIndex.Equals("0x2D1A"))
                                    {
                                        temp_OneParameter[1].Index = 11546; temp_OneParameter[1].SubIdx = 0; temp_OneParameter[1].Obj_cnt = i; temp_OneParameter[1].Value = item[3];
                                        break;
                                    }
                                    else if (listDs402.ObjList[i].ObjecIndex.Equals("0x351A"))
                                    {
                                        temp_OneParameter[2].Index = 13594; temp_OneParameter[2].SubIdx = 0; temp_OneParameter[2].Obj_cnt = i; temp_OneParameter[2].Value = item[3];
                                        break;
                                    }
                                    else if (listDs402.ObjList[i].ObjecIndex.Equals("0x3D1A"))
                                    {
                                        temp_OneParameter[3].Index = 15642; temp_OneParameter[3].SubIdx = 0; temp_OneParameter[3].Obj_cnt = i; temp_OneParameter[3].Value = item[3];
                                        break;
                                    }
                                    // Guard for 0x211F and 0x2120 and their per-axis copies: a
                                    // non-zero file value is refused with a warning. Families 4,
                                    // 13, 14, 15, 17 and 18 refuse only while
                                    // CommManager.IsConnection is true; the default branch refuses
                                    // regardless of connection.
                                    bWriteDriveControlInput = true;
                                    switch (nDrvFamily)
                                    {
                                        case 4:
                                        case 13:
                                        case 17:
                                            if (listDs402.ObjList[i].ObjecIndex.Equals("0x211F")
                                                || listDs402.ObjList[i].ObjecIndex.Equals("0x2120") 
                                                || listDs402.ObjList[i].ObjecIndex.Equals("0x291F")
                                                || listDs402.ObjList[i].ObjecIndex.Equals("0x2920"))
                                            {
                                                if (item[3]!="0" && CommManager.IsConnection)
                                                {
                                                    bWriteDriveControlInput = false;
                                                }
                                            }
                                            break;
                                        case 14:
                                        case 18:
                                            if (listDs402.ObjList[i].ObjecIndex.Equals("0x211F")
                                                || listDs402.ObjList[i].ObjecIndex.Equals("0x2120")
                                                || listDs402.ObjList[i].ObjecIndex.Equals("0x291F")
                                                || listDs402.ObjList[i].ObjecIndex.Equals("0x2920")
                                                || listDs402.ObjList[i].ObjecIndex.Equals("0x311F")
                                                || listDs402.ObjList[i].ObjecIndex.Equals("0x3120"))
                                            {
                                                if (item[3] != "0" && CommManager.IsConnection)
                                                {
                                                    bWriteDriveControlInput = false;
                                                }
                                            }
                                            break;
                                        case 15:
                                            if (listDs402.ObjList[i].ObjecIndex.Equals("0x211F")
                                                || listDs402.ObjList[i].ObjecIndex.Equals("0x2120")
                                                || listDs402.ObjList[i].ObjecIndex.Equals("0x291F")
                                                || listDs402.ObjList[i].ObjecIndex.Equals("0x2920")
                                                || listDs402.ObjList[i].ObjecIndex.Equals("0x311F")
                                                || listDs402.ObjList[i].ObjecIndex.Equals("0x3120")
                                                || listDs402.ObjList[i].ObjecIndex.Equals("0x391F")
                                                || listDs402.ObjList[i].ObjecIndex.Equals("0x3920"))
                                            {
                                                if (item[3] != "0" && CommManager.IsConnection)
                                                {
                                                    bWriteDriveControlInput = false;
                                                }
                                            }
                                            break;
                                        default:
                                            if (listDs402.ObjList[i].ObjecIndex.Equals("0x211F")
                                                || listDs402.ObjList[i].ObjecIndex.Equals("0x2120"))
                                            {
                                                if (item[3] != "0")
                                                {
                                                    bWriteDriveControlInput = false;
                                                }
                                            }
                                            break;
                                    }

                                    if (!bWriteDriveControlInput)
                                    {
                                        switch (sCulture)
                                        {
                                            case "ko-KR":
                                                mResult = MessageBox.Show(item[0] +"(" +item[2] + ")의 값이 0이 아닙니다. \n\n설정 값에 따라 드라이브가 동작할 수 있습니다. \n해당 파라메터는 적용하지 않습니다.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                                                break;
                                            case "zh-CN":
                                                mResult = MessageBox.Show(item[0] + "(" + item[2] + ") 值不為 0。 \n\n驅動器可能會根據情況進行操作。 \n不應用該參數。", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                                                break;
                                            default:
                                                mResult = MessageBox.Show(item[0] + "(" + item[2] + "'s value is not 0. \n\nThe drive can operate according to the settings.. \nThis parameter is not applied.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                                                break;
                                        }
                                        // The box offers only OK, and on OK the line is skipped
                                        // and Maximum lowered, so the refused value is not
                                        // written.
                                        if (mResult == MessageBoxResult.OK)
                                        {
                                            brBackUpParam.Maximum--;
                                            break;
                                        }
                                        
                                    }

                                    // The write path sets the cell, then lets OnKeyDownHandlerDec
                                    // validate and send it. If validation fails, that handler adds
                                    // 1 to the progress value instead. Delay keeps the message
                                    // loop running for 20 ms between lines, which lets incoming
                                    // frames and UI updates be processed during the restore.
                                    listDs402.ObjList[i].ValDec = item[3];
                                    OnKeyDownHandlerDec(listDs402.GetElementAt(i));
                                    Delay(20);
                                    nCounterBackUpObject++;
                                    break;
                                }
                                // Reached only when the last row did not match, because a match on
                                // any row, including the last, leaves the loop with break first.
                                // An unknown entry lowers Maximum and is reported, and the restore
                                // continues.
                                if (i == listDs402.ObjList.Count - 1)
                                {
                                    brBackUpParam.Maximum--;
                                    switch (sCulture)
                                    {
                                        case "ko-KR":
                                            MessageBox.Show("파라메터 : " + item[0] + " 서브파라메터 : " + item[1] + " 데이터 베이스에서 찾을 수 없음.");
                                            break;
                                        case "zh-CN":
                                            MessageBox.Show("在参数 : " + item[0] + " 伺服参数 : " + item[1] + " Database上无法找出.");
                                            break;
                                        default:
                                            MessageBox.Show("Object : " + item[0] + " SubIndex : " + item[1] + " Not found in the xml file");
                                            break;
                                    }
                                }

                            }
                        }
                        // Deferred writes come after all others: first the per-axis objects held
                        // in temp_OneParameter, then 0x240E set to "1" when the file asked for it.
                        WriteBackUpOneParameter();
                        if (chk_temp_move_ena)
                        {
                            listDs402.ObjList[temp_end].ValDec = "1";
                            OnKeyDownHandlerDec(listDs402.GetElementAt(temp_end));
                        }
                        
                        Tex.Close();                        
                        // After binding, the filter is set again for the current tab. For family 4
                        // with tab prefix "0x20", rows starting "0x208" or "0x288" are shown;
                        // other families get a plain prefix filter on sCurrentIndexFilterTab.
                        AdjustColumn();
                        
                        if (sCurrentIndexFilterTab.Length >= 4)
                        {
                            short h;
                            bool bHex = short.TryParse(sCurrentIndexFilterTab.Substring(2, 2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out h);
                            h += 8;
                            sCurrentIndexFilterTab1 = sCurrentIndexFilterTab.Substring(0, 2) + h.ToString("X");
                        }
                        else sCurrentIndexFilterTab1 = sCurrentIndexFilterTab;
                        if(nDrvFamily==4)
                            grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith(sCurrentIndexFilterTab+"8") |((CiaDs402)o).ObjecIndex.StartsWith(sCurrentIndexFilterTab1+"8");
                        else
                            grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith(sCurrentIndexFilterTab);
                    }
                }
            }
            catch (IOException excpt)
            {
                System.Windows.Forms.MessageBox.Show(excpt.ToString());
            }
        }

        /// <summary>
        /// Loads a backup-format file as comparison data. Every row with matching index and
        /// subindex gets the file value in FileValDec and its hex form in FileValHex; there is no
        /// break, so duplicate rows all receive it. Afterwards only the rows visible in the current
        /// view are recoloured. Filtered-out rows are recoloured later, when SetTypeValueToDb
        /// refreshes them with the compare box checked.
        /// </summary>
        private void btnCompareFile_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult mResult;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Text|*.txt|Csv |*.csv";
            dlg.Title = "Load Comparison File";

            string sLine;
            uint ulVal = 0;
            try
            {
                if (listDs402 == null) return;

                if (dlg.ShowDialog() == true)
                {
                    if (dlg.FileName != null && dlg.FileName != "")
                    {
                        // The path label is set before reading, so it still shows the file when a
                        // bad line stops the load part way.
                        lbComparisonFilePath.Content = dlg.FileName;
                        TextReader Tex = new StreamReader(dlg.FileName);
                        
                        while ((sLine = Tex.ReadLine()) != null)
                        {
                            string[] item = sLine.Split(',');
                            // A malformed line stops the load. Values from earlier lines stay in
                            // the rows, but no row is recoloured.
                            if (item.Length < 4 || item.Length > 5)
                            {
                                switch (sCulture)
                                {
                                    case "ko-KR":
                                        MessageBox.Show("오류 파일 내용 : 형식에 맞지 않는 줄. \nObject : " + item[0]);
                                        break;
                                    case "zh-CN":
                                        MessageBox.Show("错误文件内容：行不符合格式. \nObject : " + item[0]);
                                        break;
                                    default:
                                        MessageBox.Show("Error File Content : No Correct line \nObject : " + item[0]);
                                        break;
                                }
                                return;
                            }
                            if (item.Length == 5)
                            {
                                item[3] = item[3] + "," + item[4];
                            }
                            for (int i = 0; i < listDs402.ObjList.Count; i++)
                            {
                                if (listDs402.ObjList[i].ObjecIndex == item[0] && listDs402.ObjList[i].SubIndex == item[1])
                                {
                                    listDs402.ObjList[i].FileValDec = item[3];
                                    // ConvertDecToHex produces the same "0x" plus uppercase-hex
                                    // format SetTypeValueToDb stores, so CompareDataAndFile can
                                    // compare the strings directly. For example, INT "-1" becomes
                                    // "0xFFFF".
                                    listDs402.ObjList[i].FileValHex = ConvertDecToHex(listDs402.ObjList[i].FileValDec, listDs402.ObjList[i].DataType);
                                }
                            }
                        }
                        Tex.Close();
                        foreach (var lstObj in grpView)
                        {
                            CompareDataAndFile((CiaDs402)lstObj);
                        }
                    }
                }
            }
            catch (IOException excpt)
            {
                System.Windows.Forms.MessageBox.Show(excpt.ToString());
            }
        }

        /// <summary>
        /// Writes the per-axis values that btOpen_Click held back, one slot for families 12 and 16,
        /// two for 13 and 17, three for 14 and 18, and four for 15. A slot whose Index is 0 was not
        /// found in the file and is passed over. Each value goes through OnKeyDownHandlerDec, so it
        /// is range-checked like any other restored value. Families not listed write none of the
        /// stored values.
        /// </summary>
        private void WriteBackUpOneParameter()
        {
            switch (nDrvFamily)
            {
                case 12:
                case 16:
                    if (temp_OneParameter[0].Index != 0)
                    {
                        listDs402.ObjList[temp_OneParameter[0].Obj_cnt].ValDec = temp_OneParameter[0].Value;
                        OnKeyDownHandlerDec(listDs402.GetElementAt(temp_OneParameter[0].Obj_cnt));
                    }
                    break;
                case 13:
                case 17:
                    for (int i = 0; i < 2; i++)
                    {
                        if (temp_OneParameter[i].Index != 0)
                        {
                            listDs402.ObjList[temp_OneParameter[i].Obj_cnt].ValDec = temp_OneParameter[i].Value;
                            OnKeyDownHandlerDec(listDs402.GetElementAt(temp_OneParameter[i].Obj_cnt));
                        }
                    }
                    break;
                case 14:
                case 18:
                    for (int i = 0; i < 3; i++)
                    {
                        if (temp_OneParameter[i].Index != 0)
                        {
                            listDs402.ObjList[temp_OneParameter[i].Obj_cnt].ValDec = temp_OneParameter[i].Value;
                            OnKeyDownHandlerDec(listDs402.GetElementAt(temp_OneParameter[i].Obj_cnt));
                        }
                    }
                    break;
                case 15:
                    for (int i = 0; i < 4; i++)
                    {
                        if (temp_OneParameter[i].Index != 0)
                        {
                            listDs402.ObjList[temp_OneParameter[i].Obj_cnt].ValDec = temp_OneParameter[i].Value;
                            OnKeyDownHandlerDec(listDs402.GetElementAt(temp_OneParameter[i].Obj_cnt));
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes 0 to 0x251A and its per-axis copies for the current family's axis count, the same
        /// grouping as WriteBackUpOneParameter. The loop after the switch clears all four slots for
        /// every family, so values from an earlier restore cannot be replayed.
        /// </summary>
        private void DisableOneParameter()
        {
            switch (nDrvFamily)
            {
                case 12:
                case 16:
                    msg.WriteSdoWord(0x251A, 0, 0);
                    break;
                case 13:
                case 17:
                    msg.WriteSdoWord(0x251A, 0, 0);
                    msg.WriteSdoWord(0x2D1A, 0, 0);
                    break;
                case 14:
                case 18:
                    msg.WriteSdoWord(0x251A, 0, 0);
                    msg.WriteSdoWord(0x2D1A, 0, 0);
                    msg.WriteSdoWord(0x351A, 0, 0);
                    break;
                case 15:
                    msg.WriteSdoWord(0x251A, 0, 0);
                    msg.WriteSdoWord(0x2D1A, 0, 0);
                    msg.WriteSdoWord(0x351A, 0, 0);
                    msg.WriteSdoWord(0x3D1A, 0, 0);
                    break;
            }
            for (int i = 0; i < temp_OneParameter.Length; i++)
            {
                temp_OneParameter[i].Index = 0;
                temp_OneParameter[i].Obj_cnt = 0;
                temp_OneParameter[i].SubIdx = 0;
                temp_OneParameter[i].Value = "";
            }
        }

        /// <summary>
        /// Return sends the edited row, using the decimal or hex handler according to the visible
        /// column. Any other key marks the row red and leaves bUpdateParameter false, so drive
        /// replies do not overwrite rows while the user is typing.
        /// </summary>
        private void dBase_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bUpdateParameter = false;
            int int_col = 0;
            int_col = dBase.CurrentColumn.DisplayIndex;
            CiaDs402 item = (CiaDs402)dBase.CurrentCell.Item;

            if (e.Key == Key.Return)
            {
                if (int_col == (int)Col.VALUE) OnKeyDownHandlerDec(item);
                else if (int_col == (int)Col.VALUEHEX) OnKeyDownHandlerHex(item);
                // Set after the handler so that the read-back requests a rejected entry sends are
                // stored into the row when their replies arrive.
                bUpdateParameter = true;
                if (chkComprareFile.IsChecked == true) CompareDataAndFile(item);
            }
            else item.ColorRes = Brushes.Red;
        }

        /// <summary>
        /// Validates a value typed in the hex column and, when accepted, fills ValDec with its
        /// decimal form and sends the row. Each rejection clears both cells, shows a warning
        /// captioned with the object, and queues a read of the drive's value so the cell is
        /// refilled from the reply. The parse type follows DataType, and signed types read the hex
        /// digits as two's complement.
        /// </summary>
        private void OnKeyDownHandlerHex(CiaDs402 item)
        {
            if (item.RW.Equals("rw"))
            {
                string val = item.ValHex;
                string min = item.MinHex;
                string max = item.MaxHex;
                // Caption text such as "0x2010:01" for subindex "0x1"; a subindex "0xA" gives
                // "0x2010:0A" and "0x10" gives "0x2010:010".
                string IndxSubIndex = item.ObjecIndex.ToString() + ":0" + item.SubIndex.Substring(2);

                // Every non-STRING value must carry the "0x" prefix, because later steps cut the
                // first two characters before parsing.
                if (!val.StartsWith("0x") && !item.DataType.StartsWith("STRING"))
                {
                    item.ValDec = "";
                    item.ValHex = "";
                    switch (sCulture)
                    {
                        case "ko-KR":
                            MessageBox.Show("16진수는 0x 형식으로 설정하십시오.", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                            break;
                        case "zh-CN":
                            MessageBox.Show("16位数要以0x格式设定.", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                            break;
                        default:
                            MessageBox.Show("Hex decimal value need to start with 0x", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                            break;
                    }
                }
                else if (item.DataType.StartsWith("STRING"))
                {
                    item.ValDec = item.ValHex;
                    WriteSelectedObject(item);
                }
                else if(item.DataType.Equals("REAL"))
                {
                    try
                    {
                        item.ValDec = item.ValHex;
                        // The parse only checks the text. NumberStyles.AllowDecimalPoint alone
                        // accepts digits with an optional point, so "1.5" passes, while a sign or
                        // exponent such as "-1.5" throws and ends in the catch message without
                        // sending anything.
                        float.Parse(item.ValDec, System.Globalization.NumberStyles.AllowDecimalPoint);
                        WriteSelectedObject(item);
                    }
                    catch
                    {
                        MessageBox.Show(ParserFile.MsgError(0));
                        return;
                    }
                }
                else if (item.DataType.Equals("UINT"))
                {
                    // Pre-check with the same type; for example, "0x1FFFF" does not fit a ushort,
                    // so GetValueConvHex returns "" and the entry is rejected. The return keeps
                    // the later parse from running.
                    if (GetValueConvHex<ushort>(val.Substring(2), System.Globalization.NumberStyles.HexNumber, null).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        return;
                    }
                    ushort usVal;
                    bool parsed = ushort.TryParse(val.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out usVal);
                    if (parsed)
                    {
                        // MinHex and MaxHex are parsed the same way after their prefix, and the
                        // range is inclusive. For example, with min "0x0" and max "0x3E8", the
                        // entry "0x3E9" gives 1001 and is rejected.
                        ushort usMin = ushort.Parse(min.Substring(2), System.Globalization.NumberStyles.HexNumber);
                        ushort usMax = ushort.Parse(max.Substring(2), System.Globalization.NumberStyles.HexNumber);
                        if (usVal >= usMin && usVal <= usMax)
                        {
                            // The decimal text is what WriteSelectedObject sends; for example,
                            // "0x64" becomes "100".
                            item.ValDec = Convert.ToString(usVal);
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "ko-KR":
                                    MessageBox.Show("최소/최대 값을 벗어난 값입니다!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                case "zh-CN":
                                    MessageBox.Show("此数据超过了最少/最大值!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                default:
                                    MessageBox.Show("Out of min/max range!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                    }


                }
                else if (item.DataType.Equals("INT"))
                {
                    // short hex parsing reads the digits as two's complement: "0xFFFF" gives -1
                    // and "0x8000" gives -32768, and min and max are read the same way before the
                    // comparison.
                    if (GetValueConvHex<ushort>(val.Substring(2), System.Globalization.NumberStyles.HexNumber, null).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        return;
                    }
                    short tmp_Val;
                    bool parsed = short.TryParse(val.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out tmp_Val);
                    if (parsed)
                    {
                        short sMin = short.Parse(min.Substring(2), System.Globalization.NumberStyles.HexNumber);
                        short sMax = short.Parse(max.Substring(2), System.Globalization.NumberStyles.HexNumber);
                        if (tmp_Val >= sMin && tmp_Val <= sMax)
                        {
                            item.ValDec = Convert.ToString(tmp_Val);
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "ko-KR":
                                    MessageBox.Show("최소/최대 값을 벗어난 값입니다.", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                case "zh-CN":
                                    MessageBox.Show("此数据超过了最少/最大值.", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                default:
                                    MessageBox.Show("Out of min/max range!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                    }
                }
                else if (item.DataType.Equals("DINT"))
                {
                    // int hex parsing is signed: "0xFFFFFFFF" gives -1 and is checked against the
                    // signed bounds.
                    if (GetValueConvHex<int>(val.Substring(2), System.Globalization.NumberStyles.HexNumber, null).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        return;
                    }
                    int tmp_Val;
                    bool parsed = int.TryParse(val.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out tmp_Val);
                    if (parsed)
                    {
                        int sMin = int.Parse(min.Substring(2), System.Globalization.NumberStyles.HexNumber);
                        int sMax = int.Parse(max.Substring(2), System.Globalization.NumberStyles.HexNumber);
                        if (tmp_Val >= sMin && tmp_Val <= sMax)
                        {
                            item.ValDec = Convert.ToString(tmp_Val);
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "ko-KR":
                                    MessageBox.Show("최소/최대 값을 벗어난 값입니다!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                case "zh-CN":
                                    MessageBox.Show("此数据超过了最少/最大值!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                default:
                                    MessageBox.Show("Out of min/max range!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                    }
                }
                else if (item.DataType.Equals("UDINT"))
                {
                    // uint hex parsing keeps the full unsigned range: "0xFFFFFFFF" gives
                    // 4294967295.
                    if (GetValueConvHex<uint>(val.Substring(2), System.Globalization.NumberStyles.HexNumber, null).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        return;
                    }
                    uint tmp_Val;
                    bool parsed = uint.TryParse(val.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out tmp_Val);
                    if (parsed)
                    {
                        uint sMin = uint.Parse(min.Substring(2), System.Globalization.NumberStyles.HexNumber);
                        uint sMax = uint.Parse(max.Substring(2), System.Globalization.NumberStyles.HexNumber);
                        if (tmp_Val >= sMin && tmp_Val <= sMax)
                        {
                            item.ValDec = Convert.ToString(tmp_Val);
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "ko-KR":
                                    MessageBox.Show("최소/최대 값을 벗어난 값입니다!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                case "zh-CN":
                                    MessageBox.Show("此数据超过了最少/最大值!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                default:
                                    MessageBox.Show("Out of min/max range!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                    }
                }
                else if (item.DataType.Equals("BYTE") || item.DataType.Equals("USINT"))
                {
                    // BYTE and USINT share the byte parse, so "0x100" fails the pre-check and
                    // "0xFF" gives 255.
                    if (GetValueConvHex<byte>(val.Substring(2), System.Globalization.NumberStyles.HexNumber, null).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        return;
                    }
                    byte tmp_Val;
                    bool parsed = byte.TryParse(val.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out tmp_Val);
                    if (parsed)
                    {
                        byte sMin = byte.Parse(min.Substring(2), System.Globalization.NumberStyles.HexNumber);
                        byte sMax = byte.Parse(max.Substring(2), System.Globalization.NumberStyles.HexNumber);
                        if (tmp_Val >= sMin && tmp_Val <= sMax)
                        {
                            item.ValDec = Convert.ToString(tmp_Val);
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "ko-KR":
                                    MessageBox.Show("최소/최대 값을 벗어난 값입니다!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                case "zh-CN":
                                    MessageBox.Show("此数据超过了最少/最大值!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                default:
                                    MessageBox.Show("Out of min/max range!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                    }

                }
                else if (item.DataType.Equals("SINT"))
                {
                    // sbyte hex parsing is signed: "0x80" gives -128 and "0x7F" gives 127.
                    if (GetValueConvHex<sbyte>(val.Substring(2), System.Globalization.NumberStyles.HexNumber, null).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        return;
                    }
                    sbyte tmp_Val;
                    bool parsed = sbyte.TryParse(val.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out tmp_Val);
                    if (parsed)
                    {
                        sbyte sMin = sbyte.Parse(min.Substring(2), System.Globalization.NumberStyles.HexNumber);
                        sbyte sMax = sbyte.Parse(max.Substring(2), System.Globalization.NumberStyles.HexNumber);
                        if (tmp_Val >= sMin && tmp_Val <= sMax)
                        {
                            item.ValDec = Convert.ToString(tmp_Val);
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "ko-KR":
                                    MessageBox.Show("최소/최대 값을 벗어난 값입니다!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                case "zh-CN":
                                    MessageBox.Show("此数据超过了最少/最大值!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                default:
                                    MessageBox.Show("Out of min/max range!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                    }
                }
            }
        }
        /// <summary>
        /// Validates a value in the decimal column, fills ValHex with "0x" plus uppercase hex when
        /// it is accepted, and sends the row. A file restore calls it for each line. For that
        /// reason, integer rejections also add 1 to the progress bar, which keeps a rejected line
        /// counted toward the restore total. A rejection clears both cells, warns, and queues a
        /// read so the drive value comes back into the row.
        /// </summary>
        private void OnKeyDownHandlerDec(CiaDs402 item)
        {
            if (item.RW.Equals("rw"))
            {
                string val = item.ValDec;
                string min = item.MinDec;
                string max = item.MaxDec;
                string IndxSubIndex = item.ObjecIndex.ToString() + ":0" + item.SubIndex.Substring(2);

                // STRING rows are sent here. The REAL test below is a separate if, and no branch
                // of the integer chain matches a STRING type, so nothing else runs for them.
                if (item.DataType.StartsWith("STRING"))
                {
                    item.ValHex = item.ValDec;
                    WriteSelectedObject(item);
                }
                if (item.DataType.Equals("REAL"))
                {
                    try
                    {
                        System.Globalization.CultureInfo enUS;
                        String fVal = item.ValDec;
                        decimal floatVal;
                        // The parse culture depends on the text: a comma selects fr-FR, where
                        // comma is the decimal separator, and anything else selects ko-KR, where
                        // it is a point. For example, "1,5" and "1.5" both give 1.5. A text
                        // neither culture parses leaves floatVal at 0, and "0" is what gets stored
                        // and sent.
                        if (item.ValDec.Contains(","))
                        {
                            enUS = new System.Globalization.CultureInfo("fr-FR");
                            decimal.TryParse(item.ValDec, System.Globalization.NumberStyles.Any, enUS, out floatVal);
                        }
                        else
                        {
                            enUS = new System.Globalization.CultureInfo("ko-KR");
                            decimal.TryParse(item.ValDec, System.Globalization.NumberStyles.Any, enUS, out floatVal);
                        }
                        // decimal.ToString formats with the current culture, so the stored text
                        // may use a comma. WriteSelectedObject parses it back with the same
                        // culture.
                        item.ValDec = floatVal.ToString();

                        item.ValHex = item.ValDec;
                        WriteSelectedObject(item);
                    }
                    catch
                    {
                        MessageBox.Show(ParserFile.MsgError(0));
                        return;
                    }
                }
                else if (item.DataType.Equals("UINT"))
                {
                    // Pre-check with the row's type: "70000" or "-1" do not fit a ushort, so ""
                    // comes back and the entry is rejected.
                    if (GetValueConv<ushort>(val).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                        return;
                    }
                    ushort usVal;
                    bool parsed = ushort.TryParse(val, out usVal);
                    if (parsed)
                    {
                        // MinDec and MaxDec are parsed without a try block, so every UINT row
                        // needs numeric bound texts; FillDataGrid supplies them through
                        // SetDecValueToDb.
                        ushort usMin = ushort.Parse(min);
                        ushort usMax = ushort.Parse(max);
                        if (usVal >= usMin && usVal <= usMax)
                        {
                            // Accepted values become "0x" plus uppercase hex; for example, 255
                            // becomes "0xFF".
                            item.ValHex = "0x" + usVal.ToString("X");
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "ko-KR":
                                    MessageBox.Show("최소/최대 값을 벗어난 값입니다!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                case "zh-CN":
                                    MessageBox.Show("此数据超过了最少/最大值!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                default:
                                    MessageBox.Show("Out of min/max range!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            brBackUpParam.Value += 1;
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                    }
                }
                else if (item.DataType.Equals("INT"))
                {
                    // The INT branch shows English warnings whatever sCulture is. An accepted "-1"
                    // becomes ValHex "0xFFFF" through short formatting.
                    if (GetValueConv<short>(val).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                        return;
                    }
                    short tmp_Val;
                    bool parsed = short.TryParse(val, out tmp_Val);
                    if (parsed)
                    {
                        short sMin = short.Parse(min);
                        short sMax = short.Parse(max);
                        if (tmp_Val >= sMin && tmp_Val <= sMax)
                        {
                            item.ValHex = "0x" + tmp_Val.ToString("X");
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            MessageBox.Show("Out of min/max range!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            brBackUpParam.Value += 1;
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                    }

                }
                else if (item.DataType.Equals("DINT"))
                {
                    // An accepted "-1" becomes "0xFFFFFFFF", and an entry beyond the int range
                    // fails the pre-check.
                    if (GetValueConv<int>(val).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                        return;
                    }
                    int tmp_Val;
                    bool parsed = int.TryParse(val, out tmp_Val);
                    if (parsed)
                    {
                        int sMin = int.Parse(min);
                        int sMax = int.Parse(max);
                        if (tmp_Val >= sMin && tmp_Val <= sMax)
                        {
                            item.ValHex = "0x" + tmp_Val.ToString("X");
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "ko-KR":
                                    MessageBox.Show("최소/최대 값을 벗어난 값입니다!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                case "zh-CN":
                                    MessageBox.Show("此数据超过了最少/最大值!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                default:
                                    MessageBox.Show("Out of min/max range!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            brBackUpParam.Value += 1;
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                    }

                }
                else if (item.DataType.Equals("UDINT"))
                {
                    // A negative entry or one above 4294967295 fails the pre-check for uint.
                    if (GetValueConv<uint>(val).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                        return;
                    }
                    uint tmp_Val;
                    bool parsed = uint.TryParse(val, out tmp_Val);
                    if (parsed)
                    {
                        uint sMin = uint.Parse(min);
                        uint sMax = uint.Parse(max);
                        if (tmp_Val >= sMin && tmp_Val <= sMax)
                        {
                            item.ValHex = "0x" + tmp_Val.ToString("X");
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "ko-KR":
                                    MessageBox.Show("최소/최대 값을 벗어난 값입니다!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                case "zh-CN":
                                    MessageBox.Show("此数据超过了最少/最大值!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                default:
                                    MessageBox.Show("Out of min/max range!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            brBackUpParam.Value += 1;
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                    }
                }
                else if (item.DataType.Equals("BYTE") || item.DataType.Equals("USINT"))
                {
                    // "256" fails the byte pre-check, while "255" becomes "0xFF".
                    if (GetValueConv<byte>(val).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                        return;
                    }
                    byte tmp_Val;
                    bool parsed = byte.TryParse(val, out tmp_Val);
                    if (parsed)
                    {
                        byte sMin = byte.Parse(min);
                        byte sMax = byte.Parse(max);
                        if (tmp_Val >= sMin && tmp_Val <= sMax)
                        {
                            item.ValHex = "0x" + tmp_Val.ToString("X");
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "ko-KR":
                                    MessageBox.Show("최소/최대 값을 벗어난 값입니다!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                case "zh-CN":
                                    MessageBox.Show("此数据超过了最少/最大值!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                default:
                                    MessageBox.Show("Out of min/max range!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            brBackUpParam.Value += 1;
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                    }
                }
                else if (item.DataType.Equals("SINT"))
                {
                    // An accepted "-128" becomes "0x80", because sbyte formats in two's
                    // complement.
                    if (GetValueConv<sbyte>(val).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                        return;
                    }
                    sbyte tmp_Val;
                    bool parsed = sbyte.TryParse(val, out tmp_Val);
                    if (parsed)
                    {
                        sbyte sMin = sbyte.Parse(min);
                        sbyte sMax = sbyte.Parse(max);
                        if (tmp_Val >= sMin && tmp_Val <= sMax)
                        {
                            item.ValHex = "0x" + tmp_Val.ToString("X");
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "ko-KR":
                                    MessageBox.Show("최소/최대 값을 벗어난 값입니다!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                case "zh-CN":
                                    MessageBox.Show("此数据超过了最少/最大值!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                default:
                                    MessageBox.Show("Out of min/max range!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            brBackUpParam.Value += 1;
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            default:
                                MessageBox.Show("Check data type!", IndxSubIndex, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                    }
                }
            }

        }

        /// <summary>
        /// Turns decimal text into the hex form used in the grid, for comparison-file values. A
        /// number that does not parse for the type leaves 0 and gives "0x0". REAL returns decimal
        /// text parsed as in OnKeyDownHandlerDec, and STRING returns the text unchanged. BOOL and
        /// other unknown types return "".
        /// </summary>
        private string ConvertDecToHex(string strValue, string strType)
        {
            string strResult = "";

            if (strType.StartsWith("STRING"))
            {
                strResult = strValue;
            }
            if (strType.Equals("REAL"))
            {
                try
                {
                    System.Globalization.CultureInfo enUS;
                    String fVal = strValue;
                    decimal floatVal;
                    if (strValue.Contains(","))
                    {
                        enUS = new System.Globalization.CultureInfo("fr-FR");
                        decimal.TryParse(strValue, System.Globalization.NumberStyles.Any, enUS, out floatVal);
                    }
                    else
                    {
                        enUS = new System.Globalization.CultureInfo("ko-KR");
                        decimal.TryParse(strValue, System.Globalization.NumberStyles.Any, enUS, out floatVal);
                    }
                    strResult = floatVal.ToString();
                }
                catch
                {
                    MessageBox.Show(ParserFile.MsgError(0));
                }
            }
            else if (strType.Equals("UINT"))
            {
                ushort usVal;
                bool parsed = ushort.TryParse(strValue, out usVal);
                // For example, UINT "1000" gives "0x3E8", and SINT "-1" gives "0xFF".
                strResult = "0x" + usVal.ToString("X");

            }
            else if (strType.Equals("INT"))
            {
                short tmp_Val;
                bool parsed = short.TryParse(strValue, out tmp_Val);
                strResult = "0x" + tmp_Val.ToString("X");
            }
            else if (strType.Equals("DINT"))
            {
                int tmp_Val;
                bool parsed = int.TryParse(strValue, out tmp_Val);
                strResult = "0x" + tmp_Val.ToString("X");
            }
            else if (strType.Equals("UDINT"))
            {
                uint tmp_Val;
                bool parsed = uint.TryParse(strValue, out tmp_Val);
                strResult = "0x" + tmp_Val.ToString("X");
            }
            else if (strType.Equals("BYTE") || strType.Equals("USINT"))
            {
                byte tmp_Val;
                bool parsed = byte.TryParse(strValue, out tmp_Val);
                strResult = "0x" + tmp_Val.ToString("X");
            }
            else if (strType.Equals("SINT"))
            {
                sbyte tmp_Val;
                bool parsed = sbyte.TryParse(strValue, out tmp_Val);
                strResult = "0x" + tmp_Val.ToString("X");
            }

            return strResult;
        }

        /// <summary>
        /// Checks whether s parses as T by finding T's static TryParse(string, out T) through
        /// reflection. It returns the parsed value as text, or "" on failure, which is why callers
        /// test the result with Equals(""). A T without that overload throws
        /// InvalidOperationException.
        /// </summary>
        private string GetValueConv<T>(string s)
        {
            var parseMethod = typeof(T).GetMethod(
                "TryParse", new Type[] { typeof(string), typeof(T).MakeByRefType() });
            if (parseMethod == null) throw new InvalidOperationException();
            T retVal = default(T);
            // Reflection writes the out parameter back into convParms[1], so the parsed value is
            // read from the array, not from retVal.
            object[] convParms = new object[] { s, retVal };
            object convSuccessObj = parseMethod.Invoke(null, convParms);

            var convSuccess = (convSuccessObj is bool) && (bool)convSuccessObj;
            if (convSuccess)
            {
                retVal = (T)convParms[1];
                return retVal.ToString();
            }
            else
                return "";
        }

        /// <summary>
        /// Same as GetValueConv but calls TryParse(string, NumberStyles, IFormatProvider, out T),
        /// so hex digits can be checked. The parsed value sits in convParms[3]. A null provider
        /// makes TryParse use the current culture.
        /// </summary>
        private string GetValueConvHex<T>(string s, System.Globalization.NumberStyles style, IFormatProvider provider)
        {
            var parseMethod = typeof(T).GetMethod(
                "TryParse", new Type[] { typeof(string), typeof(System.Globalization.NumberStyles), typeof(IFormatProvider), typeof(T).MakeByRefType() });
            if (parseMethod == null) throw new InvalidOperationException();
            T retVal = default(T);
            object[] convParms = new object[] { s, style, provider, retVal };
            object convSuccessObj = parseMethod.Invoke(null, convParms);

            var convSuccess = (convSuccessObj is bool) && (bool)convSuccessObj;
            if (convSuccess)
            {
                retVal = (T)convParms[3];
                return retVal.ToString();
            }
            else
                return "";
        }

        /// <summary>
        /// Clears and re-reads every row whose lowercased index or name contains filter, using the
        /// search read call. The filter is compared as given, so letters in it match only when they
        /// are lowercase. The non-short-circuit | evaluates both tests for each row.
        /// </summary>
        private void ReadSearchParameters(string filter)
        {
            for (int i = 0; i < listDs402.ObjList.Count; i++)
            {
                string obj = listDs402.ObjList[i].ObjecIndex;
                bool value1 = obj.Contains(filter);
                if (listDs402.ObjList[i].ObjecIndex.ToLower().Contains(filter)
                    | listDs402.ObjList[i].Name.ToLower().Contains(filter))
                {
                    listDs402.ObjList[i].ValDec = listDs402.ObjList[i].ValHex = "";
                    msg.SearchReadSdoWordLen(Convert.ToUInt16(listDs402.ObjList[i].ObjecIndex.Substring(2), 16), Convert.ToByte(listDs402.ObjList[i].SubIndex.Substring(2), 16), GetNumberOfBytes(listDs402.ObjList[i].DataType));
                }
            }
        }

        /// <summary>
        /// Requests the drive value for every row whose index starts with filter, clearing its
        /// cells first so stale values do not stay on screen until the reply arrives. Nothing is
        /// sent while offline.
        /// </summary>
        private void ReadTabsParameter(string filter, ushort nAxis)
        {
            if (!bOnline) return;
            for (int i = 0; i < listDs402.ObjList.Count; i++)
            {
                if (listDs402.ObjList[i].ObjecIndex.StartsWith(filter))
                {
                    listDs402.ObjList[i].ValDec = listDs402.ObjList[i].ValHex = "";
                    msg.ReadSdoWordLen(Convert.ToUInt16(listDs402.ObjList[i].ObjecIndex.Substring(2), 16), Convert.ToByte(listDs402.ObjList[i].SubIndex.Substring(2), 16), GetNumberOfBytes(listDs402.ObjList[i].DataType));
                }
            }
        }

        /// <summary>
        /// Queues a fixed read for every row, without the online check; btSave_Click relies on the
        /// replies to complete a backup.
        /// </summary>
        private void ReadAllObjects()
        {
            for (int i = 0; i < listDs402.ObjList.Count; i++)
            {
                msg.FixedReadSdoWordLen(Convert.ToUInt16(listDs402.ObjList[i].ObjecIndex.Substring(2), 16), Convert.ToByte(listDs402.ObjList[i].SubIndex.Substring(2), 16), GetNumberOfBytes(listDs402.ObjList[i].DataType));
            }
            
        }

        /// <summary>
        /// Replaces all rows with those built from objList1 and marks the object list as loaded,
        /// which lets ShowRowsParameters work. The first call binds the grid and creates grpView.
        /// When the panel is active, tab 0 is shown and read.
        /// </summary>
        public void RefreshDbase(ObjectIndx[] objList1)
        {
            if (listDs402 == null) return;
            if (listDs402.ObjList.Count > 0) listDs402.DeleteAllItems();
            bStartDbaseXml = true;
            FillDataGrid(objList1);
            SetListToDataGrid();
            brBackUpParam.Value = 0.0;
            lbProgress.Content = "";
            brBackUpParam.Maximum = listDs402.ObjList.Count + 20;
        }

        /// <summary>
        /// Empties the rows but keeps bStartDbaseXml, so later tab switches still run against the
        /// empty list.
        /// </summary>
        public void DeleteDbase()
        {
            if (listDs402 == null) return;
            if (listDs402.ObjList.Count > 0) listDs402.DeleteAllItems();
            SetListToDataGrid();
            brBackUpParam.Maximum = listDs402.ObjList.Count + 20;
        }

        /// <summary>
        /// Width in bytes for the read and write calls: 1 for BYTE, SINT and USINT, 2 for UINT and
        /// INT, 4 for DINT and UDINT, and 0 for any other type, such as REAL, STRING or BOOL.
        /// </summary>
        private ushort GetNumberOfBytes(string s)
        {
            ushort len = 0;
            if (s.Equals("BYTE") || s.Equals("SINT") || s.Equals("USINT")) len = 1;
            else if (s.Equals("UINT") || s.Equals("INT")) len = 2;
            else if (s.Equals("DINT") || s.Equals("UDINT")) len = 4;
            return len;
        }

        /// <summary>
        /// Parses the hex digits after the two-character prefix; for example, "0x2010" gives 8208.
        /// </summary>
        private ushort GetIndexNumber(string s)
        {
            return ushort.Parse(s.Substring(2), System.Globalization.NumberStyles.HexNumber);
        }

        /// <summary>
        /// Colours a row green when its value equals the default and orange when it differs. REAL
        /// and STRING rows and rows with an empty value or default are green without any
        /// comparison. Both hex strings are parsed as int after "0x", so "0x64" against "0x64" is
        /// green and "0x64" against "0x0" is orange.
        /// </summary>
        private void CompareDefaultPara(ushort RowIdx)
        {
            int val1 = 0, val2 = 0;

            if (listDs402.ObjList[RowIdx].DataType == "REAL"||listDs402.ObjList[RowIdx].ValHex==""||listDs402.ObjList[RowIdx].DefValue==""|| listDs402.ObjList[RowIdx].DataType.StartsWith("STRING"))
            {
                listDs402.ObjList[RowIdx].ColorRes = Brushes.Green;
            }
            else
            {
                val1 = int.Parse(listDs402.ObjList[RowIdx].ValHex.Substring(2), System.Globalization.NumberStyles.HexNumber);
                val2 = int.Parse(listDs402.ObjList[RowIdx].DefValue.Substring(2), System.Globalization.NumberStyles.HexNumber);
                if (val1 != val2) listDs402.ObjList[RowIdx].ColorRes = Brushes.Orange;
                else listDs402.ObjList[RowIdx].ColorRes = Brushes.Green;
            }
        }

        /// <summary>
        /// Either the decimal or the hex form differing marks the row with the highlight brush.
        /// Otherwise the row gets the brush that FillDataGrid and InitComparisonData set, which
        /// undoes an earlier highlight.
        /// </summary>
        private void CompareDataAndFile(CiaDs402 item)
        {
            if (item.ValDec != item.FileValDec || item.ValHex != item.FileValHex)
            {
                item.CompBackColor = (Brush)new BrushConverter().ConvertFrom("#FFFFCBCB");
            }
            else
            {
                item.CompBackColor = (Brush)new BrushConverter().ConvertFrom("#FFE5FFFF");
            }
        }

        /// <summary>
        /// Converts a "0x" hex string from the object list into decimal text for the row's type,
        /// reading signed types as two's complement. For example, INT "0xFFFF" gives "-1" and UINT
        /// "0xFFFF" gives "65535". REAL, STRING and other types give "". Val must be at least two
        /// characters long, because the prefix is cut with Substring(2).
        /// </summary>
        private string SetDecValueToDb(string Val, string typeValHex, string index)
        {
            string strVal = "";
            if (typeValHex.Equals("BOOL")|| typeValHex.Equals("BYTE")|| typeValHex.Equals("USINT"))
            {
                strVal = Convert.ToString(byte.Parse(Val.Substring(2), System.Globalization.NumberStyles.HexNumber));
            }
            else if (typeValHex.Equals("SINT"))
            {
                strVal = Convert.ToString(sbyte.Parse(Val.Substring(2), System.Globalization.NumberStyles.HexNumber));
            }
            else if (typeValHex.Equals("UINT"))
            {
                strVal = Convert.ToString(ushort.Parse(Val.Substring(2), System.Globalization.NumberStyles.HexNumber));
            }
            else if (typeValHex.Equals("INT"))
            {
                strVal = Convert.ToString(short.Parse(Val.Substring(2), System.Globalization.NumberStyles.HexNumber));
            }
            else if (typeValHex.Equals("UDINT"))
            {
                strVal = Convert.ToString(uint.Parse(Val.Substring(2), System.Globalization.NumberStyles.HexNumber));
            }
            else if (typeValHex.Equals("DINT"))
            {
                strVal = Convert.ToString(int.Parse(Val.Substring(2), System.Globalization.NumberStyles.HexNumber));
            }
            return strVal;
        }

        /// <summary>
        /// Puts a read reply into row RowIdx by the row's type: integers in decimal and "0x" hex as
        /// the other conversions write them, REAL and STRING as text in both columns (Count is the
        /// text's length). The row is then coloured against its default, and against the file when
        /// comparing.
        /// </summary>
        private void SetTypeValueToDb(FRAMEUSB frame, ushort RowIdx, ushort Count)
        {
            CiaDs402 item = listDs402.ObjList[RowIdx];
            string type = item.DataType;

            if (type.Equals("BOOL") || type.Equals("BYTE") || type.Equals("USINT"))
            {
                item.ValDec = Convert.ToString(frame.sd.DataByte);
                item.ValHex = "0x" + frame.sd.DataByte.ToString("X");
            }
            else if (type.Equals("SINT"))
            {
                item.ValDec = Convert.ToString(frame.sd.DataSByte);
                item.ValHex = "0x" + frame.sd.DataSByte.ToString("X");
            }
            else if (type.Equals("UINT"))
            {
                // Multi-byte values pass through the msg swap helpers before formatting, as the
                // index and byte count do in CheckFrameUsb. Signed values format in two's
                // complement, so INT -1 shows "0xFFFF".
                item.ValDec = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                item.ValHex = "0x" + msg.SWAP16(frame.sd.DataWord).ToString("X");
            }
            else if (type.Equals("INT"))
            {
                item.ValDec = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                item.ValHex = "0x" + msg.SWAPI16(frame.sd.DataInt16).ToString("X");
            }
            else if (type.Equals("UDINT"))
            {
                item.ValDec = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                item.ValHex = "0x" + msg.SWAP32(frame.sd.DataDWord).ToString("X");
            }
            else if (type.Equals("DINT"))
            {
                item.ValDec = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                item.ValHex = "0x" + msg.SWAPI32(frame.sd.DataInt32).ToString("X");
            }
            else if (type.Equals("REAL"))
            {
                item.ValDec = item.ValHex = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
            }
            else if (type.StartsWith("STRING"))
            {
                // Count is the byte count CheckFrameUsb read from the frame, so the text length
                // follows the reply.
                item.ValDec = item.ValHex = BaseProtocol.GetNameFromSdo(frame, Count);
            }

            CompareDefaultPara(RowIdx);
            if (chkComprareFile.IsChecked == true) CompareDataAndFile(item);
        }

        /// <summary>
        /// Applies the filter for a group tab or special view and, for group tabs, re-reads that
        /// tab's values. TabNum 0 to 11 are group tabs, 998 shows rows that differ from the
        /// comparison file, and 999 runs a search on SearchIdx. Afterwards the matching group
        /// button is highlighted and the progress display is reset.
        /// </summary>
        public void ShowRowsParameters(ushort TabNum, ushort Axis, string SearchIdx = null)
        {
            // bUpdateParameter is set before the early return, so replies are stored into rows
            // even when no view change happens.
            bUpdateParameter = true;
            if (!bStartDbase || !bStartDbaseXml) return;

            // 998 and 999 leave nCurrentIndexTab and the search text alone, so clearing a search
            // or a comparison sort can return to the tab.
            if (TabNum != 999 && TabNum !=998)
            {
                nCurrentIndexTab = TabNum;
                txtSearch.Text = "";
            }
            switch (TabNum)
            {
                case 0:
                    // Each group tab passes FilteredParameter one prefix per axis, and each axis's
                    // range is 0x800 above the previous one: for example, "0x20", "0x28", "0x30",
                    // "0x38". Families with fewer axes repeat "0x20" in the unused positions. So
                    // family 14 with axis 1 shows the "0x28" rows, and with axis 3 it falls back
                    // to "0x20".
                    switch (nDrvFamily)
                    {
                        case 4:
                        case 13:
                        case 17:
                            FilteredParameter("0x20", null, "0x28", null, "0x20", null, "0x20", null, Axis);
                            break;
                        case 14:
                        case 18:
                            FilteredParameter("0x20", null, "0x28", null, "0x30", null, "0x20", null, Axis);
                            break;
                        case 15:
                            FilteredParameter("0x20", null, "0x28", null, "0x30", null, "0x38", null, Axis);
                            break;
                        default:
                            FilteredParameter("0x20", null, "0x20", null, "0x20", null, "0x20", null, Axis);
                            break;
                    }
                    // ReadTabsParameter is given the first-axis prefix, and the same prefix
                    // becomes sCurrentIndexFilterTab for restore-to-default and the end of a
                    // restore.
                    ReadTabsParameter("0x20", Axis);
                    sCurrentIndexFilterTab = "0x20";
                    break;
                case 1:
                    switch (nDrvFamily)
                    {
                        case 4:
                        case 13:
                        case 17:
                            FilteredParameter("0x21", null, "0x29", null, "0x21", null, "0x21", null, Axis);
                            break;
                        case 14:
                        case 18:
                            FilteredParameter("0x21", null, "0x29", null, "0x31", null, "0x21", null, Axis);
                            break;
                        case 15:
                            FilteredParameter("0x21", null, "0x29", null, "0x31", null, "0x39", null, Axis);
                            break;
                        default:
                            FilteredParameter("0x21", null, "0x21", null, "0x21", null, "0x21", null, Axis);
                            break;
                    }
                    ReadTabsParameter("0x21", Axis);
                    sCurrentIndexFilterTab = "0x21";
                    break;
                case 2:
                    switch (nDrvFamily)
                    {
                        case 4:
                        case 13:
                        case 17:
                            FilteredParameter("0x22", null, "0x2A", null, "0x22", null, "0x22", null, Axis);
                            break;
                        case 14:
                        case 18:
                            FilteredParameter("0x22", null, "0x2A", null, "0x32", null, "0x22", null, Axis);
                            break;
                        case 15:
                            FilteredParameter("0x22", null, "0x2A", null, "0x32", null, "0x3A", null, Axis);
                            break;
                        default:
                            FilteredParameter("0x22", null, "0x22", null, "0x22", null, "0x22", null, Axis);
                            break;
                    }
                    ReadTabsParameter("0x22", Axis);
                    sCurrentIndexFilterTab = "0x22";
                    break;
                case 3:
                    switch (nDrvFamily)
                    {
                        case 4:
                        case 13:
                        case 17:
                            FilteredParameter("0x23", null, "0x2B", null, "0x23", null, "0x23", null, Axis);
                            break;
                        case 14:
                        case 18:
                            FilteredParameter("0x23", null, "0x2B", null, "0x33", null, "0x23", null, Axis);
                            break;
                        case 15:
                            FilteredParameter("0x23", null, "0x2B", null, "0x33", null, "0x3B", null, Axis);
                            break;
                        default:
                            FilteredParameter("0x23", null, "0x23", null, "0x23", null, "0x23", null, Axis);
                            break;
                    }
                    ReadTabsParameter("0x23", Axis);
                    sCurrentIndexFilterTab = "0x23";
                    break;
                case 4:
                    switch (nDrvFamily)
                    {
                        case 4:
                        case 13:
                        case 17:
                            FilteredParameter("0x24", null, "0x2C", null, "0x24", null, "0x24", null, Axis);
                            break;
                        case 14:
                        case 18:
                            FilteredParameter("0x24", null, "0x2C", null, "0x34", null, "0x24", null, Axis);
                            break;
                        case 15:
                            FilteredParameter("0x24", null, "0x2C", null, "0x34", null, "0x3C", null, Axis);
                            break;
                        default:
                            FilteredParameter("0x24", null, "0x24", null, "0x24", null, "0x24", null, Axis);
                            break;
                    }
                    ReadTabsParameter("0x24", Axis);
                    sCurrentIndexFilterTab = "0x24";
                    break;
                case 5:
                    switch (nDrvFamily)
                    {
                        case 4:
                        case 13:
                        case 17:
                            FilteredParameter("0x25", null, "0x2D", null, "0x25", null, "0x25", null, Axis);
                            break;
                        case 14:
                        case 18:
                            FilteredParameter("0x25", null, "0x2D", null, "0x35", null, "0x25", null, Axis);
                            break;
                        case 15:
                            FilteredParameter("0x25", null, "0x2D", null, "0x35", null, "0x3D", null, Axis);
                            break;
                        default:
                            FilteredParameter("0x25", null, "0x25", null, "0x25", null, "0x25", null, Axis);
                            break;
                    }
                    ReadTabsParameter("0x25", Axis);
                    sCurrentIndexFilterTab = "0x25";
                    break;
                case 6:
                    switch (nDrvFamily)
                    {
                        case 4:
                        case 13:
                        case 17:
                            FilteredParameter("0x26", null, "0x2E", null, "0x26", null, "0x26", null, Axis);
                            break;
                        case 14:
                        case 18:
                            FilteredParameter("0x26", null, "0x2E", null, "0x36", null, "0x26", null, Axis);
                            break;
                        case 15:
                            FilteredParameter("0x26", null, "0x2E", null, "0x36", null, "0x3E", null, Axis);
                            break;
                        default:
                            FilteredParameter("0x26", null, "0x26", null, "0x26", null, "0x26", null, Axis);
                            break;
                    }
                    ReadTabsParameter("0x26", Axis);
                    sCurrentIndexFilterTab = "0x26";
                    break;
                case 7:
                    // The general tab uses the same "0x1" prefix for every axis and family.
                    FilteredParameter("0x1", null, "0x1", null, "0x1", null, "0x1", null, Axis);
                    ReadTabsParameter("0x1", Axis);
                    sCurrentIndexFilterTab = "0x1";
                    break;
                case 8:
                    switch (nDrvFamily)
                    {
                        case 4:
                        case 13:
                        case 17:
                            // The CiA tab uses two prefixes per axis, for example "0x60" with
                            // "0x65" for axis 0 and "0x68" with "0x6D" for axis 1. The default
                            // family uses "0x6", which covers the whole 0x6000 to 0x6FFF range for
                            // every axis.
                            FilteredParameter("0x60", "0x65", "0x68", "0x6D", "0x60", "0x65", "0x68", "0x6D", Axis);
                            break;
                        case 14:
                        case 18:
                            FilteredParameter("0x60", "0x65", "0x68", "0x6D", "0x70", "0x75", "0x68", "0x6D", Axis);
                            break;
                        case 15:
                            FilteredParameter("0x60", "0x65", "0x68", "0x6D", "0x70", "0x75", "0x78", "0x7D", Axis);
                            break;
                        default:
                            FilteredParameter("0x6", null, "0x6", null, "0x6", null, "0x6", null, Axis);
                            break;
                    }
                    ReadTabsParameter("0x6", Axis);
                    sCurrentIndexFilterTab = "0x6";
                    break;
                case 9:
                    // Tabs 9 and 10 use fixed prefixes for every family and axis.
                    FilteredParameter("0x30", null, "0x30", null, "0x30", null, "0x30", null, Axis);
                    ReadTabsParameter("0x30", Axis);
                    sCurrentIndexFilterTab = "0x30";
                    break;
                case 10:
                    FilteredParameter("0x31", null, "0x31", null, "0x31", null, "0x31", null, Axis);
                    ReadTabsParameter("0x31", Axis);
                    sCurrentIndexFilterTab = "0x31";
                    break;
                case 11:
                    switch (nDrvFamily)
                    {
                        // The motor tab pairs "0x278" with "0x279" for each axis range, shifted by
                        // 0x80 per axis ("0x2F8", "0x378", "0x3F8"). Families not listed use the
                        // whole "0x28" range instead.
                        case 16:
                        case 19:
                            FilteredParameter("0x278", "0x279", "0x278", "0x279", "0x278", "0x279", "0x278", "0x279", Axis);
                            ReadTabsParameter("0x278", Axis);
                            sCurrentIndexFilterTab = "0x278";
                            break;
                        case 4:
                        case 13:
                        case 17:
                            FilteredParameter("0x278", "0x279", "0x2F8", "0x2F9", "0x278", "0x279", "0x278", "0x279", Axis);
                            ReadTabsParameter("0x278", Axis);
                            sCurrentIndexFilterTab = "0x278";
                            break;
                        case 14:
                        case 18:
                            FilteredParameter("0x278", "0x279", "0x2F8", "0x2F9", "0x378", "0x379", "0x278", "0x279", Axis);
                            ReadTabsParameter("0x278", Axis);
                            sCurrentIndexFilterTab = "0x278";
                            break;
                        case 15:
                            FilteredParameter("0x278", "0x279", "0x2F8", "0x2F9", "0x378", "0x379", "0x3F8", "0x3F9", Axis);
                            ReadTabsParameter("0x278", Axis);
                            sCurrentIndexFilterTab = "0x278";
                            break;
                        default:
                            FilteredParameter("0x28", null, "0x28", null, "0x28", null, "0x28", null, Axis);
                            ReadTabsParameter("0x28", Axis);
                            sCurrentIndexFilterTab = "0x28";
                            break;
                    }
                    break;
                case 998:
                    // Only the filter changes here; nothing is read. Rows whose decimal value
                    // differs from the loaded file value stay visible.
                    grpView.Filter = o => ((CiaDs402)o).ValDec != ((CiaDs402)o).FileValDec;
                    break;
                case 999:
                    // Passing TabNum (999) as the axis routes FilteredParameter to its search
                    // case, and ReadSearchParameters then re-reads the matches.
                    FilteredParameter(SearchIdx, null, SearchIdx, null, SearchIdx, null, SearchIdx, null, TabNum);
                    ReadSearchParameters(SearchIdx);
                    sCurrentIndexFilterTab = SearchIdx;
                    break;
            }

            // Tab 999 clears the old highlight without setting a new one.
            VisibleIndexGroupButton(TabNum);
            lbProgress.Content = "";
            brBackUpParam.Value = 0;
        }

        /// <summary>
        /// Moves the highlight to the button for tabNum. The highlight colour itself marks the
        /// current button: the old one is found by comparing Background.ToString() with
        /// "#FF465A7D", the form a SolidColorBrush prints. Changing the highlight colour means
        /// changing both strings.
        /// </summary>
        private void VisibleIndexGroupButton(ushort tabNum)
        {
            System.Windows.Media.BrushConverter brushConverter = new System.Windows.Media.BrushConverter();
            StackPanel spLabel = new StackPanel();
            
            var oldButt = GrpButton.Children.OfType<Button>().FirstOrDefault(r => r.Background.ToString() == (string)"#FF465A7D");
            if (oldButt!=null)
            { 
                spLabel = (StackPanel)oldButt.Content;
                Label lbLabel = spLabel.Children.OfType<Label>().FirstOrDefault();
                oldButt.Background = new SolidColorBrush(Colors.LightGray);
                lbLabel.Foreground = new SolidColorBrush(Colors.Black);
            }


            Button btn = new Button();
            switch (tabNum)
            {
                case 0: btn = btSetting; break;
                case 1: btn = btGainAdjustment; break;
                case 2: btn = btIOCfg; break;
                case 3: btn = btVelControl; break;
                case 4: btn = btMiscellaneous; break;
                case 5: btn = btmEnhanced; break;
                case 6: btn = btmMnitoring; break;
                case 7: btn = btGenParam; break;
                case 8: btn = btCiaDs402; break;
                case 9: btn = btIndexParam; break;
                case 10: btn = btSetIndex; break;
                // Tabs 11 and 12 share the motor button. 998 and any other unknown number fall
                // back to btSetting.
                case 11: case 12: btn = btMotorParam; break;
                default: btn = btSetting; break;
            }
            if (tabNum != 999)
            {
                btn.Background = (Brush)brushConverter.ConvertFrom("#FF465A7D");
                // The button content must be a StackPanel with its Label at child index 1, or the
                // casts below throw.
                spLabel = (StackPanel)btn.Content;
                ((Label)spLabel.Children[1]).Foreground = new SolidColorBrush(Colors.WhiteSmoke);
            }
        }

        /// <summary>
        /// Sets grpView.Filter from the prefix pair of the selected axis: a row is shown when its
        /// index starts with the first prefix or, when given, the second. For example, axis 1 with
        /// "0x278" and "0x279" shows 0x2780 to 0x279F. An axis other than 0 to 3 and 999 leaves the
        /// filter as it was.
        /// </summary>
        private void FilteredParameter(string axis1, string axis1_1, string axis2, string axis2_1, string axis3, string axis3_1, string axis4, string axis4_1, ushort selectedAxis)
        {
            switch (selectedAxis)
            {
                case 0:
                    if (axis1_1 != null)
                    { 
                        grpView.Filter = p => ((CiaDs402)p).ObjecIndex.StartsWith(axis1) | ((CiaDs402)p).ObjecIndex.StartsWith(axis1_1);
                    }
                    else
                    {
                        grpView.Filter = p => ((CiaDs402)p).ObjecIndex.StartsWith(axis1);
                    }
                    break;
                case 1:
                    if (axis2_1 != null)
                    {
                        grpView.Filter = p => ((CiaDs402)p).ObjecIndex.StartsWith(axis2) | ((CiaDs402)p).ObjecIndex.StartsWith(axis2_1);
                    }
                    else
                    {
                        grpView.Filter = p => ((CiaDs402)p).ObjecIndex.StartsWith(axis2);
                    }
                    break;
                case 2:
                    if (axis3_1 != null)
                    {
                        grpView.Filter = p => ((CiaDs402)p).ObjecIndex.StartsWith(axis3) | ((CiaDs402)p).ObjecIndex.StartsWith(axis3_1);
                    }
                    else
                    {
                        grpView.Filter = p => ((CiaDs402)p).ObjecIndex.StartsWith(axis3);
                    }
                    break;
                case 3:
                    if (axis4_1 != null)
                    {
                        grpView.Filter = p => ((CiaDs402)p).ObjecIndex.StartsWith(axis4) | ((CiaDs402)p).ObjecIndex.StartsWith(axis4_1);
                    }
                    else
                    {
                        grpView.Filter = p => ((CiaDs402)p).ObjecIndex.StartsWith(axis4);
                    }
                    break;
                case 999:
                    // Search input takes one of three forms. A text starting "0x" is matched
                    // anywhere in the lowercased index. A digits-only text gets "0x" in front
                    // first, so "2010" becomes "0x2010". Anything else is matched, uppercased,
                    // against the uppercased row name, so "gain" finds names containing "GAIN".
                    if (axis1.StartsWith("0x"))
                    {
                        grpView.Filter = p => ((CiaDs402)p).ObjecIndex.ToLower().Contains(axis1);
                    }
                    else if (Regex.IsMatch(axis1, @"^\d+$"))
                    {
                        axis1 = "0x" + axis1;
                        grpView.Filter = p => ((CiaDs402)p).ObjecIndex.ToLower().Contains(axis1);
                    }
                    else
                    {
                        axis1 = axis1.ToUpper();
                        grpView.Filter = p => ((CiaDs402)p).Name.ToUpper().Contains(axis1);
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds grid rows from the parsed object list: one row per subobject, or a single row
        /// with subindex "0x0" when there are none. Default, min and max are kept both as their hex
        /// strings and as decimal text from SetDecValueToDb. Every row starts with empty values,
        /// blue and black brushes, and the comparison brush that CompareDataAndFile restores.
        /// </summary>
        private void FillDataGrid(ObjectIndx[] objList)
        {            
            bool mode = true;
            string TempDefValue, TempDefDec;

            for (int i = 0; i < objList.Length; i++)
            {
                // Whatever the first character of the index is, it becomes "0"; the object's
                // stored Index is changed in place.
                objList[i].Index = "0" + objList[i].Index.Substring(1);
                if (objList[i].nSubItems > 0)
                {
                    for (int j = 0; j < objList[i].nSubItems; j++)
                    {
                        TempDefValue = objList[i].subObject[j].DefaultData;
                        Visibility Visibil = Visibility.Visible;
                        if (TempDefValue.Equals("")) { TempDefValue = ""; TempDefDec = ""; }
                        else
                        {
                            TempDefDec = SetDecValueToDb(TempDefValue, objList[i].subObject[j].Type, objList[i].Index);
                        }
                        // Subobjects after subindex 0 are created Hidden; this visibility is
                        // passed into the row.
                        if (Convert.ToByte(objList[i].subObject[j].SubIdx) > 0)
                        {
                            Visibil = Visibility.Hidden;
                        }
                        mode = true;
                        // Rows whose access starts with "RO" in any letter case get mode false.
                        if (objList[i].subObject[j].AccessRW.ToUpper().StartsWith("RO"))
                        {
                            mode = false;
                        }
                        string value;
                        // The subindex-0 row shows the parent object's name, and later rows show
                        // their own.
                        if (j == 0) value = objList[i].Name; else value = objList[i].subObject[j].Name;
                        // The subindex is read as decimal and printed as uppercase hex; for
                        // example, "10" gives "0xA", the spelling the file readers match against.
                        listDs402.AddCiaObject(objList[i].Index, "0x" + Convert.ToString((Convert.ToByte(objList[i].subObject[j].SubIdx)), 16).ToUpper(), value, "", "0x", "", "0x",
                            TempDefValue, TempDefDec,
                            objList[i].subObject[j].AccessRW, objList[i].subObject[j].Type, objList[i].subObject[j].Comment,
                            SetDecValueToDb(objList[i].subObject[j].MinValue, objList[i].subObject[j].Type, objList[i].Index),
                            SetDecValueToDb(objList[i].subObject[j].MaxValue, objList[i].subObject[j].Type, objList[i].Index),
                            objList[i].subObject[j].MinValue, objList[i].subObject[j].MaxValue,
                            Visibil, mode, Brushes.Blue, objList[i].ParamSet, (Brush)new BrushConverter().ConvertFrom("#FFE5FFFF"), Brushes.Black);
                    }
                }
                else
                {
                    TempDefValue = objList[i].DefaultValue;
                    if (TempDefValue.Equals("")) { TempDefValue = ""; TempDefDec = ""; }
                    else
                    {
                        TempDefDec = SetDecValueToDb(TempDefValue, objList[i].Type, objList[i].Index);
                    }
                    mode = true;
                    if (objList[i].AccessRW.ToUpper().StartsWith("RO"))
                    {
                        mode = false;
                    }
                    listDs402.AddCiaObject(objList[i].Index, "0x0", objList[i].Name, "", "0x", "", "0x",
                            objList[i].DefaultValue, TempDefDec,
                            objList[i].AccessRW, objList[i].Type, objList[i].Comment,
                            SetDecValueToDb(objList[i].MinValue, objList[i].Type, objList[i].Index),
                            SetDecValueToDb(objList[i].MaxValue, objList[i].Type, objList[i].Index),
                            objList[i].MinValue, objList[i].MaxValue,
                            Visibility.Visible, mode, Brushes.Blue, objList[i].ParamSet, (Brush)new BrushConverter().ConvertFrom("#FFE5FFFF"), Brushes.Black);
                }
            }
        }

        /// <summary>
        /// Splits decimal text into a width and one unsigned value for the SDO write calls. Signed
        /// types keep their bit pattern: SINT "-1" gives Val1 255, INT "-2" gives Val2 65534, and
        /// DINT "-1" gives Val3 0xFFFFFFFF. Other types leave the width at 0. Text outside the
        /// type's range throws from Convert.
        /// </summary>
        private void WriteValueFromDb(string Value, string Type, out ushort nLen, out byte Val1, out ushort Val2, out uint Val3)
        {
            nLen = 0;
            Val1 = 0;
            Val2 = 0;
            Val3 = 0;
            if (Type == "BYTE"||Type=="USINT")
            {
                nLen = 1;
                Val1 = Convert.ToByte(Value);
            }
            else if (Type == "SINT")
            {
                nLen = 1;
                Val1 = (byte)Convert.ToSByte(Value);
            }
            else if (Type == "UINT")
            {
                nLen = 2;
                Val2 = Convert.ToUInt16(Value);
            }
            else if (Type == "INT")
            {
                nLen = 2;
                Val2 = (ushort)Convert.ToInt16(Value);
            }
            else if (Type == "UDINT")
            {
                nLen = 4;
                Val3 = Convert.ToUInt32(Value);
            }
            else if (Type == "DINT")
            {
                nLen = 4;
                Val3 = (uint)Convert.ToInt32(Value);
            }
        }

        /// <summary>
        /// Converts a hex default such as "0x3E8" into decimal text; Convert with base 16 accepts
        /// the "0x" prefix. Signed types read two's complement, so SINT "0xFF" gives "-1". Types
        /// not listed give "".
        /// </summary>
        private string WriteValueDecFromHex(string Value, string Type)
        {
            string value = "";
            if (Type == "BYTE"||Type=="USINT")
            {
                value = Convert.ToString(Convert.ToByte(Value, 16));
            }
            else if (Type == "SINT")
            {
                value = Convert.ToString(Convert.ToSByte(Value, 16));
            }
            else if (Type == "UINT")
            {
                value = Convert.ToString(Convert.ToUInt16(Value, 16));
            }
            else if (Type == "INT")
            {
                value = Convert.ToString(Convert.ToInt16(Value, 16));
            }
            else if (Type == "UDINT")
            {
                value = Convert.ToString(Convert.ToUInt32(Value, 16));
            }
            else if (Type == "DINT")
            {
                value = Convert.ToString(Convert.ToInt32(Value, 16));
            }
            return value;
        }

        /// <summary>
        /// Binds the grid on its first call, then shows tab 0 when the panel is active.
        /// </summary>
        private void SetListToDataGrid()
        {
            AdjustColumn();
            if (isActive) ShowRowsParameters(0, Selected_Axis, null);
        }

        /// <summary>
        /// The DataContext check makes the binding happen once; later calls only enable the two
        /// buttons. The same ObjList instance stays bound, so DeleteAllItems and AddCiaObject
        /// change the grid's contents without rebinding.
        /// </summary>
        private void AdjustColumn()
        {
            if (dBase.DataContext == null)
            {
                dBase.ItemsSource = listDs402.ObjList;
                grpView = System.Windows.Data.CollectionViewSource.GetDefaultView(listDs402.ObjList);
                dBase.DataContext = grpView;
            }

            btRestoreToDefault.IsEnabled = true;
            btReadSelected.IsEnabled = true;
        }
        
        /// <summary>
        /// Writes 1 to 0x240E subindex 0; RealeseWriteEEPROMSoon writes 0 to the same object.
        /// </summary>
        private void SetWriteEEPROMSoon()
        {
            msg.WriteSdoWord(0x240E, 0, 1);
        }

        private void RealeseWriteEEPROMSoon()
        {
            msg.WriteSdoWord(0x240E, 0, 0);
        }

        /// <summary>
        /// Removes the next outgoing frame under the lock. Call only when nCntSendFrame() is above
        /// zero: with an empty queue the method reaches temp.Value on a null Nullable, which throws
        /// InvalidOperationException.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            FRAMEUSB? temp = null;
            lock (lockObj)
            {
                if (msg.queueSendReq.nCount() > 0)
                    return msg.queueSendReq.DeToQueue(); ;
            }
            return temp.Value;
        }

        /// <summary>
        /// Reads the count without taking lockObj.
        /// </summary>
        public int nCntSendFrame()
        {
            return msg.queueSendReq.nCount();
        }

        /// <summary>
        /// Enqueues an incoming frame and drains the queue at once. The nested lock in
        /// UpdateChartData is taken again on the same thread, which .NET Monitor allows.
        /// CheckFrameUsb changes WPF controls, so this must run on the thread that owns them.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            lock (lockObj)
            {
                msg.queueRcvReq.AddToQueue(fr);
                UpdateChartData();
            }
        }

        /// <summary>
        /// Processes every queued incoming frame in arrival order while holding the lock.
        /// </summary>
        public void UpdateChartData()
        {
            lock (lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        /// <summary>
        /// A frame whose ProtocolCtrl is 0 while bUpdateParameter is true carries a row value: its
        /// index and subindex select the first matching row, and SetTypeValueToDb stores and
        /// colours the value. During a backup, each match also advances the counter. Any other
        /// frame counts one step of a running restore. The scan parses every row's index for each
        /// frame, so cost grows with rows times frames.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            ushort Indx = msg.SWAP16(frame.sd.Index);
            ushort Count = msg.SWAP16(frame.sd.NumberofBytes);
            byte Subindx = frame.sd.SubIndex;
            ushort ii = 0;

            if (frame.sd.ProtocolCtrl == 0 && bUpdateParameter)
            {
                for (ushort i = 0; i < listDs402.ObjList.Count; i++)
                {
                    ii = ushort.Parse(listDs402.ObjList[i].ObjecIndex.Substring(2), System.Globalization.NumberStyles.HexNumber);
                    if (Indx == ii && Subindx == Convert.ToByte(listDs402.ObjList[i].SubIndex.Substring(2), 16))
                    {
                        SetTypeValueToDb(frame, i, Count);
                        if (bBackupToFile)
                        {
                            lbProgress.Content = "Reading (Drive --> File)";
                            nCounterBackUpObject++;
                            if(nCounterBackUpObject<=brBackUpParam.Maximum)brBackUpParam.Value = nCounterBackUpObject;
                            // The backup ends on the reply for the last row, and only once at
                            // least half the rows have answered. For example, with 400 rows, the
                            // last row's reply after 200 or more matches opens the save dialog;
                            // earlier, it does not.
                            if (i == listDs402.ObjList.Count - 1 && nCounterBackUpObject >= (listDs402.ObjList.Count / 2))
                            {
                                bBackupToFile = false;
                                brBackUpParam.Value = 0;
                                BackUpToFile();
                            }
                        }
                        break;
                    }
                }
            }
            else
            {
                // Each counted frame advances the bar by one, and the restore finishes when Value
                // equals the Maximum that btOpen_Click reduced for skipped lines; the status-bar
                // timer then runs again.
                if (bRestoreFromFile)
                {
                    lbProgress.Content = "Writing (File --> Drive) : (" + brBackUpParam.Value + " / " + brBackUpParam.Maximum + ")";
                    brBackUpParam.Value++;
                    if (brBackUpParam.Value == brBackUpParam.Maximum)
                    {
                        bRestoreFromFile = false;
                        lbProgress.Content = "Writing completed.";
                        pStatusbar.EnableTimer();
                    }
                }
            }
        }

        /// <summary>
        /// Passes through to msg.
        /// </summary>
        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        public void StopCommandAndHidePanel()
        {
        }

        public void ShowCmdPanel()
        {
        }

        /// <summary>
        /// Resets the panel's view state on entry: decimal column layout, no backup or restore in
        /// progress, replies stored into rows, and the motor checkbox hidden while the motor button
        /// stays visible. SetVisiableForDrive then applies the family's button set and turns
        /// comparison off.
        /// </summary>
        public void EnterPanel()
        {
            isActive = true;
            rbtDec.IsChecked = true;
            chkSaveEEPROMSoon.IsChecked = false;
            bBackupToFile = false;
            bRestoreFromFile = false;
            bUpdateParameter = true;
            chkShowMotorDB.IsChecked = false;
            btMotorParam.Visibility = Visibility.Visible;
            chkShowMotorDB.Visibility = Visibility.Hidden;
            SetVisiableForDrive();
        }

        /// <summary>
        /// Releases 0x240E directly and unchecks its box. If the box was checked, its Unchecked
        /// handler sends the 0 a second time. A backup or restore in progress stops being tracked.
        /// </summary>
        public void ExitPanel()
        {
            isActive = false;
            RealeseWriteEEPROMSoon();
            chkSaveEEPROMSoon.IsChecked = false;
            bBackupToFile = false;
            bRestoreFromFile = false;
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Returns false for any index.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            return false;
        }

        /// <summary>
        /// Delegates to msg, which clears its queues.
        /// </summary>
        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        /// <summary>
        /// Only stores the value; tab prefixes and restore rules pick it up on their next use, and
        /// the button layout changes on the next EnterPanel or SetVisiableForDrive.
        /// </summary>
        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }

        /// <summary>
        /// Stores the axis and re-shows the current tab for it. numAxis should be 0 to 3 to select
        /// a prefix set in FilteredParameter.
        /// </summary>
        public void SetDriveAxis(ushort numAxis, string Axis)
        {
            IdxOffset = (ushort)(numAxis * 2048);
            Selected_Axis = numAxis;
            ShowRowsParameters(nCurrentIndexTab, Selected_Axis, null);
        }

        /// <summary>
        /// Only stores the flag; reads already queued are not withdrawn.
        /// </summary>
        public void SetOnlineStatus(bool OnlineStatus)
        {
            bOnline = OnlineStatus;
        }

        /// <summary>
        /// Each group button shows its tab for the selected axis: 0 basic, 1 gain, 2 I/O, 3
        /// velocity, 4 miscellaneous, 5 enhanced, 6 monitoring, 7 general, 8 CiA, 9 index, 10 set
        /// index. These numbers must match the cases in ShowRowsParameters and
        /// VisibleIndexGroupButton.
        /// </summary>
        private void Grp_Obj_Basic_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(0, Selected_Axis, null);
        }

        private void Grp_Obj_Gain_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(1, Selected_Axis, null);
        }

        private void Grp_Obj_IO_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(2, Selected_Axis, null);
        }

        private void Grp_Obj_Vel_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(3, Selected_Axis, null);
        }

        private void Grp_Obj_Misc_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(4, Selected_Axis, null);
        }

        private void Grp_Obj_Enhanced_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(5, Selected_Axis, null);
        }

        private void Grp_Obj_Monitoring_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(6, Selected_Axis, null);
        }

        private void Grp_Obj_General_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(7, Selected_Axis, null);
        }

        private void Grp_Obj_btCiaDs402_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(8, Selected_Axis, null);
        }

        private void Grp_Obj_btIndex_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(9, Selected_Axis, null);
        }
        private void Grp_Obj_btSetIndex_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(10, Selected_Axis, null);
        }
        /// <summary>
        /// Family 7 uses tab 12, which has no filter case in ShowRowsParameters. The rows therefore
        /// stay as last filtered, while nCurrentIndexTab becomes 12 and the motor button is
        /// highlighted. All other families use tab 11.
        /// </summary>
        private void Grp_Obj_btMotorDB_Click(object sender, RoutedEventArgs e)
        {
            if(nDrvFamily==7)
                ShowRowsParameters(12, Selected_Axis, null);
            else
                ShowRowsParameters(11, Selected_Axis, null);
        }

        private void chkShowMotorDB_Checked(object sender, RoutedEventArgs e)
        {
            btMotorParam.Visibility = Visibility.Visible;
        }

        private void chkShowMotorDB_Unchecked(object sender, RoutedEventArgs e)
        {
            // Hiding the motor button while its tab is shown moves the view back to tab 0, so the
            // grid does not keep showing a tab whose button is gone.
            if(nCurrentIndexTab==11/*Motor Information*/) { nCurrentIndexTab = 0; ShowRowsParameters(0, Selected_Axis, null); }
            btMotorParam.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The emptiness test reads txtSearch.Text, while the filter uses strIdx; both callers pass
        /// the box's text. An empty box returns to the current group tab.
        /// </summary>
        private void SearchIndex(string strIdx)
        {
            string result;
            bool bRes;

            if (txtSearch.Text == "")
            {
                ShowRowsParameters(nCurrentIndexTab, Selected_Axis, null);
            }
            else
            {
                ShowRowsParameters(999, Selected_Axis, strIdx);
            }
        }

        /// <summary>
        /// Normalises a hex index entry: an optional "0x" is removed, every remaining character
        /// must be a hex digit, and the result is "0x" plus the digits in uppercase. For example,
        /// "20a0" becomes "0x20A0", and "20g0" shows a warning and returns "".
        /// </summary>
        private string Convert_Search_Index(string input)
        {
            string result, strIdx;
            string strConv = "";
            if (input.StartsWith("0x"))
            {
                strIdx = input.Remove(0, 2);
            }
            else strIdx = input;

            char[] ch = strIdx.ToCharArray();
            foreach (char letter in ch)
            {
                if (!Uri.IsHexDigit(letter))
                {
                    MessageBox.Show("입력 데이터 형식과 일치하지 않습니다.");
                    result = "";
                    return result;
                }
                strConv = strConv + Convert.ToString(letter).ToUpper();
            }
            result = "0x" + strConv;
            return result;
        }

        /// <summary>
        /// Searches with the current text box content.
        /// </summary>
        private void btnSearchIndex_Click(object sender, RoutedEventArgs e)
        {
            SearchIndex(txtSearch.Text);
        }

        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape only clears the box; the filter stays until the next search or tab change.
            if (e.Key == Key.Escape) txtSearch.Text = "";
            if (e.Key == Key.Return)
            {
                SearchIndex(txtSearch.Text);
            }
        }

        /// <summary>
        /// Makes all group buttons visible, turns comparison off, and then applies the button
        /// layout for nDrvFamily.
        /// </summary>
        public void SetVisiableForDrive()
        {
            SetAllItemsVisible();
            chkComprareFile.IsChecked = false;
            // The click handler is called directly with null arguments; it reads only the
            // checkbox, so this hides the compare button, clears the loaded file values and resets
            // the columns.
            chkComprareFile_Click(null, null);
            
            switch (nDrvFamily)
            {
                case 1:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                    lbNote.Visibility = Visibility.Visible;
                    chkShowMotorDB.Visibility = Visibility.Hidden;
                    btIndexParam.Visibility = Visibility.Hidden;
                    btSetIndex.Visibility = Visibility.Hidden;
                    break;
                case 2:
                case 3:
                case 10:
                    lbNote.Visibility = Visibility.Visible;
                    chkShowMotorDB.Visibility = Visibility.Hidden;
                    btIndexParam.Visibility = Visibility.Visible;
                    btSetIndex.Visibility = Visibility.Visible;
                    break;
                case 4:
                case 5:
                    lbNote.Visibility = Visibility.Visible;
                    chkShowMotorDB.Visibility = Visibility.Hidden;
                    btIndexParam.Visibility = Visibility.Hidden;
                    btSetIndex.Visibility = Visibility.Hidden;
                    break;
                // Families 16, 17 and 18 leave lbNote and chkShowMotorDB as they were, because
                // SetAllItemsVisible does not touch them.
                case 16:
                case 17:
                case 18:
                    btIndexParam.Visibility = Visibility.Hidden;
                    btSetIndex.Visibility = Visibility.Hidden;
                    break;
                // Family 19 collapses every group button except btSetting. Collapsed, unlike
                // Hidden, also removes the buttons from layout, so the button row shrinks.
                case 19:
                    Button bt1 = btGainAdjustment;
                    Button bt2 = btIOCfg;
                    Button bt3 = btVelControl;
                    Button bt4 = btMiscellaneous;
                    Button bt5 = btmEnhanced;
                    Button bt6 = btmMnitoring;
                    Button bt7 = btGenParam ;
                    Button bt8 = btCiaDs402 ;
                    Button bt9 = btIndexParam ;
                    Button bt10 = btSetIndex;
                    Button bt11 = btMotorParam ;
                    bt11.Visibility = bt10.Visibility = bt9.Visibility = bt8.Visibility =bt7.Visibility =bt6.Visibility =bt5.Visibility=bt4.Visibility=bt3.Visibility=bt2.Visibility=bt1.Visibility=Visibility.Collapsed;
                    break;
                default:
                    lbNote.Visibility= Visibility.Hidden;
                    chkShowMotorDB.Visibility = Visibility.Hidden;
                    btIndexParam.Visibility = Visibility.Hidden;
                    btSetIndex.Visibility = Visibility.Hidden;
                    break;
            }
        }
           /// <summary>
           /// Applies the same visibility table for selDrv as SetVisiableForDrive, but does not
           /// store selDrv and leaves the comparison state and columns untouched.
           /// </summary>
           public void ChangeVisiableForDrive(ushort selDrv)
            {
            SetAllItemsVisible();

            switch (selDrv)
            {
                case 1:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                    lbNote.Visibility = Visibility.Visible;
                    chkShowMotorDB.Visibility = Visibility.Hidden;
                    btIndexParam.Visibility = Visibility.Hidden;
                    btSetIndex.Visibility = Visibility.Hidden;
                    break;
                case 2:
                case 3:
                case 10:
                    lbNote.Visibility = Visibility.Visible;
                    chkShowMotorDB.Visibility = Visibility.Hidden;
                    btIndexParam.Visibility = Visibility.Visible;
                    btSetIndex.Visibility = Visibility.Visible;
                    break;
                case 4:
                case 5:
                    lbNote.Visibility = Visibility.Visible;
                    chkShowMotorDB.Visibility = Visibility.Hidden;
                    btIndexParam.Visibility = Visibility.Hidden;
                    btSetIndex.Visibility = Visibility.Hidden;
                    break;
                case 16:
                case 17:
                case 18:
                    btIndexParam.Visibility = Visibility.Hidden;
                    btSetIndex.Visibility = Visibility.Hidden;
                    break;
                case 19:
                    Button bt1 = btGainAdjustment;
                    Button bt2 = btIOCfg;
                    Button bt3 = btVelControl;
                    Button bt4 = btMiscellaneous;
                    Button bt5 = btmEnhanced;
                    Button bt6 = btmMnitoring;
                    Button bt7 = btGenParam;
                    Button bt8 = btCiaDs402;
                    Button bt9 = btIndexParam;
                    Button bt10 = btSetIndex;
                    Button bt11 = btMotorParam;
                    bt11.Visibility = bt10.Visibility = bt9.Visibility = bt8.Visibility = bt7.Visibility = bt6.Visibility = bt5.Visibility = bt4.Visibility = bt3.Visibility = bt2.Visibility = bt1.Visibility = Visibility.Collapsed;
                    break;
                default:
                    lbNote.Visibility = Visibility.Hidden;
                    chkShowMotorDB.Visibility = Visibility.Hidden;
                    btIndexParam.Visibility = Visibility.Hidden;
                    btSetIndex.Visibility = Visibility.Hidden;
                    break;
            }
        }

            /// <summary>
            /// Shows all twelve group buttons. lbNote and chkShowMotorDB are left for the family
            /// switch to set.
            /// </summary>
            private void SetAllItemsVisible()
            {
            Button bt0 = btSetting;
            Button bt1 = btGainAdjustment;
            Button bt2 = btIOCfg;
            Button bt3 = btVelControl;
            Button bt4 = btMiscellaneous;
            Button bt5 = btmEnhanced;
            Button bt6 = btmMnitoring;
            Button bt7 = btGenParam;
            Button bt8 = btCiaDs402;
            Button bt9 = btIndexParam;
            Button bt10 = btSetIndex;
            Button bt11 = btMotorParam;
            bt11.Visibility = bt10.Visibility = bt9.Visibility = bt8.Visibility = bt7.Visibility = bt6.Visibility = bt5.Visibility = bt4.Visibility = bt3.Visibility = bt2.Visibility = bt1.Visibility = bt0.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The status bar must be at position 19 of the array, or the cast throws. btOpen_Click
        /// uses pStatusbar, so this must run before the first restore.
        /// </summary>
        internal void SetPanel(IPanel[] PanelAutomation)
        {
            pStatusbar = (PanelStatusBar)PanelAutomation[19];
        }

        /// <summary>
        /// Turning comparison on only reveals the load button. Turning it off also clears the path
        /// and every row's file value and colour. Either way the file-value column for the current
        /// number format is shown or hidden.
        /// </summary>
        private void chkComprareFile_Click(object sender, RoutedEventArgs e)
        {
            if (chkComprareFile.IsChecked == true)
            {
                btnCompareFile.Visibility = Visibility.Visible;
            }
            else
            {
                btnCompareFile.Visibility = Visibility.Hidden;
                lbComparisonFilePath.Content = "";
                InitComparisonData();
            }
            DataGridColumnVisibility(rbtDec.IsChecked.Value, chkComprareFile.IsChecked.Value);
        }

        /// <summary>
        /// Collapses both file-value columns first and then shows the set for the chosen format.
        /// Decimal shows VALUE, DEFAULTDEC, MIN, MAX and, when comparing, FILE_VALUE. Hex shows
        /// VALUEHEX, DEFAULT, MINDEC, MAXDEC and, when comparing, FILE_VALUE_HEX.
        /// </summary>
        private void DataGridColumnVisibility(bool bDEC, bool bCompareFile)
        {
            dBase.Columns[(int)Col.FILE_VALUE].Visibility = Visibility.Collapsed;
            dBase.Columns[(int)Col.FILE_VALUE_HEX].Visibility = Visibility.Collapsed;
            if (bDEC)
            {
                dBase.Columns[(int)Col.VALUEHEX].Visibility = Visibility.Collapsed;
                dBase.Columns[(int)Col.DEFAULT].Visibility = Visibility.Collapsed;
                dBase.Columns[(int)Col.MINDEC].Visibility = Visibility.Collapsed;
                dBase.Columns[(int)Col.MAXDEC].Visibility = Visibility.Collapsed;
                dBase.Columns[(int)Col.VALUE].Visibility = Visibility.Visible;
                dBase.Columns[(int)Col.DEFAULTDEC].Visibility = Visibility.Visible;
                dBase.Columns[(int)Col.MIN].Visibility = Visibility.Visible;
                dBase.Columns[(int)Col.MAX].Visibility = Visibility.Visible;
                if (bCompareFile) dBase.Columns[(int)Col.FILE_VALUE].Visibility = Visibility.Visible;
            }
            else
            {
                dBase.Columns[(int)Col.VALUEHEX].Visibility = Visibility.Visible;
                dBase.Columns[(int)Col.DEFAULT].Visibility = Visibility.Visible;
                dBase.Columns[(int)Col.MINDEC].Visibility = Visibility.Visible;
                dBase.Columns[(int)Col.MAXDEC].Visibility = Visibility.Visible;
                dBase.Columns[(int)Col.VALUE].Visibility = Visibility.Collapsed;
                dBase.Columns[(int)Col.DEFAULTDEC].Visibility = Visibility.Collapsed;
                dBase.Columns[(int)Col.MIN].Visibility = Visibility.Collapsed;
                dBase.Columns[(int)Col.MAX].Visibility = Visibility.Collapsed;
                if (bCompareFile) dBase.Columns[(int)Col.FILE_VALUE_HEX].Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Resets every row's comparison data: an empty decimal value, "0x" as hex, the starting
        /// brush that FillDataGrid uses, and black text.
        /// </summary>
        private void InitComparisonData()
        {
            for (int i = 0; i < listDs402.ObjList.Count; i++)
            {
                listDs402.ObjList[i].FileValDec = "";
                listDs402.ObjList[i].FileValHex = "0x";
                listDs402.ObjList[i].CompBackColor = (Brush)new BrushConverter().ConvertFrom("#FFE5FFFF");
                listDs402.ObjList[i].CompForeColor = Brushes.Black;
            }
        }
        /// <summary>
        /// Checked shows only the rows that differ from the loaded file through tab 998; unchecked
        /// returns to the current group tab, which also re-reads it.
        /// </summary>
        private void chkCompSort_Click(object sender, RoutedEventArgs e)
        {
            if (chkCompSort.IsChecked == true)
            {
                ShowRowsParameters(998, Selected_Axis, null);
            }
            else
                ShowRowsParameters(nCurrentIndexTab, Selected_Axis, null);
        }

        /// <summary>
        /// Busy-waits MS milliseconds while pumping messages with the Windows Forms DoEvents, so
        /// the UI and queued work keep running during the wait. The loop exits once the clock
        /// passes the target time. Because of the pumping, other event handlers can run inside the
        /// wait. The return value is the time at exit.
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
    }
}
