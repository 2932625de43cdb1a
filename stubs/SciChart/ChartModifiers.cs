// Stand-in for the chart modifiers of the SciChart v3 charting library (no package serves it): plain
// elements that hold their settings and report the points under them in SeriesData. No mouse handling,
// no drawing. Only the members the program and its XAML use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using Abt.Controls.SciChart.Visuals;

namespace Abt.Controls.SciChart.ChartModifiers
{
    public enum SourceMode { AllSeries, AllVisibleSeries, SelectedSeries, UnselectedSeries }

    public class SeriesInfo
    {
        public IComparable XValue { get; set; }
        public double Value { get; set; }
    }

    public class ChartDataObject
    {
        public ChartDataObject(IEnumerable<SeriesInfo> info) { SeriesInfo = info.ToList(); }
        public IList<SeriesInfo> SeriesInfo { get; private set; }
    }

    public abstract class ChartModifierBase : FrameworkElement
    {
        internal SciChartSurface Surface;
        internal ModifierGroup Group;

        internal SciChartSurface ParentSurface { get { return Surface ?? (Group == null ? null : Group.ParentSurface); } }

        /// <summary>The points under the modifier: by default the last point of each series with data.</summary>
        public ChartDataObject SeriesData { get { return new ChartDataObject(GetSeriesInfo()); } }

        protected virtual IEnumerable<SeriesInfo> GetSeriesInfo()
        {
            if (ParentSurface == null) return Enumerable.Empty<SeriesInfo>();
            return ParentSurface.RenderableSeries.Where(r => r.DataSeries != null && r.DataSeries.Count > 0)
                .Select(r => new SeriesInfo { XValue = r.DataSeries.XValues[r.DataSeries.Count - 1], Value = r.DataSeries.YValues[r.DataSeries.Count - 1] });
        }
    }

    [ContentProperty("ChildModifiers")]
    public class ModifierGroup : ChartModifierBase
    {
        public ModifierGroup() { ChildModifiers = new ChildCollection<ChartModifierBase>(m => m.Group = this); }
        public Collection<ChartModifierBase> ChildModifiers { get; }
    }

    public class RolloverModifier : ChartModifierBase
    {
        public SourceMode SourceMode { get; set; }
    }

    public class CursorModifier : ChartModifierBase { }

    public class LegendModifier : ChartModifierBase { }

    public class ZoomExtentsModifier : ChartModifierBase { }

    [ContentProperty("VerticalLines")]
    public class VerticalSliceModifier : ChartModifierBase
    {
        public Collection<VerticalLineAnnotation> VerticalLines { get; } = new Collection<VerticalLineAnnotation>();

        /// <summary>One entry per shown line: the point of the first series with data nearest to the line.</summary>
        protected override IEnumerable<SeriesInfo> GetSeriesInfo()
        {
            var series = ParentSurface == null ? null : ParentSurface.RenderableSeries.Select(r => r.DataSeries).FirstOrDefault(d => d != null && d.Count > 0);
            if (series == null) yield break;
            foreach (VerticalLineAnnotation line in VerticalLines.Where(l => !l.IsHidden && l.X1 != null))
            {
                double x = Convert.ToDouble(line.X1);
                int i = Enumerable.Range(0, series.Count).OrderBy(k => Math.Abs(series.XValues[k] - x)).First();
                yield return new SeriesInfo { XValue = series.XValues[i], Value = series.YValues[i] };
            }
        }
    }
}
