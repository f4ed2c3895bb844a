using System;
using System.ComponentModel;

using Abt.Controls.SciChart;

namespace SelsaVan
{
    /// <summary>
    /// Shared chart state: interaction modes, the two shared X ranges and four slots of cursor
    /// readouts.
    /// </summary>
    class MVVMTrace : INotifyPropertyChanged
    {
        private bool _mouseWheelEnabled;
        private bool _panEnabled;
        private bool _rolloverEnabled;
        private bool _cursorEnabled;
        private bool _zoomEnabled;
        private bool _visibleFRFChart;

        private IRange _sharedXVisibleRange;
        private IRange _sharedFRFXVisibleRange;
        /// <summary>
        /// Plain field with no notification. Changing it does not resync the two ranges.
        /// </summary>
        public bool EnabledFRF;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each readout array has four slots, so the Set methods accept index 0..3 only. Any other
        /// index throws IndexOutOfRangeException.
        /// </summary>
        private string[] _X1Measure = new string[4];
        private string[] _Y1Measure = new string[4];

        private string[] _X2Measure = new string[4];
        private string[] _Y2Measure = new string[4];

        private string[] _XDeltaMeasure = new string[4];
        private string[] _YDeltaMeasure = new string[4];

        private string[] _ActualValueX = new string[4];
        private string[] _ActualValueY = new string[4];


        public MVVMTrace()
        {
            // Set some default values for rollover/rubberband/pan cursor interaction
            this.SetDefaultValues();

            // Shared and range
            this.SharedXVisibleRange = new DoubleRange(0, 1);
            // With EnabledFRF false, the first assignment already set both ranges to the same
            // object; this one replaces both again.
            this.SharedFRFXVisibleRange = new DoubleRange(0, 1);
        }

        /// <summary>
        /// Writes the fields directly, so no PropertyChanged is raised and bound views keep their
        /// old values.
        /// </summary>
        public void SetDefaultValues()
        {
            _mouseWheelEnabled = true;
            _panEnabled = false;
            _rolloverEnabled = true;
            _cursorEnabled = false;
            _zoomEnabled = true;

            for (int i = 0; i < _X1Measure.Length; i++)
            {
                _X1Measure[i] = "0.0";
                _X2Measure[i] = "0.0";
                _Y1Measure[i] = "0.0";
                _Y2Measure[i] = "0.0";
                _XDeltaMeasure[i] = "0.0";
                _YDeltaMeasure[i] = "0.0";
                _ActualValueX[i] = "0.0";
                _ActualValueY[i] = "0.0";
            }
        }

        #region Public Properties

        // The shared X-Axis Visible Range. By using this mechanism it is possible to share X-Axis range between
        // multiple charts
        public IRange SharedXVisibleRange
        {
            get { return _sharedXVisibleRange; }
            set
            {
                // == on IRange compares references, so a new but equal range still propagates. The
                // guard also stops the mirrored setter from recursing back.
                if (_sharedXVisibleRange == value) return;

                _sharedXVisibleRange = value;
                // While FRF is disabled, the two ranges always mirror each other.
                if (!this.EnabledFRF)
                    this.SharedFRFXVisibleRange = value;
                this.OnPropertyChanged("SharedXVisibleRange");
            }
        }

        public IRange SharedFRFXVisibleRange
        {
            get { return _sharedFRFXVisibleRange; }
            set
            {
                if (_sharedFRFXVisibleRange == value) return;

                _sharedFRFXVisibleRange = value;
                if (!this.EnabledFRF)
                    this.SharedXVisibleRange = value;
                this.OnPropertyChanged("SharedFRFXVisibleRange");
            }
        }

        public bool VisibleFRFChart
        {
            get { return _visibleFRFChart; }
            set
            {
                if (_visibleFRFChart == value) return;

                _visibleFRFChart = value;
                this.OnPropertyChanged("VisibleFRFChart");
            }
        }

        // While mouse cursor is over SciChartSurface, allow scale with mouse wheel event
        public bool MouseWheelEnabled
        {
            get { return _mouseWheelEnabled; }
            set
            {
                if (_mouseWheelEnabled == value) return;

                _mouseWheelEnabled = value;
                this.OnPropertyChanged("MouseWheelEnabled");
            }
        }

