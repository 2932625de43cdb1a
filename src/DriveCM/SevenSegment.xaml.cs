/*
 * A WPF control that shows one seven-segment digit with a dot. Its style properties raise
 * PropertyChanged so that XAML bindings update. SetNumber reads an 8-bit mask: bits 0 to 6 light
 * segments A to G and bit 7 lights the dot. Lit parts get opacity 1 and the others stay faintly
 * visible.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace DriveCM
{
	public partial class SevenSegment : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Opacity for an unlit segment. It stays above zero so the digit's outline remains faintly
        /// visible.
        /// </summary>
        const double MinimumOpacity = 0.05;
        SolidColorBrush _numberColor;
        SolidColorBrush _colonColor;
        Visibility _dotVisibility;
        Visibility _colonVisibility;
        bool _colonAnimation;
        int _blurRadius;
        bool _playAnimation;


        public SolidColorBrush NumberColor
        {
            get { return _numberColor; }
            set
            {
                _numberColor = value;
                OnPropertyChanged("NumberColor");
            }
        }

        public SolidColorBrush ColonColor
        {
            get { return _colonColor; }
            set
            {
                _colonColor = value;
                OnPropertyChanged("ColonColor");
            }
        }

        public Visibility DotVisibility
        {
            get { return _dotVisibility; }
            set
            {
                _dotVisibility = value;
                OnPropertyChanged("DotVisibility");
            }
        }

        public Visibility ColonVisibility
        {
            get { return _colonVisibility; }
            set
            {
                _colonVisibility = value;
                OnPropertyChanged("ColonVisibility");
            }
        }

        public bool ColonAnimation
        {
            get { return _colonAnimation; }
            set
            {
                _colonAnimation = value;
                OnPropertyChanged("ColonAnimation");
            }
        }

        public int BlurRadius
        {
            get { return _blurRadius; }
            set
            {
                _blurRadius = value;
                OnPropertyChanged("BlurRadius");
            }
        }

        public bool PlayAnimation
        {
            get { return _playAnimation; }
            set
            {
                _playAnimation = value;
                OnPropertyChanged("PlayAnimation");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name passed must match the property name exactly, or bound elements will not
        /// refresh.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Sets the defaults through the properties, so each one raises PropertyChanged: red for
        /// the number and colon, a blur radius of 15, hidden dot and colon, and both animations on.
        /// </summary>
        public SevenSegment()
        {
            InitializeComponent();

            NumberColor = new SolidColorBrush(Color.FromRgb(251, 23, 23));
            ColonColor = new SolidColorBrush(Color.FromRgb(251, 23, 23));
            BlurRadius = 15;
            DotVisibility = Visibility.Hidden;
            ColonVisibility = Visibility.Hidden;
            PlayAnimation = true;
            ColonAnimation = true;
        }

        bool _colonComplete = true;
        private void StoryboardColonCompleted(object sender, EventArgs e)
        {
            _colonComplete = true;

        }

        /// <summary>
        /// Each test masks one bit and compares it with that bit's own value, so only that bit
        /// matters, and bits above 7 are ignored. For example, 0x3F (63) lights A to F and dims G
        /// and the dot, which shows a zero.
        /// </summary>
        public void SetNumber(ushort number)
        {
            ushort check = 1;

            top_A.Opacity = ((number & check) == 1) ? 1 : MinimumOpacity;
            topRight_B.Opacity = ((number & (check << 1)) == 2) ? 1 : MinimumOpacity;
            bottomRight_C.Opacity = ((number & (check << 2)) == 4) ? 1 : MinimumOpacity;
            bottom_D.Opacity = ((number & (check << 3)) == 8) ? 1 : MinimumOpacity;
            bottomLeft_E.Opacity = ((number & (check << 4)) == 16) ? 1 : MinimumOpacity;
            topLeft_F.Opacity = ((number & (check << 5)) == 32) ? 1 : MinimumOpacity;
            middle_G.Opacity = ((number & (check << 6)) == 64) ? 1 : MinimumOpacity;
            dot.Opacity = ((number & (check << 7)) == 128) ? 1 : MinimumOpacity;


        }

    }
}
