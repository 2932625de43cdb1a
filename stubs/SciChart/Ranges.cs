// Stand-in for the range types of the SciChart v3 charting library (no package serves it): a range is a
// plain min/max pair. Only the members the program and the other stand-in types use.
namespace Abt.Controls.SciChart
{
    /// <summary>How an axis chooses its visible range; the stand-in only holds the value.</summary>
    public enum AutoRange { Always, Never }

    public interface IRange
    {
        double Min { get; }
        double Max { get; }
        void SetMinMax(double min, double max);
    }

    public class DoubleRange : IRange
    {
        public DoubleRange(double min, double max) { SetMinMax(min, max); }

        public double Min { get; private set; }
        public double Max { get; private set; }

        public void SetMinMax(double min, double max)
        {
            Min = min;
            Max = max;
        }
    }
}
