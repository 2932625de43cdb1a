// Stand-in for the chart surface of the SciChart v3 charting library (no package serves it): a plain WPF
// control that holds its axes, series, title and modifiers and draws nothing. Only the members the program
// and its XAML use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Abt.Controls.SciChart.ChartModifiers;
using Abt.Controls.SciChart.Model.DataSeries;

namespace Abt.Controls.SciChart.Visuals
{
    public class SciChartSurface : Control
    {
        private ChartModifierBase chartModifier;

        public SciChartSurface()
        {
            XAxes = new ChildCollection<NumericAxis>(a => a.Surface = this);
            YAxes = new ChildCollection<NumericAxis>(a => a.Surface = this);
        }

        public Collection<NumericAxis> XAxes { get; }
        public Collection<NumericAxis> YAxes { get; }
        public NumericAxis XAxis { get { return XAxes[0]; } }
        public List<FastLineRenderableSeries> RenderableSeries { get; } = new List<FastLineRenderableSeries>();
        public string ChartTitle { get; set; }

        public ChartModifierBase ChartModifier
        {
            get { return chartModifier; }
            set { chartModifier = value; if (value != null) value.Surface = this; }
        }

        /// <summary>The area inside the axes; here the whole surface.</summary>
        public GridLinesPanel GridLinesPanel { get { return new GridLinesPanel { Width = (int)ActualWidth }; } }

        /// <summary>Nothing is drawn, so there is nothing to suspend.</summary>
        public IDisposable SuspendUpdates() { return new UpdateSuspender(); }

        public void InvalidateElement() { InvalidateVisual(); }

        private sealed class UpdateSuspender : IDisposable
        {
            public void Dispose() { }
        }
    }

    public class GridLinesPanel
    {
        public int Width { get; set; }
    }

    /// <summary>A list that tells each added item about its owner.</summary>
    public class ChildCollection<T> : Collection<T>
    {
        private readonly Action<T> adopt;
        public ChildCollection(Action<T> adopt) { this.adopt = adopt; }
        protected override void InsertItem(int index, T item) { adopt(item); base.InsertItem(index, item); }
    }

    public class NumericAxis
    {
        internal SciChartSurface Surface;

        public string Id { get; set; }
        public string AxisTitle { get; set; }
        public AutoRange AutoRange { get; set; }
        public IRange VisibleRange { get; set; } = new DoubleRange(0, 1);
        public Visibility Visibility { get; set; }

        /// <summary>Maps a pixel across the surface width linearly onto the visible range.</summary>
        public IComparable GetDataValue(double pixel)
        {
            int width = Surface == null ? 0 : Surface.GridLinesPanel.Width;
            if (width <= 0) return VisibleRange.Min;
            return VisibleRange.Min + (VisibleRange.Max - VisibleRange.Min) * pixel / width;
        }
    }

    public class FastLineRenderableSeries
    {
        public IDataSeries<double, double> DataSeries { get; set; }
        public Color SeriesColor { get; set; }
        public string YAxisId { get; set; }
        public bool IsVisible { get; set; } = true;
    }

    /// <summary>A vertical line at X1; a UIElement so it can raise mouse events.</summary>
    public class VerticalLineAnnotation : FrameworkElement
    {
        public bool IsHidden { get; set; }
        public IComparable X1 { get; set; }
        public object LabelValue { get { return X1; } }
    }
}
