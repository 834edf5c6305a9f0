// Stand-in for the series and tooltip types of LiveCharts.Wpf: a column series holds its
// values and label format; the default tooltip holds its settings. CartesianChart draws them.
using System;
using System.Windows;
using System.Windows.Controls;
using LiveCharts;

namespace LiveCharts.Wpf
{
    public class ColumnSeries : ISeriesView
    {
        public IChartValues Values { get; set; }

        /// <summary>When true, the chart writes each column's label (LabelPoint) above it.</summary>
        public bool DataLabels { get; set; }

        public Func<ChartPoint, string> LabelPoint { get; set; }
    }

    /// <summary>Tooltip settings a chart is given; this stand-in chart shows no tooltip.</summary>
    public class DefaultTooltip : UserControl
    {
        public TooltipSelectionMode SelectionMode { get; set; }
        public bool ShowTitle { get; set; }
        public bool ShowSeries { get; set; }
        public double BulletSize { get; set; }
        public bool IsWrapped { get; set; }
    }

    public class Separator : FrameworkElement
    {
        public static readonly DependencyProperty StepProperty = DependencyProperty.Register(
            nameof(Step), typeof(double), typeof(Separator), new PropertyMetadata(double.NaN));

        /// <summary>Every how many labels one is drawn; NaN or below 1 means every label.</summary>
        public double Step
        {
            get => (double)GetValue(StepProperty);
            set => SetValue(StepProperty, value);
        }
    }
}
