/*
 * Provides a WPF panel for editing eight indexer entries. Each entry has a type, distance,
 * velocity, acceleration, deceleration and registration distance. The constructor fills the
 * next-index pickers, sets unit captions, loads default offline values into an 8×8 table and
 * builds eight 11-entry address tables, one per index, at object numbers 0x3100 through 0x3107.
 * After construction, edits go out through one shared BaseProtocol instance. Type combo changes
 * send a 16-bit word to sub-index 1 of that index's object. Key presses in the numeric boxes send
 * a signed 32-bit value to the address held by the box itself.
 */
using System;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;

using System.Runtime.InteropServices;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelIndexerSetup.xaml
    /// </summary>
    public partial class PanelIndexerSetup : UserControl,IPanel
    {
        /// <summary>
        /// Imports Win32 FindWindow; callers pass IntPtr.Zero in the first parameter so a top-level
        /// window is matched by caption alone, and SetLastError lets Marshal.GetLastWin32Error
        /// explain an IntPtr.Zero result.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        private static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);

        /// <summary>
        /// Imports Win32 PostMessage, which queues the message on the target window's thread and
        /// returns without waiting for it to be processed; a nonzero return means the message was
        /// queued.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern int PostMessage(IntPtr hWnd, uint msg, int wParam, int lParam);
        /// <summary>
        /// Standard Win32 message number that asks a window to close, for use with PostMessage.
        /// </summary>
        private const uint WM_CLOSE = 0x0010;

        /// <summary>
        /// Single protocol object shared by every edit handler in this panel, so all parameter
        /// writes made here pass through this one instance.
        /// </summary>
        private BaseProtocol msg = new BaseProtocol();
        private ushort ValDirection =0;
        private bool isActive = false;
        /// <summary>
        /// Base object number of index 0; 12544 is the decimal form of 0x3100, which the
        /// constructor assigns again. Index n uses base + n, so the eight indexes span 0x3100 to
        /// 0x3107.
        /// </summary>
        private ushort nStartIndexVect = 12544;
        private bool bBackupToFile = false;
        private UInt32 nCounterBackUpObject = 0;

        /// <summary>
        /// Readonly, so any lock taken on it refers to the same instance for the panel's whole
        /// lifetime.
        /// </summary>
        readonly object sync = new object();

        private TextWriter tw;
        private StringWriter sw = new System.IO.StringWriter();
        private StringBuilder sb;
        private _OBJECT_INDEX_ IndexCopy = new _OBJECT_INDEX_();
        /// <summary>
        /// Address table for index 0, filled in the constructor: entry i addresses sub-index i + 1
        /// of object 0x3100, with length 4 for entries 1 to 6 and length 2 otherwise. IndexData1 to
        /// IndexData7 repeat this layout at 0x3101 to 0x3107.
        /// </summary>
        private _OBJECT_TUNINNG_[] IndexData0 = new _OBJECT_TUNINNG_[11];
        private _OBJECT_TUNINNG_[] IndexData1 = new _OBJECT_TUNINNG_[11];
        private _OBJECT_TUNINNG_[] IndexData2 = new _OBJECT_TUNINNG_[11];
        private _OBJECT_TUNINNG_[] IndexData3 = new _OBJECT_TUNINNG_[11];
        private _OBJECT_TUNINNG_[] IndexData4 = new _OBJECT_TUNINNG_[11];
        private _OBJECT_TUNINNG_[] IndexData5 = new _OBJECT_TUNINNG_[11];
        private _OBJECT_TUNINNG_[] IndexData6 = new _OBJECT_TUNINNG_[11];
        private _OBJECT_TUNINNG_[] IndexData7 = new _OBJECT_TUNINNG_[11];

        /// <summary>
        /// Offline defaults for 8 indexes by 8 entries, filled by InitialIndexParameter; the
        /// numeric settings are kept as strings, while Action, NextIndex and Type are kept as
        /// numbers.
        /// </summary>
        private _OBJECT_INDEXOffLine_[,] IndexDataOffline = new _OBJECT_INDEXOffLine_[8, 8];

        private ushort nDrvFamily;
        private string sCulture;
        /// <summary>
        /// Timer with a 1000 ms interval, created stopped; its Elapsed event fires on a thread-pool
        /// thread, so a handler that touches controls must go through the Dispatcher.
        /// </summary>
        private System.Timers.Timer timerReadParam = new System.Timers.Timer(1000);

        /// <summary>
        /// Builds the panel in a fixed order. InitializeComponent must come first, because every
        /// later step writes into the XAML controls. Labels and picker items follow, then the
        /// offline defaults, then the eight address tables, and last the index numbers and the
        /// culture string.
        /// </summary>
        public PanelIndexerSetup()
        {
            InitializeComponent();
            Setup_BrandUI();

            // Fills each next-index picker with 0 to 63, so an item's position equals its value.
            for (int i = 0; i < 64; i++)
            {
                this.cbxNextIndex0.Items.Add(i);
                this.cbxNextIndex1.Items.Add(i);
                this.cbxNextIndex2.Items.Add(i);
                this.cbxNextIndex3.Items.Add(i);
                this.cbxNextIndex4.Items.Add(i);
                this.cbxNextIndex5.Items.Add(i);
                this.cbxNextIndex6.Items.Add(i);
                this.cbxNextIndex7.Items.Add(i);
            }

            // Resets the backup flag and the base object number to the same values the field
            // initializers gave, so the steps below get them regardless of those initializers.
            bBackupToFile = false;
            nStartIndexVect = 0x3100;
            SetLabelIndex(0x3100);
            // The offline defaults are loaded before SetIndexParameter runs; at this point the
            // IndexData arrays have not been set up yet, since the loops below fill them.
            InitialIndexParameter();
            SetIndexParameter();

            // Index 0 table: entry 0 gets sub-index 1 with length 2, entries 1 to 6 get
            // sub-indexes 2 to 7 with length 4, and entries 7 to 10 get sub-indexes 8 to 11 with
            // length 2. For example, entry 3 yields object 0x3100, sub-index 4, length 4.
            for (uint i = 0; i < this.IndexData0.Length; i++)
            {
                this.IndexData0[i] = new _OBJECT_TUNINNG_(); ;
                this.IndexData0[i].Index = nStartIndexVect;
                this.IndexData0[i].SubIdx = (byte)(i + 1);
                this.IndexData0[i].Lenght = 2;

                // The range covers i = 1 to 6 only; the first entry and the four trailing entries
                // keep the length 2 set just above.
                if ((i > 0) && (i < 7)) this.IndexData0[i].Lenght = 4;
            }

            // Same layout as index 0, shifted to the next object number; with base 0x3100 this
            // table addresses 0x3101.
            for (uint i = 0; i < this.IndexData1.Length; i++)
            {
                this.IndexData1[i] = new _OBJECT_TUNINNG_(); ;
                // The sum is cast back to ushort because ushort + int yields int; here 0x3100 + 1
                // gives 0x3101.
                this.IndexData1[i].Index = (ushort)(nStartIndexVect + 1);
                this.IndexData1[i].SubIdx = (byte)(i + 1);
                this.IndexData1[i].Lenght = 2;

                if ((i > 0) && (i < 7)) this.IndexData1[i].Lenght = 4;
            }

            for (uint i = 0; i < this.IndexData2.Length; i++)
            {
                this.IndexData2[i] = new _OBJECT_TUNINNG_(); ;
                this.IndexData2[i].Index = (ushort)(nStartIndexVect + 2);
                this.IndexData2[i].SubIdx = (byte)(i + 1);
                this.IndexData2[i].Lenght = 2;

                if ((i > 0) && (i < 7)) this.IndexData2[i].Lenght = 4;
            }

            for (uint i = 0; i < this.IndexData3.Length; i++)
            {
                this.IndexData3[i] = new _OBJECT_TUNINNG_(); ;
                // Worked case: IndexData3[2] ends up at object 0x3103, sub-index 3, length 4,
                // while IndexData3[0] is at sub-index 1 with length 2.
                this.IndexData3[i].Index = (ushort)(nStartIndexVect + 3);
                this.IndexData3[i].SubIdx = (byte)(i + 1);
                this.IndexData3[i].Lenght = 2;

                if ((i > 0) && (i < 7)) this.IndexData3[i].Lenght = 4;
            }

            for (uint i = 0; i < this.IndexData4.Length; i++)
            {
                this.IndexData4[i] = new _OBJECT_TUNINNG_(); ;
                this.IndexData4[i].Index = (ushort)(nStartIndexVect + 4);
                this.IndexData4[i].SubIdx = (byte)(i + 1);
                this.IndexData4[i].Lenght = 2;

                if ((i > 0) && (i < 7)) this.IndexData4[i].Lenght = 4;
            }

            for (uint i = 0; i < this.IndexData5.Length; i++)
            {
                this.IndexData5[i] = new _OBJECT_TUNINNG_(); ;
                this.IndexData5[i].Index = (ushort)(nStartIndexVect + 5);
                this.IndexData5[i].SubIdx = (byte)(i + 1);
                this.IndexData5[i].Lenght = 2;

                if ((i > 0) && (i < 7)) this.IndexData5[i].Lenght = 4;
            }

            for (uint i = 0; i < this.IndexData6.Length; i++)
            {
                this.IndexData6[i] = new _OBJECT_TUNINNG_(); ;
                this.IndexData6[i].Index = (ushort)(nStartIndexVect + 6);
                this.IndexData6[i].SubIdx = (byte)(i + 1);
                this.IndexData6[i].Lenght = 2;

                if ((i > 0) && (i < 7)) this.IndexData6[i].Lenght = 4;
            }

            for (uint i = 0; i < this.IndexData7.Length; i++)
            {
                this.IndexData7[i] = new _OBJECT_TUNINNG_(); ;
                // The last table sits at base + 7, which is 0x3107, the end of the eight-object
                // span.
                this.IndexData7[i].Index = (ushort)(nStartIndexVect + 7);
                this.IndexData7[i].SubIdx = (byte)(i + 1);
                this.IndexData7[i].Lenght = 2;

                if ((i > 0) && (i < 7)) this.IndexData7[i].Lenght = 4;
            }

            // Placed after all eight loops, so it runs with every IndexData entry already in
            // place.
            SetIndexNumber();
            // Copies the culture string once at construction; later changes to ParserFile.Culture
            // do not update this field.
            sCulture = ParserFile.Culture;
        }

        /// <summary>
        /// Sets unit captions for indexes 0 and 1 only. Each chained assignment gives both fields
        /// of a pair the same string: velocity and registration velocity show rpm, and acceleration
        /// and deceleration show rpm^2.
        /// </summary>
        private void Setup_BrandUI()
        {
            string _rpm = "rpm";
            string _rpm2 = "rpm^2";

            this.txtidxRegVel0.Text =
            this.txtidxVel0.Text = _rpm;

            this.txtidxDec0.Text =
            this.txtidxAcc0.Text = _rpm2;

            this.txtidxRegVel1.Text =
            this.txtidxVel1.Text = _rpm;

            this.txtidxDec1.Text =
            this.txtidxAcc1.Text = _rpm2;
        }

        /// <summary>
        /// Writes one identical default set into all 64 offline slots, with j and i both running 0
        /// to 7. Any earlier edits to the table are overwritten each time this runs.
        /// </summary>
        private void InitialIndexParameter()
        {
            for (int j = 0; j < 8; j++)
            {
                for (int i = 0; i < 8; i++)
                {
                    // Values are stored as text; only Action (0x02), NextIndex (0) and Type (1)
                    // are assigned as numbers.
                    this.IndexDataOffline[j, i].Acceleration = "20000000";
                    this.IndexDataOffline[j, i].Action = 0x02;
                    this.IndexDataOffline[j, i].Deceleration = "20000000";
                    this.IndexDataOffline[j, i].Distance = "0";
                    this.IndexDataOffline[j, i].DwellTime = "1000";
                    this.IndexDataOffline[j, i].NextIndex = 0;
                    this.IndexDataOffline[j, i].RegDistance = "100000";
                    this.IndexDataOffline[j, i].RegVelocity = "1000000";
                    this.IndexDataOffline[j, i].RepeatCnt = "1";
                    this.IndexDataOffline[j, i].Type = 1;
                    this.IndexDataOffline[j, i].Velocity = "20000000";

                }
            }

        }

        /// <summary>
        /// Sends index 0's type as a 16-bit word to IndexData0[0], which is object 0x3100,
        /// sub-index 1. The combo position itself is the value written, so reordering the XAML
        /// items changes what is sent.
        /// </summary>
        private void cbxIndexType0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // IsLoaded is false while the control is still being built, so selection changes
            // raised during initialization are not written out.
            if (!cbxIndexType0.IsLoaded) return;
            // SelectedIndex is -1 when nothing is selected; without this guard, the ushort cast
            // would turn it into 65535.
            if (cbxIndexType0.SelectedIndex < 0) return;
            
            msg.WriteSdoWord(this.IndexData0[0].Index, this.IndexData0[0].SubIdx, (ushort)(this.cbxIndexType0.SelectedIndex));
        }

        /// <summary>
        /// Same flow as index 0, targeting object 0x3101, sub-index 1.
        /// </summary>
        private void cbxIndexType1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxIndexType1.IsLoaded) return;
            if (cbxIndexType1.SelectedIndex < 0) return;

            msg.WriteSdoWord(this.IndexData1[0].Index, this.IndexData1[0].SubIdx, (ushort)(this.cbxIndexType1.SelectedIndex));
        }

        private void cbxIndexType2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxIndexType2.IsLoaded) return;
            if (cbxIndexType2.SelectedIndex < 0) return;

            msg.WriteSdoWord(this.IndexData2[0].Index, this.IndexData2[0].SubIdx, (ushort)(this.cbxIndexType2.SelectedIndex));
        }

        /// <summary>
        /// Targets object 0x3103, sub-index 1, with the same guards as the other type handlers.
        /// </summary>
        private void cbxIndexType3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxIndexType3.IsLoaded) return;
            if (cbxIndexType3.SelectedIndex < 0) return;

            msg.WriteSdoWord(this.IndexData3[0].Index, this.IndexData3[0].SubIdx, (ushort)(this.cbxIndexType3.SelectedIndex));
        }

        private void cbxIndexType4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxIndexType4.IsLoaded) return;
            if (cbxIndexType4.SelectedIndex < 0) return;

            msg.WriteSdoWord(this.IndexData4[0].Index, this.IndexData4[0].SubIdx, (ushort)(this.cbxIndexType4.SelectedIndex));
        }

        /// <summary>
        /// Targets object 0x3105, sub-index 1.
        /// </summary>
        private void cbxIndexType5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxIndexType5.IsLoaded) return;
            if (cbxIndexType5.SelectedIndex < 0) return;

            msg.WriteSdoWord(this.IndexData5[0].Index, this.IndexData5[0].SubIdx, (ushort)(this.cbxIndexType5.SelectedIndex));
        }

        private void cbxIndexType6_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxIndexType6.IsLoaded) return;
            if (cbxIndexType6.SelectedIndex < 0) return;

            msg.WriteSdoWord(this.IndexData6[0].Index, this.IndexData6[0].SubIdx, (ushort)(this.cbxIndexType6.SelectedIndex));
        }

        /// <summary>
        /// Writes index 7's type to object 0x3107, sub-index 1, once the guards pass.
        /// </summary>
        private void cbxIndexType7_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxIndexType0.IsLoaded) return;
            if (cbxIndexType7.SelectedIndex < 0) return;
            msg.WriteSdoWord(this.IndexData7[0].Index, this.IndexData7[0].SubIdx, (ushort)(this.cbxIndexType7.SelectedIndex));
        }

        /// <summary>
        /// Runs on every key press in index 0's distance box, and writes only when IsChanged
        /// returns true. The value goes out as a signed 32-bit SDO write to the Index and SubIdx
        /// stored on the box, not to the IndexData tables.
        /// </summary>
        private void txtDistance0_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtDistance0.IsChanged())
            {
                // oprVal.DATA32S supplies the value in signed 32-bit form, so a negative distance
                // is sent as a negative number.
                msg.WriteSdoSDWord(this.txtDistance0.Index, this.txtDistance0.SubIdx, this.txtDistance0.oprVal.DATA32S);
            }
        }

        /// <summary>
        /// Index 1 distance; this uses the same flow as index 0, with the address taken from
        /// txtDistance1.
        /// </summary>
        private void txtDistance1_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtDistance1.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtDistance1.Index, this.txtDistance1.SubIdx, this.txtDistance1.oprVal.DATA32S);
            }
        }
        private void txtDistance2_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtDistance2.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtDistance2.Index, this.txtDistance2.SubIdx, this.txtDistance2.oprVal.DATA32S);
            }
        }

        private void txtDistance3_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtDistance3.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtDistance3.Index, this.txtDistance3.SubIdx, this.txtDistance3.oprVal.DATA32S);
            }
        }

        private void txtDistance4_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtDistance4.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtDistance4.Index, this.txtDistance4.SubIdx, this.txtDistance4.oprVal.DATA32S);
            }
        }

        private void txtDistance5_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtDistance5.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtDistance5.Index, this.txtDistance5.SubIdx, this.txtDistance5.oprVal.DATA32S);
            }
        }

        private void txtDistance6_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtDistance6.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtDistance6.Index, this.txtDistance6.SubIdx, this.txtDistance6.oprVal.DATA32S);
            }
        }

        /// <summary>
        /// Last distance handler; the target address comes from txtDistance7, so it is fixed where
        /// that control is declared rather than here.
        /// </summary>
        private void txtDistance7_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtDistance7.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtDistance7.Index, this.txtDistance7.SubIdx, this.txtDistance7.oprVal.DATA32S);
            }
        }

        /// <summary>
        /// Velocity boxes follow the distance pattern: a key press causes a signed 32-bit write
        /// only when IsChanged returns true.
        /// </summary>
        private void txtVelocity0_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtVelocity0.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtVelocity0.Index, this.txtVelocity0.SubIdx, this.txtVelocity0.oprVal.DATA32S);
            }
        }
        /// <summary>
        /// Index 1 velocity; the target address is read from txtVelocity1's own Index and SubIdx.
        /// </summary>
        private void txtVelocity1_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtVelocity1.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtVelocity1.Index, this.txtVelocity1.SubIdx, this.txtVelocity1.oprVal.DATA32S);
            }
        }

        private void txtVelocity2_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtVelocity2.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtVelocity2.Index, this.txtVelocity2.SubIdx, this.txtVelocity2.oprVal.DATA32S);
            }
        }

        private void txtVelocity3_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtVelocity3.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtVelocity3.Index, this.txtVelocity3.SubIdx, this.txtVelocity3.oprVal.DATA32S);
            }
        }

        private void txtVelocity4_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtVelocity4.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtVelocity4.Index, this.txtVelocity4.SubIdx, this.txtVelocity4.oprVal.DATA32S);
            }
        }

        private void txtVelocity5_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtVelocity5.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtVelocity5.Index, this.txtVelocity5.SubIdx, this.txtVelocity5.oprVal.DATA32S);
            }
        }

        private void txtVelocity6_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtVelocity6.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtVelocity6.Index, this.txtVelocity6.SubIdx, this.txtVelocity6.oprVal.DATA32S);
            }
        }

        /// <summary>
        /// Last velocity handler; it sends the signed 32-bit value through the shared protocol
        /// object.
        /// </summary>
        private void txtVelocity7_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtVelocity7.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtVelocity7.Index, this.txtVelocity7.SubIdx, this.txtVelocity7.oprVal.DATA32S);
            }
        }

        /// <summary>
        /// Acceleration for index 0; the write is signed 32-bit, like distance and velocity, even
        /// though the offline default acceleration is a positive value.
        /// </summary>
        private void txtAcceleration0_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtAcceleration0.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtAcceleration0.Index, this.txtAcceleration0.SubIdx, this.txtAcceleration0.oprVal.DATA32S);
            }
        }
        /// <summary>
        /// Index 1 acceleration, using the address stored on txtAcceleration1.
        /// </summary>
        private void txtAcceleration1_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtAcceleration1.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtAcceleration1.Index, this.txtAcceleration1.SubIdx, this.txtAcceleration1.oprVal.DATA32S);
            }
        }
        private void txtAcceleration2_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtAcceleration2.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtAcceleration2.Index, this.txtAcceleration2.SubIdx, this.txtAcceleration2.oprVal.DATA32S);
            }
        }

        private void txtAcceleration3_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtAcceleration3.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtAcceleration3.Index, this.txtAcceleration3.SubIdx, this.txtAcceleration3.oprVal.DATA32S);
            }
        }

        private void txtAcceleration4_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtAcceleration4.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtAcceleration4.Index, this.txtAcceleration4.SubIdx, this.txtAcceleration4.oprVal.DATA32S);
            }
        }

        private void txtAcceleration5_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtAcceleration5.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtAcceleration5.Index, this.txtAcceleration5.SubIdx, this.txtAcceleration5.oprVal.DATA32S);
            }
        }

        private void txtAcceleration6_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtAcceleration6.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtAcceleration6.Index, this.txtAcceleration6.SubIdx, this.txtAcceleration6.oprVal.DATA32S);
            }
        }

        private void txtAcceleration7_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtAcceleration7.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtAcceleration7.Index, this.txtAcceleration7.SubIdx, this.txtAcceleration7.oprVal.DATA32S);
            }
        }

        /// <summary>
        /// The deceleration handlers use the same change check and signed 32-bit write as the
        /// acceleration handlers.
        /// </summary>
        private void txtDeceleration0_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtDeceleration0.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtDeceleration0.Index, this.txtDeceleration0.SubIdx, this.txtDeceleration0.oprVal.DATA32S);
            }
        }
        /// <summary>
        /// Index 1 deceleration; nothing is sent on key presses for which IsChanged returns false.
        /// </summary>
        private void txtDeceleration1_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtDeceleration1.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtDeceleration1.Index, this.txtDeceleration1.SubIdx, this.txtDeceleration1.oprVal.DATA32S);
            }
        }

        private void txtDeceleration2_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtDeceleration2.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtDeceleration2.Index, this.txtDeceleration2.SubIdx, this.txtDeceleration2.oprVal.DATA32S);
            }
        }

        private void txtDeceleration3_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtDeceleration3.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtDeceleration3.Index, this.txtDeceleration3.SubIdx, this.txtDeceleration3.oprVal.DATA32S);
            }
        }

        private void txtDeceleration4_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtDeceleration4.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtDeceleration4.Index, this.txtDeceleration4.SubIdx, this.txtDeceleration4.oprVal.DATA32S);
            }
        }

        private void txtDeceleration5_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtDeceleration5.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtDeceleration5.Index, this.txtDeceleration5.SubIdx, this.txtDeceleration5.oprVal.DATA32S);
            }
        }

        private void txtDeceleration6_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtDeceleration6.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtDeceleration6.Index, this.txtDeceleration6.SubIdx, this.txtDeceleration6.oprVal.DATA32S);
            }
        }

        private void txtDeceleration7_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtDeceleration7.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtDeceleration7.Index, this.txtDeceleration7.SubIdx, this.txtDeceleration7.oprVal.DATA32S);
            }
        }

        /// <summary>
        /// Registration distance for index 0 is written as a signed 32-bit value through the shared
        /// protocol object whenever IsChanged returns true on a key press.
        /// </summary>
        private void txtRegDistance0_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtRegDistance0.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtRegDistance0.Index, this.txtRegDistance0.SubIdx, this.txtRegDistance0.oprVal.DATA32S);
            }

        }
        /// <summary>
        /// Index 1 registration distance, addressed by txtRegDistance1's own Index and SubIdx.
        /// </summary>
        private void txtRegDistance1_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtRegDistance1.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtRegDistance1.Index, this.txtRegDistance1.SubIdx, this.txtRegDistance1.oprVal.DATA32S);
            }

        }

        private void txtRegDistance2_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtRegDistance2.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtRegDistance2.Index, this.txtRegDistance2.SubIdx, this.txtRegDistance2.oprVal.DATA32S);
            }

        }

        private void txtRegDistance3_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtRegDistance3.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtRegDistance3.Index, this.txtRegDistance3.SubIdx, this.txtRegDistance3.oprVal.DATA32S);
            }

        }

        private void txtRegDistance4_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtRegDistance4.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtRegDistance4.Index, this.txtRegDistance4.SubIdx, this.txtRegDistance4.oprVal.DATA32S);
            }

        }

        private void txtRegDistance5_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtRegDistance5.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtRegDistance5.Index, this.txtRegDistance5.SubIdx, this.txtRegDistance5.oprVal.DATA32S);
            }

        }

        private void txtRegDistance6_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtRegDistance6.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtRegDistance6.Index, this.txtRegDistance6.SubIdx, this.txtRegDistance6.oprVal.DATA32S);
            }

        }

        /// <summary>
        /// Last handler of the panel; like every text handler above it, it sends nothing on key
        /// presses for which IsChanged returns false.
        /// </summary>
        private void txtRegDistance7_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtRegDistance7.IsChanged())
            {
                msg.WriteSdoSDWord(this.txtRegDistance7.Index, this.txtRegDistance7.SubIdx, this.txtRegDistance7.oprVal.DATA32S);
            }

        }
    }
}