        // Allow Pan on SciChartSurface with left mouse drag. When Enabled, left mouse drag will
        // cause the Chart to pan. Note you can use Pan and Zoom with the mouse wheel regardless
        // of whether PanEnabled is True or False
        public bool PanEnabled
        {
            get { return _panEnabled; }
            set
            {
                if (_panEnabled == value) return;
                _panEnabled = value;
                this.OnPropertyChanged("PanEnabled");
                // Pan and Zoom are kept opposite. The equality guard ends the round trip through
                // ZoomEnabled.
                this.ZoomEnabled = !this.PanEnabled;
            }
        }

        // Allow Zoom on SciChartSurface with left mouse drag. When Enabled, left mouse drag will
        // cause the Chart to zoom into a region. Note you can also use Zoom with the mouse wheel
        public bool ZoomEnabled
        {
            get { return _zoomEnabled; }
            set
            {
                if (_zoomEnabled == value) return;
                _zoomEnabled = value;
                this.OnPropertyChanged("ZoomEnabled");
                this.PanEnabled = !this.ZoomEnabled;
            }
        }

        // Cursor Enable... enables a cursor on SciChart to get values at hover/mouse
        public bool CursorEnabled
        {
            get { return _cursorEnabled; }
            set
            {
                if (_cursorEnabled == value) return;
                _cursorEnabled = value;
                this.OnPropertyChanged("CursorEnabled");
                // Cursor and Rollover are mutually exclusive. The defaults (rollover on, cursor
                // off) already satisfy this.
                this.RolloverEnabled = !this.CursorEnabled;
            }
        }

        // Rollover... a cursor on SciChart to get 'nearest neighbour' values in the Legend and values
        // at the top of the chart, as you hover/move your mouse over a line
        public bool RolloverEnabled
        {
            get { return _rolloverEnabled; }
            set
            {
                if (_rolloverEnabled == value) return;
                _rolloverEnabled = value;
                this.OnPropertyChanged("RolloverEnabled");
                this.CursorEnabled = !this.RolloverEnabled;
            }
        }

        #endregion
        /// <summary>
        /// Replaces one slot and raises the array property's name. The array instance stays the
        /// same.
        /// </summary>
        public void SetX1(string Val, int index)
        {
            _X1Measure[index] = Val;
            this.OnPropertyChanged("X1Measure");
        }
        public void SetX2(string Val, int index)
        {
            _X2Measure[index] = Val;
            this.OnPropertyChanged("X2Measure");
        }
        public void SetY1(string Val, int index)
        {
            _Y1Measure[index] = Val;
            this.OnPropertyChanged("Y1Measure");
        }
        public void SetY2(string Val, int index)
        {
            _Y2Measure[index] = Val;
            this.OnPropertyChanged("Y2Measure");
        }
        public void SetActualValX(string Val, int index)
        {
            _ActualValueX[index] = Val;
            this.OnPropertyChanged("ActualValueX");
        }
        public void SetActualValY(string Val, int index)
        {
            _ActualValueY[index] = Val;
            this.OnPropertyChanged("ActualValueY");
        }
        public void SetDeltaX(string Val, int index)
        {
            _XDeltaMeasure[index] = Val;
            this.OnPropertyChanged("XDeltaMeasure");
        }
        public void SetDeltaY(string Val, int index)
        {
            _YDeltaMeasure[index] = Val;
            this.OnPropertyChanged("YDeltaMeasure");
        }
        /// <summary>
        /// Returns the live backing array. Writing through it raises no PropertyChanged.
        /// </summary>
        public string[] X1Measure { get { return _X1Measure; } }
        public string[] Y1Measure { get { return _Y1Measure; } }
        public string[] X2Measure { get { return _X2Measure; } }
        public string[] Y2Measure { get { return _Y2Measure; } }
        public string[] XDeltaMeasure { get { return _XDeltaMeasure; } }
        public string[] YDeltaMeasure { get { return _YDeltaMeasure; } }
        public string[] ActualValueX { get { return _ActualValueX; } }
        public string[] ActualValueY { get { return _ActualValueY; } }

        // Raise PropertyChanged event - updates bindings to GUI controls
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
