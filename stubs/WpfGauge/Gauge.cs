// Stand-in for the WpfGauge library (no package serves it): a plain control that shows its Value as text.
using System.Windows;
using System.Windows.Controls;

namespace WpfGauge
{
    public class Gauge : Label
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double), typeof(Gauge),
            new FrameworkPropertyMetadata(0.0, (d, e) => ((Gauge)d).Content = ((double)e.NewValue).ToString("F1")));

        public Gauge()
        {
            HorizontalContentAlignment = HorizontalAlignment.Center;
            VerticalContentAlignment = VerticalAlignment.Center;
            Content = Value.ToString("F1");
        }

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
    }
}
