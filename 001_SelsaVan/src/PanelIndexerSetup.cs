/*
 * Builds the index-edit panel entirely in code. The panel is a grid of eight index rows, each with
 * a type selector, eight numeric edit boxes, next-index and action selectors, and copy/paste
 * buttons. A row of four text blocks sits above each group of four index rows, and a bottom bar
 * holds save, restore, copy, refresh, a progress bar and previous/next buttons.
 * InitializeComponent fills the class fields through the out parameters of CreateIndexRow and
 * CreateSpeedRow, then attaches each field's handlers, and PlaceInGrid puts every element in its
 * cell. IndexEditEnable switches all numeric boxes together, the timer callback rereads
 * parameters, and WriteEeprom sends a single drive command.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Timers;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using System.Windows.Threading;



namespace SelsaVan
{
    public partial class PanelIndexerSetup : System.Windows.Controls.UserControl, IPanel
    {
        /// <summary>
        /// 인덱스 설정 및 하위 한개의 인덱스 데이터를 EEPROM Write 하기 위해 사용되는 구조체
        /// </summary>
        struct _OBJECT_INDEX_
        {
            /// <summary>
            /// The motion values are held as text, while the type, next-index and action selections
            /// are held as ints.
            /// </summary>
            public int Type;
            public string Distance;
            public string Velocity;
            public string Acceleration;
            public string Deceleration;
            public string RegVelocity;
            public string RegDistance;
            public string RepeatCnt;
            public string DwellTime;
            public int NextIndex;
            public int Action;
        }

       /// <summary>
       /// OffLine 인덱스 설정 데이터를 EEPROM으로 읽기 위해 사용되는 구조체
       /// </summary>
        struct _OBJECT_INDEXOffLine_
        {
            /// <summary>
            /// Has the same field set as the write structure but is a separate type, so values from
            /// one cannot be assigned to the other without copying field by field.
            /// </summary>
            public int Type;
            public string Distance;
            public string Velocity;
            public string Acceleration;
            public string Deceleration;
            public string RegVelocity;
            public string RegDistance;
            public string RepeatCnt;
            public string DwellTime;
            public int NextIndex;
            public int Action;
        }


        /// <summary>
        /// 인덱스 속도 조그 데이터 읽기에 사용하는 구조체
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            /// <summary>
            /// Has the same three fields as the PanelProcGeneral struct of this name, where Lenght
            /// selects a 1-, 2- or 4-byte read of the object at Index/SubIdx.
            /// </summary>
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;

        }

        #region Layout

        /// <summary>
        /// Row 0 takes the remaining height for the index group box, and the auto-height row 1
        /// holds the button bar.
        /// </summary>
        internal Grid gridInderSetup;
        internal GroupBox gbxIndexEdit;

        /// <summary>
        /// Set 0 sits in grid row 0 above indexes 0–3, and set 1 sits in row 5 above indexes 4–7.
        /// </summary>
        internal TextBlock txtidxVel0, txtidxAcc0, txtidxDec0, txtidxRegVel0;
        internal TextBlock txtidxVel1, txtidxAcc1, txtidxDec1, txtidxRegVel1;

        /// <summary>
        /// The digit suffix is the index number; indexes 0–3 occupy grid rows 1–4 and indexes 4–7
        /// occupy rows 6–9, so rows 0 and 5 are left for the speed blocks.
        /// </summary>
        internal Label lbIndex0, lbIndex1, lbIndex2, lbIndex3, lbIndex4, lbIndex5, lbIndex6, lbIndex7;
        internal ComboBox cbxIndexType0, cbxIndexType1, cbxIndexType2, cbxIndexType3, cbxIndexType4, cbxIndexType5, cbxIndexType6, cbxIndexType7;
        internal DriveCM.CoolTextBox txtDistance0, txtDistance1, txtDistance2, txtDistance3, txtDistance4, txtDistance5, txtDistance6, txtDistance7;
        internal DriveCM.CoolTextBox txtVelocity0, txtVelocity1, txtVelocity2, txtVelocity3, txtVelocity4, txtVelocity5, txtVelocity6, txtVelocity7;
        internal DriveCM.CoolTextBox txtAcceleration0, txtAcceleration1, txtAcceleration2, txtAcceleration3, txtAcceleration4, txtAcceleration5, txtAcceleration6, txtAcceleration7;
        internal DriveCM.CoolTextBox txtDeceleration0, txtDeceleration1, txtDeceleration2, txtDeceleration3, txtDeceleration4, txtDeceleration5, txtDeceleration6, txtDeceleration7;
        internal DriveCM.CoolTextBox txtRegDistance0, txtRegDistance1, txtRegDistance2, txtRegDistance3, txtRegDistance4, txtRegDistance5, txtRegDistance6, txtRegDistance7;
        internal DriveCM.CoolTextBox txtRegVelocity0, txtRegVelocity1, txtRegVelocity2, txtRegVelocity3, txtRegVelocity4, txtRegVelocity5, txtRegVelocity6, txtRegVelocity7;
        internal DriveCM.CoolTextBox txtRepCnt0, txtRepCnt1, txtRepCnt2, txtRepCnt3, txtRepCnt4, txtRepCnt5, txtRepCnt6, txtRepCnt7;
        internal DriveCM.CoolTextBox txtDwellTime0, txtDwellTime1, txtDwellTime2, txtDwellTime3, txtDwellTime4, txtDwellTime5, txtDwellTime6, txtDwellTime7;
        internal ComboBox cbxNextIndex0, cbxNextIndex1, cbxNextIndex2, cbxNextIndex3, cbxNextIndex4, cbxNextIndex5, cbxNextIndex6, cbxNextIndex7;
        internal ComboBox cbxAction0, cbxAction1, cbxAction2, cbxAction3, cbxAction4, cbxAction5, cbxAction6, cbxAction7;
        internal Button btCopy0, btCopy1, btCopy2, btCopy3, btCopy4, btCopy5, btCopy6, btCopy7;
        internal Button btPaste0, btPaste1, btPaste2, btPaste3, btPaste4, btPaste5, btPaste6, btPaste7;

        internal Button btSaveIndex;
        internal Button btRestoreIndex;
        internal Button btCopyIndex;
        internal Button btRefreshIndex;
        internal ProgressBar pgbSaveReadFile;
        internal Button btPrevIndex;
        internal Button btNextIndex;

        /// <summary>
        /// Every control field stays null until its CreateIndexRow or CreateSpeedRow call returns,
        /// so the handlers for each row are attached only after that row's call. The 14 columns
        /// match the 0–13 column indexes used by CreateIndexRow.
        /// </summary>
        private void InitializeComponent()
        {
            // The edit boxes' TextBoxes select their text on focus, as the XAML-built panels set up
            // with a TextBox style.
            Style textBoxStyle = new Style(typeof(TextBox));
            textBoxStyle.Setters.Add(new EventSetter(GotFocusEvent, new RoutedEventHandler(TextBox_GotFocus)));
            Resources.Add(typeof(TextBox), textBoxStyle);

            gridInderSetup = new Grid();
            gridInderSetup.RowDefinitions.Add(new RowDefinition());
            gridInderSetup.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Content = gridInderSetup;

            gbxIndexEdit = new GroupBox();
            gbxIndexEdit.Header = "Index Edit";
            PlaceInGrid(gridInderSetup, gbxIndexEdit, 0, 0);

            Grid gridIndex = new Grid();
            for (int c = 0; c < 14; c++)
                gridIndex.ColumnDefinitions.Add(new ColumnDefinition());
            for (int r = 0; r < 10; r++)
                gridIndex.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            gbxIndexEdit.Content = gridIndex;

            // 인덱스 0 ~ 3
            CreateSpeedRow(gridIndex, 0, out txtidxVel0, out txtidxAcc0, out txtidxDec0, out txtidxRegVel0);

            CreateIndexRow(gridIndex, 1, out lbIndex0, out cbxIndexType0, out txtDistance0, out txtVelocity0, out txtAcceleration0,
                out txtDeceleration0, out txtRegDistance0, out txtRegVelocity0, out txtRepCnt0, out txtDwellTime0,
                out cbxNextIndex0, out cbxAction0, out btCopy0, out btPaste0);
            cbxIndexType0.SelectionChanged += new SelectionChangedEventHandler(cbxIndexType0_SelectionChanged);
            cbxNextIndex0.SelectionChanged += new SelectionChangedEventHandler(cbxNextIndex0_SelectionChanged);
            cbxAction0.SelectionChanged += new SelectionChangedEventHandler(cbxAction0_SelectionChanged);
            btCopy0.Click += new RoutedEventHandler(btCopy0_Click);
            btPaste0.Click += new RoutedEventHandler(btPaste0_Click);
            txtDistance0.KeyDown += new KeyEventHandler(txtDistance0_KeyDown);
            txtVelocity0.KeyDown += new KeyEventHandler(txtVelocity0_KeyDown);
            txtAcceleration0.KeyDown += new KeyEventHandler(txtAcceleration0_KeyDown);
            txtDeceleration0.KeyDown += new KeyEventHandler(txtDeceleration0_KeyDown);
            txtRegDistance0.KeyDown += new KeyEventHandler(txtRegDistance0_KeyDown);
            txtRegVelocity0.KeyDown += new KeyEventHandler(txtRegVelocity0_KeyDown);
            txtRepCnt0.KeyDown += new KeyEventHandler(txtRepCnt0_KeyDown);
            txtDwellTime0.KeyDown += new KeyEventHandler(txtDwellTime0_KeyDown);

            CreateIndexRow(gridIndex, 2, out lbIndex1, out cbxIndexType1, out txtDistance1, out txtVelocity1, out txtAcceleration1,
                out txtDeceleration1, out txtRegDistance1, out txtRegVelocity1, out txtRepCnt1, out txtDwellTime1,
                out cbxNextIndex1, out cbxAction1, out btCopy1, out btPaste1);
            cbxIndexType1.SelectionChanged += new SelectionChangedEventHandler(cbxIndexType1_SelectionChanged);
            cbxNextIndex1.SelectionChanged += new SelectionChangedEventHandler(cbxNextIndex1_SelectionChanged);
            cbxAction1.SelectionChanged += new SelectionChangedEventHandler(cbxAction1_SelectionChanged);
            btCopy1.Click += new RoutedEventHandler(btCopy1_Click);
            btPaste1.Click += new RoutedEventHandler(btPaste1_Click);
            txtDistance1.KeyDown += new KeyEventHandler(txtDistance1_KeyDown);
            txtVelocity1.KeyDown += new KeyEventHandler(txtVelocity1_KeyDown);
            txtAcceleration1.KeyDown += new KeyEventHandler(txtAcceleration1_KeyDown);
            txtDeceleration1.KeyDown += new KeyEventHandler(txtDeceleration1_KeyDown);
            txtRegDistance1.KeyDown += new KeyEventHandler(txtRegDistance1_KeyDown);
            txtRegVelocity1.KeyDown += new KeyEventHandler(txtRegVelocity1_KeyDown);
            txtRepCnt1.KeyDown += new KeyEventHandler(txtRepCnt1_KeyDown);
            txtDwellTime1.KeyDown += new KeyEventHandler(txtDwellTime1_KeyDown);

            CreateIndexRow(gridIndex, 3, out lbIndex2, out cbxIndexType2, out txtDistance2, out txtVelocity2, out txtAcceleration2,
                out txtDeceleration2, out txtRegDistance2, out txtRegVelocity2, out txtRepCnt2, out txtDwellTime2,
                out cbxNextIndex2, out cbxAction2, out btCopy2, out btPaste2);
            cbxIndexType2.SelectionChanged += new SelectionChangedEventHandler(cbxIndexType2_SelectionChanged);
            cbxNextIndex2.SelectionChanged += new SelectionChangedEventHandler(cbxNextIndex2_SelectionChanged);
            cbxAction2.SelectionChanged += new SelectionChangedEventHandler(cbxAction2_SelectionChanged);
            btCopy2.Click += new RoutedEventHandler(btCopy2_Click);
            btPaste2.Click += new RoutedEventHandler(btPaste2_Click);
            txtDistance2.KeyDown += new KeyEventHandler(txtDistance2_KeyDown);
            txtVelocity2.KeyDown += new KeyEventHandler(txtVelocity2_KeyDown);
            txtAcceleration2.KeyDown += new KeyEventHandler(txtAcceleration2_KeyDown);
            txtDeceleration2.KeyDown += new KeyEventHandler(txtDeceleration2_KeyDown);
            txtRegDistance2.KeyDown += new KeyEventHandler(txtRegDistance2_KeyDown);
            txtRegVelocity2.KeyDown += new KeyEventHandler(txtRegVelocity2_KeyDown);
            txtRepCnt2.KeyDown += new KeyEventHandler(txtRepCnt2_KeyDown);
            txtDwellTime2.KeyDown += new KeyEventHandler(txtDwellTime2_KeyDown);

            CreateIndexRow(gridIndex, 4, out lbIndex3, out cbxIndexType3, out txtDistance3, out txtVelocity3, out txtAcceleration3,
                out txtDeceleration3, out txtRegDistance3, out txtRegVelocity3, out txtRepCnt3, out txtDwellTime3,
                out cbxNextIndex3, out cbxAction3, out btCopy3, out btPaste3);
            cbxIndexType3.SelectionChanged += new SelectionChangedEventHandler(cbxIndexType3_SelectionChanged);
            cbxNextIndex3.SelectionChanged += new SelectionChangedEventHandler(cbxNextIndex3_SelectionChanged);
            cbxAction3.SelectionChanged += new SelectionChangedEventHandler(cbxAction3_SelectionChanged);
            btCopy3.Click += new RoutedEventHandler(btCopy3_Click);
            btPaste3.Click += new RoutedEventHandler(btPaste3_Click);
            txtDistance3.KeyDown += new KeyEventHandler(txtDistance3_KeyDown);
            txtVelocity3.KeyDown += new KeyEventHandler(txtVelocity3_KeyDown);
            txtAcceleration3.KeyDown += new KeyEventHandler(txtAcceleration3_KeyDown);
            txtDeceleration3.KeyDown += new KeyEventHandler(txtDeceleration3_KeyDown);
            txtRegDistance3.KeyDown += new KeyEventHandler(txtRegDistance3_KeyDown);
            txtRegVelocity3.KeyDown += new KeyEventHandler(txtRegVelocity3_KeyDown);
            txtRepCnt3.KeyDown += new KeyEventHandler(txtRepCnt3_KeyDown);
            txtDwellTime3.KeyDown += new KeyEventHandler(txtDwellTime3_KeyDown);

            // 인덱스 4 ~ 7
            CreateSpeedRow(gridIndex, 5, out txtidxVel1, out txtidxAcc1, out txtidxDec1, out txtidxRegVel1);

            CreateIndexRow(gridIndex, 6, out lbIndex4, out cbxIndexType4, out txtDistance4, out txtVelocity4, out txtAcceleration4,
                out txtDeceleration4, out txtRegDistance4, out txtRegVelocity4, out txtRepCnt4, out txtDwellTime4,
                out cbxNextIndex4, out cbxAction4, out btCopy4, out btPaste4);
            cbxIndexType4.SelectionChanged += new SelectionChangedEventHandler(cbxIndexType4_SelectionChanged);
            cbxNextIndex4.SelectionChanged += new SelectionChangedEventHandler(cbxNextIndex4_SelectionChanged);
            cbxAction4.SelectionChanged += new SelectionChangedEventHandler(cbxAction4_SelectionChanged);
            btCopy4.Click += new RoutedEventHandler(btCopy4_Click);
            btPaste4.Click += new RoutedEventHandler(btPaste4_Click);
            txtDistance4.KeyDown += new KeyEventHandler(txtDistance4_KeyDown);
            txtVelocity4.KeyDown += new KeyEventHandler(txtVelocity4_KeyDown);
            txtAcceleration4.KeyDown += new KeyEventHandler(txtAcceleration4_KeyDown);
            txtDeceleration4.KeyDown += new KeyEventHandler(txtDeceleration4_KeyDown);
            txtRegDistance4.KeyDown += new KeyEventHandler(txtRegDistance4_KeyDown);
            txtRegVelocity4.KeyDown += new KeyEventHandler(txtRegVelocity4_KeyDown);
            txtRepCnt4.KeyDown += new KeyEventHandler(txtRepCnt4_KeyDown);
            txtDwellTime4.KeyDown += new KeyEventHandler(txtDwellTime4_KeyDown);

            CreateIndexRow(gridIndex, 7, out lbIndex5, out cbxIndexType5, out txtDistance5, out txtVelocity5, out txtAcceleration5,
                out txtDeceleration5, out txtRegDistance5, out txtRegVelocity5, out txtRepCnt5, out txtDwellTime5,
                out cbxNextIndex5, out cbxAction5, out btCopy5, out btPaste5);
            cbxIndexType5.SelectionChanged += new SelectionChangedEventHandler(cbxIndexType5_SelectionChanged);
            cbxNextIndex5.SelectionChanged += new SelectionChangedEventHandler(cbxNextIndex5_SelectionChanged);
            cbxAction5.SelectionChanged += new SelectionChangedEventHandler(cbxAction5_SelectionChanged);
            btCopy5.Click += new RoutedEventHandler(btCopy5_Click);
            btPaste5.Click += new RoutedEventHandler(btPaste5_Click);
            txtDistance5.KeyDown += new KeyEventHandler(txtDistance5_KeyDown);
            txtVelocity5.KeyDown += new KeyEventHandler(txtVelocity5_KeyDown);
            txtAcceleration5.KeyDown += new KeyEventHandler(txtAcceleration5_KeyDown);
            txtDeceleration5.KeyDown += new KeyEventHandler(txtDeceleration5_KeyDown);
            txtRegDistance5.KeyDown += new KeyEventHandler(txtRegDistance5_KeyDown);
            txtRegVelocity5.KeyDown += new KeyEventHandler(txtRegVelocity5_KeyDown);
            txtRepCnt5.KeyDown += new KeyEventHandler(txtRepCnt5_KeyDown);
            txtDwellTime5.KeyDown += new KeyEventHandler(txtDwellTime5_KeyDown);

            CreateIndexRow(gridIndex, 8, out lbIndex6, out cbxIndexType6, out txtDistance6, out txtVelocity6, out txtAcceleration6,
                out txtDeceleration6, out txtRegDistance6, out txtRegVelocity6, out txtRepCnt6, out txtDwellTime6,
                out cbxNextIndex6, out cbxAction6, out btCopy6, out btPaste6);
            cbxIndexType6.SelectionChanged += new SelectionChangedEventHandler(cbxIndexType6_SelectionChanged);
            cbxNextIndex6.SelectionChanged += new SelectionChangedEventHandler(cbxNextIndex6_SelectionChanged);
            cbxAction6.SelectionChanged += new SelectionChangedEventHandler(cbxAction6_SelectionChanged);
            btCopy6.Click += new RoutedEventHandler(btCopy6_Click);
            btPaste6.Click += new RoutedEventHandler(btPaste6_Click);
            txtDistance6.KeyDown += new KeyEventHandler(txtDistance6_KeyDown);
            txtVelocity6.KeyDown += new KeyEventHandler(txtVelocity6_KeyDown);
            txtAcceleration6.KeyDown += new KeyEventHandler(txtAcceleration6_KeyDown);
            txtDeceleration6.KeyDown += new KeyEventHandler(txtDeceleration6_KeyDown);
            txtRegDistance6.KeyDown += new KeyEventHandler(txtRegDistance6_KeyDown);
            txtRegVelocity6.KeyDown += new KeyEventHandler(txtRegVelocity6_KeyDown);
            txtRepCnt6.KeyDown += new KeyEventHandler(txtRepCnt6_KeyDown);
            txtDwellTime6.KeyDown += new KeyEventHandler(txtDwellTime6_KeyDown);

            CreateIndexRow(gridIndex, 9, out lbIndex7, out cbxIndexType7, out txtDistance7, out txtVelocity7, out txtAcceleration7,
                out txtDeceleration7, out txtRegDistance7, out txtRegVelocity7, out txtRepCnt7, out txtDwellTime7,
                out cbxNextIndex7, out cbxAction7, out btCopy7, out btPaste7);
            cbxIndexType7.SelectionChanged += new SelectionChangedEventHandler(cbxIndexType7_SelectionChanged);
            cbxNextIndex7.SelectionChanged += new SelectionChangedEventHandler(cbxNextIndex7_SelectionChanged);
            cbxAction7.SelectionChanged += new SelectionChangedEventHandler(cbxAction7_SelectionChanged);
            btCopy7.Click += new RoutedEventHandler(btCopy7_Click);
            btPaste7.Click += new RoutedEventHandler(btPaste7_Click);
            txtDistance7.KeyDown += new KeyEventHandler(txtDistance7_KeyDown);
            txtVelocity7.KeyDown += new KeyEventHandler(txtVelocity7_KeyDown);
            txtAcceleration7.KeyDown += new KeyEventHandler(txtAcceleration7_KeyDown);
            txtDeceleration7.KeyDown += new KeyEventHandler(txtDeceleration7_KeyDown);
            txtRegDistance7.KeyDown += new KeyEventHandler(txtRegDistance7_KeyDown);
            txtRegVelocity7.KeyDown += new KeyEventHandler(txtRegVelocity7_KeyDown);
            txtRepCnt7.KeyDown += new KeyEventHandler(txtRepCnt7_KeyDown);
            txtDwellTime7.KeyDown += new KeyEventHandler(txtDwellTime7_KeyDown);

            // 저장 / 복원 / 이동 버튼
            StackPanel panelButtons = new StackPanel();
            panelButtons.Orientation = Orientation.Horizontal;
            PlaceInGrid(gridInderSetup, panelButtons, 1, 0);

            btSaveIndex = new Button();
            btSaveIndex.Content = "Save";
            btSaveIndex.Click += new RoutedEventHandler(btSaveIndex_Click);
            panelButtons.Children.Add(btSaveIndex);

            btRestoreIndex = new Button();
            btRestoreIndex.Content = "Restore";
            btRestoreIndex.Click += new RoutedEventHandler(btRestoreIndex_Click);
            panelButtons.Children.Add(btRestoreIndex);

            btCopyIndex = new Button();
            btCopyIndex.Content = "Copy";
            btCopyIndex.Click += new RoutedEventHandler(btCopyIndex_Click);
            panelButtons.Children.Add(btCopyIndex);

            btRefreshIndex = new Button();
            btRefreshIndex.Content = "Refresh";
            btRefreshIndex.Click += new RoutedEventHandler(btRefreshIndex_Click);
            panelButtons.Children.Add(btRefreshIndex);

            pgbSaveReadFile = new ProgressBar();
            pgbSaveReadFile.Width = 150;
            panelButtons.Children.Add(pgbSaveReadFile);

            btPrevIndex = new Button();
            btPrevIndex.Content = "<";
            btPrevIndex.Click += new RoutedEventHandler(btPrevIndex_Click);
            panelButtons.Children.Add(btPrevIndex);

            btNextIndex = new Button();
            btNextIndex.Content = ">";
            btNextIndex.Click += new RoutedEventHandler(btNextIndex_Click);
            panelButtons.Children.Add(btNextIndex);
        }

        /// <summary>
        /// Uses columns 3, 4, 5 and 7 and skips column 6, so each block lines up over the velocity,
        /// acceleration, deceleration and reg-velocity boxes of the index rows below. Column 6
        /// holds reg distance, which gets no block.
        /// </summary>
        private void CreateSpeedRow(Grid grid, int row, out TextBlock txtidxVel, out TextBlock txtidxAcc,
            out TextBlock txtidxDec, out TextBlock txtidxRegVel)
        {
            txtidxVel = new TextBlock();
            PlaceInGrid(grid, txtidxVel, row, 3);
            txtidxAcc = new TextBlock();
            PlaceInGrid(grid, txtidxAcc, row, 4);
            txtidxDec = new TextBlock();
            PlaceInGrid(grid, txtidxDec, row, 5);
            txtidxRegVel = new TextBlock();
            PlaceInGrid(grid, txtidxRegVel, row, 7);
        }

        /// <summary>
        /// Lays out one index row in a fixed column order: label 0, type 1, distance 2, velocity 3,
        /// acceleration 4, deceleration 5, reg distance 6, reg velocity 7, repeat count 8, dwell
        /// time 9, next index 10, action 11, copy 12, paste 13. The out parameters write straight
        /// into the caller's fields, so the caller can hook events on them right away. The combo
        /// boxes are created with no items.
        /// </summary>
        private void CreateIndexRow(Grid grid, int row, out Label lbIndex, out ComboBox cbxIndexType,
            out DriveCM.CoolTextBox txtDistance, out DriveCM.CoolTextBox txtVelocity, out DriveCM.CoolTextBox txtAcceleration,
            out DriveCM.CoolTextBox txtDeceleration, out DriveCM.CoolTextBox txtRegDistance, out DriveCM.CoolTextBox txtRegVelocity,
            out DriveCM.CoolTextBox txtRepCnt, out DriveCM.CoolTextBox txtDwellTime,
            out ComboBox cbxNextIndex, out ComboBox cbxAction, out Button btCopy, out Button btPaste)
        {
            lbIndex = new Label();
            PlaceInGrid(grid, lbIndex, row, 0);
            cbxIndexType = new ComboBox();
            PlaceInGrid(grid, cbxIndexType, row, 1);
            txtDistance = new DriveCM.CoolTextBox();
            PlaceInGrid(grid, txtDistance, row, 2);
            txtVelocity = new DriveCM.CoolTextBox();
            PlaceInGrid(grid, txtVelocity, row, 3);
            txtAcceleration = new DriveCM.CoolTextBox();
            PlaceInGrid(grid, txtAcceleration, row, 4);
            txtDeceleration = new DriveCM.CoolTextBox();
            PlaceInGrid(grid, txtDeceleration, row, 5);
            txtRegDistance = new DriveCM.CoolTextBox();
            PlaceInGrid(grid, txtRegDistance, row, 6);
            txtRegVelocity = new DriveCM.CoolTextBox();
            PlaceInGrid(grid, txtRegVelocity, row, 7);
            txtRepCnt = new DriveCM.CoolTextBox();
            PlaceInGrid(grid, txtRepCnt, row, 8);
            txtDwellTime = new DriveCM.CoolTextBox();
            PlaceInGrid(grid, txtDwellTime, row, 9);
            cbxNextIndex = new ComboBox();
            PlaceInGrid(grid, cbxNextIndex, row, 10);
            cbxAction = new ComboBox();
            PlaceInGrid(grid, cbxAction, row, 11);
            btCopy = new Button();
            btCopy.Content = "Copy";
            PlaceInGrid(grid, btCopy, row, 12);
            btPaste = new Button();
            btPaste.Content = "Paste";
            PlaceInGrid(grid, btPaste, row, 13);
        }

        /// <summary>
        /// Sets the attached row and column before adding the element; both are read from the
        /// element itself, so the order of these calls does not change the result.
        /// </summary>
        private void PlaceInGrid(Grid grid, UIElement element, int row, int column)
        {
            Grid.SetRow(element, row);
            Grid.SetColumn(element, column);
            grid.Children.Add(element);
        }

        #endregion


        #region Utility Function

        /// <summary>
        /// Only the eight numeric boxes of each row are switched. The type, next-index and action
        /// combo boxes and the copy/paste buttons keep their current state.
        /// </summary>
        private void IndexEditEnable(bool enable)
        {
            bool enableTemp = false;

            // The chained assignment makes enableTemp equal to enable, so every later line applies
            // the caller's value.
            txtDistance0.IsEnabled = enableTemp = enable;
            txtVelocity0.IsEnabled = enableTemp;
            txtAcceleration0.IsEnabled = enableTemp;
            txtDeceleration0.IsEnabled = enableTemp;
            txtRegDistance0.IsEnabled = enableTemp;
            txtRegVelocity0.IsEnabled = enableTemp;
            txtDwellTime0.IsEnabled = enableTemp;
            txtRepCnt0.IsEnabled = enableTemp;

            txtDistance1.IsEnabled = enableTemp;
            txtVelocity1.IsEnabled = enableTemp;
            txtAcceleration1.IsEnabled =  enableTemp;
            txtDeceleration1.IsEnabled = enableTemp;
            txtRegDistance1.IsEnabled  = enableTemp;
            txtRegVelocity1.IsEnabled  = enableTemp;
            txtDwellTime1.IsEnabled    = enableTemp;
            txtRepCnt1.IsEnabled       = enableTemp;

            txtDistance2.IsEnabled =  enableTemp;
            txtVelocity2.IsEnabled =  enableTemp;
            txtAcceleration2.IsEnabled =  enableTemp;
            txtDeceleration2.IsEnabled =  enableTemp;
            txtRegDistance2.IsEnabled =  enableTemp;
            txtRegVelocity2.IsEnabled =  enableTemp;
            txtDwellTime2.IsEnabled =  enableTemp;
            txtRepCnt2.IsEnabled =  enableTemp;

            txtDistance3.IsEnabled   =  enableTemp;
            txtVelocity3.IsEnabled   =  enableTemp;
            txtAcceleration3.IsEnabled =  enableTemp;
            txtDeceleration3.IsEnabled =  enableTemp;
            txtRegDistance3.IsEnabled  =  enableTemp;
            txtRegVelocity3.IsEnabled  =  enableTemp;
            txtDwellTime3.IsEnabled    =  enableTemp;
            txtRepCnt3.IsEnabled     =  enableTemp;

            txtDistance4.IsEnabled    = enableTemp;
            txtVelocity4.IsEnabled    = enableTemp;
            txtAcceleration4.IsEnabled  = enableTemp;
            txtDeceleration4.IsEnabled  = enableTemp;
            txtRegDistance4.IsEnabled   = enableTemp;
            txtRegVelocity4.IsEnabled   = enableTemp;
            txtDwellTime4.IsEnabled     = enableTemp;
            txtRepCnt4.IsEnabled      = enableTemp;

            txtDistance5.IsEnabled    =  enableTemp;
            txtVelocity5.IsEnabled    =  enableTemp;
            txtAcceleration5.IsEnabled  =  enableTemp;
            txtDeceleration5.IsEnabled  =  enableTemp;
            txtRegDistance5.IsEnabled   =  enableTemp;
            txtRegVelocity5.IsEnabled   =  enableTemp;
            txtDwellTime5.IsEnabled     =  enableTemp;
            txtRepCnt5.IsEnabled      =  enableTemp;

            txtDistance6.IsEnabled    =  enableTemp;
            txtVelocity6.IsEnabled    =  enableTemp;
            txtAcceleration6.IsEnabled  =  enableTemp;
            txtDeceleration6.IsEnabled  =  enableTemp;
            txtRegDistance6.IsEnabled   =  enableTemp;
            txtRegVelocity6.IsEnabled   =  enableTemp;
            txtDwellTime6.IsEnabled     =  enableTemp;
            txtRepCnt6.IsEnabled      =  enableTemp;

            txtDistance7.IsEnabled    =  enableTemp;
            txtVelocity7.IsEnabled    =  enableTemp;
            txtAcceleration7.IsEnabled  =  enableTemp;
            txtDeceleration7.IsEnabled  =  enableTemp;
            txtRegDistance7.IsEnabled   =  enableTemp;
            txtRegVelocity7.IsEnabled   =  enableTemp;
            txtDwellTime7.IsEnabled     =  enableTemp;
            txtRepCnt7.IsEnabled      =  enableTemp;
        }

        /// <summary>
        /// Runs on each Elapsed tick of a System.Timers.Timer and rereads all parameters.
        /// </summary>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            ReadParameters();
        }


        /// <summary>
        /// Command code WriteEeprom sends through SendCmdDriveMov (written to 0x2700): the command
        /// number its name carries.
        /// </summary>
        private enum CommandMove : ushort
        {
            /// <summary>
            /// 0x08 is the command code WriteEeprom passes.
            /// </summary>
            ADDR_8CMD = 0x08
        }

        /// <summary>
        /// Sends the command with argument 0 and reads no reply here.
        /// </summary>
        private void WriteEeprom()
        {
            msg.SendCmdDriveMov((ushort)CommandMove.ADDR_8CMD, 0);
         
        }

        private void WriteOptionEeprom()
        {

        }

      

        

        #endregion

    }



}
