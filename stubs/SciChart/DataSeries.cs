// Stand-in for the data series of the SciChart v3 charting library (no package serves it): an X/Y series
// that really holds its points, with an optional FIFO capacity. Only the members the program uses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Abt.Controls.SciChart.Model.DataSeries
{
    public interface IDataSeries<TX, TY>
    {
        int Count { get; }
        /// <summary>With a value, appending beyond it drops the oldest points; null means unlimited.</summary>
        int? FifoCapacity { get; set; }
        IList<TX> XValues { get; }
        IList<TY> YValues { get; }
        double XMin { get; }
        double XMax { get; }
        double YMin { get; }
        double YMax { get; }
        void Append(TX x, TY y);
        void Append(TX x, params TY[] y);
        void Append(IEnumerable<TX> x, IEnumerable<TY> y);
        void Clear();
    }

    public class XyDataSeries<TX, TY> : IDataSeries<TX, TY>
    {
        private readonly List<TX> xValues = new List<TX>();
        private readonly List<TY> yValues = new List<TY>();

        public int Count { get { return xValues.Count; } }
        public int? FifoCapacity { get; set; }
        public IList<TX> XValues { get { return xValues; } }
        public IList<TY> YValues { get { return yValues; } }

        // Computed from the points; an empty series gives 0.
        public double XMin { get { return Count == 0 ? 0 : xValues.Min(v => Convert.ToDouble(v)); } }
        public double XMax { get { return Count == 0 ? 0 : xValues.Max(v => Convert.ToDouble(v)); } }
        public double YMin { get { return Count == 0 ? 0 : yValues.Min(v => Convert.ToDouble(v)); } }
        public double YMax { get { return Count == 0 ? 0 : yValues.Max(v => Convert.ToDouble(v)); } }

        public void Append(TX x, TY y)
        {
            xValues.Add(x);
            yValues.Add(y);
            if (FifoCapacity.HasValue && Count > FifoCapacity.Value)
            {
                int drop = Count - FifoCapacity.Value;
                xValues.RemoveRange(0, drop);
                yValues.RemoveRange(0, drop);
            }
        }

        /// <summary>An X/Y series has one Y per X: the first value is taken.</summary>
        public void Append(TX x, params TY[] y) { Append(x, y[0]); }

        public void Append(IEnumerable<TX> x, IEnumerable<TY> y)
        {
            foreach (var (vx, vy) in x.Zip(y)) Append(vx, vy);
        }

        public void Clear()
        {
            xValues.Clear();
            yValues.Clear();
        }
    }
}
