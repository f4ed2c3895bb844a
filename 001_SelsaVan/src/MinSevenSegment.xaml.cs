/*
 * A WPF user control that shows one seven-segment digit plus a dot, lighting segments from the
 * bits of a number and leaving unlit ones faintly visible. Its colour, blur, colon and animation
 * settings are properties that raise PropertyChanged on every set. SetDigitsFromSdo spreads the
 * bytes of a read reply across several of these controls, one byte per digit.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using SelsaVan;

namespace SelsaVan
{
    /// <summary>
    ///     MinSevenSegment.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MinSevenSegment : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Opacity given to unlit segments; being above zero, a dark segment stays faintly visible.
        /// </summary>
        private const double MinimumOpacity = 0.05;

        #region Public Property

        private SolidColorBrush _numberColor;
        public SolidColorBrush NumberColor
        {
            get { return _numberColor; }
            set
            {
                _numberColor = value;
                OnPropertyChanged("NumberColor");
            }
        }

        private SolidColorBrush _colonColor;
        public SolidColorBrush ColonColor
        {
            get { return _colonColor; }
            set
            {
                _colonColor = value;
                OnPropertyChanged("ColonColor");
            }
        }

        private Visibility _dotVisibility;
        public Visibility DotVisibility
        {
            get { return _dotVisibility; }
            set
            {
                _dotVisibility = value;
                OnPropertyChanged("DotVisibility");
            }
        }

        private Visibility _colonVisibility;
        public Visibility ColonVisibility
        {
            get { return _colonVisibility; }
            set
            {
                _colonVisibility = value;
                OnPropertyChanged("ColonVisibility");
            }
        }

        private bool _colonAnimation;
        public bool ColonAnimation
        {
            get { return _colonAnimation; }
            set
            {
                _colonAnimation = value;
                OnPropertyChanged("ColonAnimation");
            }
        }

        private int _blurRadius;
        public int BlurRadius
        {
            get { return _blurRadius; }
            set
            {
                _blurRadius = value;
                OnPropertyChanged("BlurRadius");
            }
        }

        private bool _playAnimation;
        public bool PlayAnimation
        {
            get { return _playAnimation; }
            set
            {
                _playAnimation = value;
                OnPropertyChanged("PlayAnimation");
            }
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check covers the case where nothing has subscribed yet. Each setter above calls
        /// this even when the new value equals the old one.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        private bool _colonComplete = true;

        /// <summary>
        /// The defaults are set through the properties, so each one raises PropertyChanged; the
        /// digit starts with the dot and colon hidden.
        /// </summary>
        public MinSevenSegment()
        {
            InitializeComponent();

            NumberColor = new SolidColorBrush(Color.FromRgb(0xFB, 23, 23));
            ColonColor = new SolidColorBrush(Color.FromRgb(0xFB, 23, 23));
            BlurRadius = 15;
            DotVisibility = Visibility.Hidden;
            ColonVisibility = Visibility.Hidden;
            PlayAnimation = true;
            ColonAnimation = true;

        }

        /// <summary>
        /// Sets _colonComplete back to true when this storyboard handler runs.
        /// </summary>
        private void StoryboardColonCompleted(object sender, EventArgs e)
        {
            _colonComplete = true;
        }

        /// <summary>
        /// Bit 0 drives segment A, bits 1 to 6 drive B to G, and bit 7 drives the dot; lit segments
        /// get opacity 1. Example: 0x3F lights A to F and leaves G and the dot dim. Bits above 7
        /// are ignored, so 0x100 leaves all eight dim.
        /// </summary>
        public void SetNumber(ushort number)
        {   // 일곱분할 표시기의 어느 부분을 참 혹은 거짓인지 결정합니다.
            ushort mask = 0x1;

            top_A.Opacity = ((number & mask) == 0x1) ? 1.0 : MinimumOpacity;
            topRight_B.Opacity = ((number & (mask << 1)) == 0x2) ? 1.0 : MinimumOpacity;
            bottomRight_C.Opacity = ((number & (mask << 2)) == 0x4) ? 1.0 : MinimumOpacity;
            bottom_D.Opacity = ((number & (mask << 3)) == 0x8) ? 1.0 : MinimumOpacity;
            bottomLeft_E.Opacity = ((number & (mask << 4)) == 0x10) ? 1.0 : MinimumOpacity;
            topLeft_F.Opacity = ((number & (mask << 5)) == 0x20) ? 1.0 : MinimumOpacity;
            middle_G.Opacity = ((number & (mask << 6)) == 0x40) ? 1.0 : MinimumOpacity;
            dot.Opacity = ((number & (mask << 7)) == 0x80) ? 1.0 : MinimumOpacity;
        }

        /// <summary>
        /// Shows a read reply of 0x2617, the drive's 7-segment display: a big-endian number of Len
        /// bytes, one SetNumber pattern per byte, its lowest byte on the last digit.
        /// Digits the reply does not reach stay dark.
        /// </summary>
        internal static unsafe void SetDigitsFromSdo(FRAMEUSB frame, ushort Len, params MinSevenSegment[] digits)
        {
            for (int i = 0; i < digits.Length; i++)
            {
                // k lines the last digit up with the last byte. Example: Len 2 with four digits
                // gives k = -2, -1, 0, 1, so the first two digits stay dark and the others show
                // Data[0] and Data[1]. Len 6 would show Data[2] to Data[5], and Len 0 leaves every
                // digit dark.
                int k = Len - digits.Length + i;
                digits[i].SetNumber(k >= 0 ? frame.sd.Data[k] : (ushort)0);
            }
        }
    }
}
