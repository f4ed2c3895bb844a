/*
 * Holds one row of parameter data as strings, brushes, a Visibility and a read-only flag, and
 * exposes each value through a property that raises PropertyChanged so a bound WPF view refreshes.
 * The full constructor fills every field at once. After that, each property setter stores its
 * value and then notifies listeners by property name through OnPropertyChanged. No value is
 * computed or checked here: decimal and hex forms, limits and colours are kept exactly as the
 * caller supplies them.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
namespace SelsaVan
{
    class CiaDs402 : INotifyPropertyChanged
    {
        private bool              _isReadOnly;
        private Visibility        _eVis          ;
        private string            _ObjecIndex    ;
        private string            _SubIndex      ;
        private string            _Name          ;
        private string            _ValDec        ;
        private string            _ValHex        ;
        /// <summary>
        /// The file values are kept apart from ValDec/ValHex, so the two sets can differ and be
        /// shown side by side. Nothing here compares them.
        /// </summary>
        private string            _FileValDec    ;
        private string            _FileValHex    ;
        private string            _DefValue      ;
        private string            _DefValueDec   ;
        private string            _RW            ;
        private string            _DataType      ;
        private string            _Unit1         ;
        private string            _MinDec        ;
        private string            _MaxDec        ;
        private string            _MinHex        ;
        private string            _MaxHex        ;
        private Brush             _ColorRes       ;

        private string            _ParamSet      ;

        private Brush             _CompBackColor ;
        private Brush             _CompForeColor ;


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The delegate is copied to a local before the null check, so a handler removed between
        /// the check and the call cannot cause a null invocation. Bindings match on the exact
        /// string, and each setter passes a literal, so renaming a property means changing its
        /// string too.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        public CiaDs402(string ObjecIndex, string SubIndex, string Name, string ValDec, string ValHex, string FileValDec, string FileValHex, string DefValue
              , string DefValueDec, string RW, string DataType, string Unit1, string MinDec, string MaxDec, string MinHex, string MaxHex, Visibility vis, bool bReadOnly, Brush ColorText, string ParamSet,Brush BackColorRGB, Brush ForeColorRGB)
        {
            _isReadOnly    = bReadOnly    ;
            _eVis          = Visibility.Visible;
            _ObjecIndex    = ObjecIndex   ;
            _SubIndex      = SubIndex     ;
            _Name          = Name         ;
            _ValDec        = ValDec       ;
            _ValHex        = ValHex       ;
            _FileValDec    = FileValDec   ;
            _FileValHex    = FileValHex   ;
            _DefValue      = DefValue     ;
            _DefValueDec   = DefValueDec  ;
            _RW            = RW           ;
            _DataType      = DataType     ;
            _Unit1         = Unit1        ;
            _MinDec        = MinDec       ;
            _MaxDec        = MaxDec       ;
            _MinHex        = MinHex       ;
            _MaxHex        = MaxHex       ;
            _eVis          = vis           ;
            _ColorRes       = ColorText     ;
            _ParamSet      = ParamSet      ;
            _CompBackColor = BackColorRGB;
            _CompForeColor = ForeColorRGB;
        }
        /// <summary>
        /// Leaves every string and brush null and IsReadOnly false. IsVisible reads Visible, since
        /// that is the zero value of the Visibility enum.
        /// </summary>
        public CiaDs402()
        { }

        #region public variables
        /// <summary>
        /// Every setter raises PropertyChanged even when the new value equals the old one, so bound
        /// targets refresh on each assignment.
        /// </summary>
        public bool               IsReadOnly    { get { return _isReadOnly; }     set { _isReadOnly = value; OnPropertyChanged("IsReadOnly"); } }
        public Visibility         IsVisible     { get { return _eVis; }           set { _eVis       = value; OnPropertyChanged("IsVisible"); } }
        public string             ObjecIndex    { get { return _ObjecIndex; }     set { _ObjecIndex = value; OnPropertyChanged("ObjecIndex"); } }
        public string             SubIndex      { get { return _SubIndex; }       set { _SubIndex = value; OnPropertyChanged("SubIndex"); } }
        public string             Name          { get { return _Name ; }          set { _Name = value; OnPropertyChanged("Name"); } }
        /// <summary>
        /// ValDec and ValHex are independent strings. Setting one never updates the other, so a
        /// caller that changes a value must set both forms to keep them consistent.
        /// </summary>
        public string             ValDec        { get { return _ValDec ; }        set { _ValDec = value; OnPropertyChanged("ValDec"); } }
        public string             ValHex        { get { return _ValHex ; }        set { _ValHex = value; OnPropertyChanged("ValHex"); } }
        public string             FileValDec    { get { return _FileValDec ; }    set { _FileValDec = value; OnPropertyChanged("FileValDec"); } }
        public string             FileValHex    { get { return _FileValHex ; }    set { _FileValHex = value; OnPropertyChanged("FileValHex"); } }
        public string             DefValue      { get { return _DefValue   ; }    set { _DefValue = value; OnPropertyChanged("DefValue"); } }
        public string             DefValueDec   { get { return _DefValueDec;  }   set { _DefValueDec = value; OnPropertyChanged("DefValueDec"); } }
        public string             RW            { get { return _RW  ; }           set { _RW = value; OnPropertyChanged("RW"); } }
        public string             DataType      { get { return _DataType ; }      set { _DataType = value; OnPropertyChanged("DataType"); } }
        public string             Unit1         { get { return _Unit1; }          set { _Unit1 = value; OnPropertyChanged("Unit1"); } }
        /// <summary>
        /// The minimum and maximum are stored in decimal and hex pairs, as text. They are not
        /// parsed or checked against ValDec here, so a value outside them is stored unchanged.
        /// </summary>
        public string             MinDec        { get { return _MinDec  ; }       set { _MinDec = value; OnPropertyChanged("MinDec"); } }
        public string             MaxDec        { get { return _MaxDec ; }        set { _MaxDec = value; OnPropertyChanged("MaxDec"); } }
        public string             MinHex        { get { return _MinHex  ; }       set { _MinHex = value; OnPropertyChanged("MinHex"); } }
        public string             MaxHex        { get { return _MaxHex ; }        set { _MaxHex = value; OnPropertyChanged("MaxHex"); } }                        
        /// <summary>
        /// Holds whatever Brush the caller passes, so a bound element shows that brush as given.
        /// </summary>
        public Brush              ColorRes      { get { return _ColorRes; }        set { _ColorRes = value; OnPropertyChanged("ColorRes"); } }   

        public string             ParamSet      { get { return _ParamSet; }       set { _ParamSet = value; OnPropertyChanged("ParamSet"); } }
        
        /// <summary>
        /// The two comparison brushes are set only by the caller or the full constructor. The class
        /// never derives them from the values.
        /// </summary>
        public Brush              CompBackColor { get { return _CompBackColor; }       set { _CompBackColor = value; OnPropertyChanged("CompBackColor"); } }
        public Brush              CompForeColor { get { return _CompForeColor; }       set { _CompForeColor = value; OnPropertyChanged("CompForeColor"); } }
        #endregion
    }
    
}
