// Stand-in for LiveCharts.Wpf.CartesianChart: a plain control that holds its series and axes
// and draws them as plain columns (value labels above, axis labels and titles around). It has
// no animation, zoom, legend or tooltip; LegendLocation and DataTooltip are only held.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LiveCharts;
using LiveCharts.Defaults;

namespace LiveCharts.Wpf
{
    public class CartesianChart : Control
    {
        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register(
            nameof(Series), typeof(SeriesCollection), typeof(CartesianChart), new PropertyMetadata(null, SeriesChanged));

        public static readonly DependencyProperty AxisXProperty = DependencyProperty.Register(
            nameof(AxisX), typeof(AxesCollection), typeof(CartesianChart), new PropertyMetadata(null, AxesChanged));

        public static readonly DependencyProperty AxisYProperty = DependencyProperty.Register(
            nameof(AxisY), typeof(AxesCollection), typeof(CartesianChart), new PropertyMetadata(null, AxesChanged));

        public static readonly DependencyProperty DataTooltipProperty = DependencyProperty.Register(
            nameof(DataTooltip), typeof(UserControl), typeof(CartesianChart), new PropertyMetadata(null));

        public static readonly DependencyProperty LegendLocationProperty = DependencyProperty.Register(
            nameof(LegendLocation), typeof(LegendLocation), typeof(CartesianChart), new PropertyMetadata(LegendLocation.None));

        private static readonly Brush[] Palette =
        {
            new SolidColorBrush(Color.FromRgb(0x21, 0x96, 0xF3)), new SolidColorBrush(Color.FromRgb(0xF4, 0x43, 0x36)),
            new SolidColorBrush(Color.FromRgb(0xFF, 0xC1, 0x07)), new SolidColorBrush(Color.FromRgb(0x4C, 0xAF, 0x50)),
        };

        private readonly List<INotifyCollectionChanged> hookedValues = new List<INotifyCollectionChanged>();

        public CartesianChart()
        {
            // XAML adds the <CartesianChart.AxisX> items to these collections.
            AxisX = new AxesCollection();
            AxisY = new AxesCollection();
        }

        public SeriesCollection Series
        {
            get => (SeriesCollection)GetValue(SeriesProperty);
            set => SetValue(SeriesProperty, value);
        }

        public AxesCollection AxisX
        {
            get => (AxesCollection)GetValue(AxisXProperty);
            set => SetValue(AxisXProperty, value);
        }

        public AxesCollection AxisY
        {
            get => (AxesCollection)GetValue(AxisYProperty);
            set => SetValue(AxisYProperty, value);
        }

        public UserControl DataTooltip
        {
            get => (UserControl)GetValue(DataTooltipProperty);
            set => SetValue(DataTooltipProperty, value);
        }

        public LegendLocation LegendLocation
        {
            get => (LegendLocation)GetValue(LegendLocationProperty);
            set => SetValue(LegendLocationProperty, value);
        }

        /// <summary>The axes are logical children, so their bindings see this chart's DataContext.</summary>
        protected override IEnumerator LogicalChildren =>
            (AxisX ?? Enumerable.Empty<Axis>()).Concat(AxisY ?? Enumerable.Empty<Axis>()).ToList().GetEnumerator();

        /// <summary>Asks for a new drawing; callable from any thread.</summary>
        internal void Redraw()
        {
            if (Dispatcher.CheckAccess()) InvalidateVisual();
            else Dispatcher.BeginInvoke(new Action(InvalidateVisual));
        }

        private static void AxesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var chart = (CartesianChart)d;
            if (e.OldValue is AxesCollection oldAxes)
            {
                oldAxes.CollectionChanged -= chart.OnAxesCollectionChanged;
                foreach (var axis in oldAxes) chart.Detach(axis);
            }
            if (e.NewValue is AxesCollection newAxes)
            {
                newAxes.CollectionChanged += chart.OnAxesCollectionChanged;
                foreach (var axis in newAxes) chart.Attach(axis);
            }
            chart.Redraw();
        }

        private void OnAxesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null) foreach (Axis axis in e.OldItems) Detach(axis);
            if (e.NewItems != null) foreach (Axis axis in e.NewItems) Attach(axis);
            Redraw();
        }

        private void Attach(Axis axis)
        {
            axis.Chart = this;
            AddLogicalChild(axis);
        }

        private void Detach(Axis axis)
        {
            axis.Chart = null;
            RemoveLogicalChild(axis);
        }

        private static void SeriesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var chart = (CartesianChart)d;
            if (e.OldValue is SeriesCollection oldSeries) oldSeries.CollectionChanged -= chart.OnSeriesCollectionChanged;
            if (e.NewValue is SeriesCollection newSeries) newSeries.CollectionChanged += chart.OnSeriesCollectionChanged;
            chart.HookValues();
        }

        private void OnSeriesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => HookValues();

        private void HookValues()
        {
            foreach (var values in hookedValues) values.CollectionChanged -= OnValuesChanged;
            hookedValues.Clear();
            foreach (var series in Series ?? Enumerable.Empty<ISeriesView>())
            {
                if (series?.Values == null) continue;
                series.Values.CollectionChanged += OnValuesChanged;
                hookedValues.Add(series.Values);
            }
            Redraw();
        }

        // The program adds values from a worker thread; Redraw hands the work to the UI thread.
        private void OnValuesChanged(object sender, NotifyCollectionChangedEventArgs e) => Redraw();

        private static double ToNumber(object item)
        {
            if (item is ObservableValue observable) return observable.Value;
            if (item is IConvertible convertible)
            {
                try { return convertible.ToDouble(CultureInfo.InvariantCulture); }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException) { }
            }
            return double.NaN;
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            double width = ActualWidth, height = ActualHeight;
            if (width < 40 || height < 40) return;

            var series = (Series ?? Enumerable.Empty<ISeriesView>()).Where(s => s?.Values != null).ToList();
            var columns = series.Select(s => s.Values.GetSnapshot().Select(ToNumber).ToArray()).ToList();
            // Only the first axis in AxisX and in AxisY is read. The library's chart draws every
            // axis in both collections and lets each series pick its axis by index through
            // ScalesXAt and ScalesYAt.
            Axis xAxis = AxisX?.FirstOrDefault(), yAxis = AxisY?.FirstOrDefault();
            // Copied through the enumerator: a ChartValues list hands out a snapshot taken under
            // its lock, safe while a worker thread adds labels.
            var labels = new List<string>();
            if (xAxis?.Labels != null) foreach (var label in xAxis.Labels) labels.Add(label);

            Brush ink = Foreground ?? Brushes.Black;
            var gridPen = new Pen(new SolidColorBrush(Color.FromArgb(0x40, 0x80, 0x80, 0x80)), 1);
            double dip = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            var typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            double fontSize = FontSize > 0 ? FontSize : 12;
            FormattedText Text(string s) =>
                new FormattedText(s ?? "", CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, fontSize, ink, dip);

            // Value range of the Y axis.
            var all = columns.SelectMany(c => c).Where(v => !double.IsNaN(v)).ToList();
            double min = yAxis != null && !double.IsNaN(yAxis.MinValue) ? yAxis.MinValue : Math.Min(0, all.DefaultIfEmpty(0).Min());
            double max = Math.Max(min, all.DefaultIfEmpty(min).Max());
            if (max <= min) max = min + 1;

            // Plot area, leaving room for the axis labels and titles.
            double lineHeight = Text("0").Height;
            const int gridLines = 5;
            var tickTexts = Enumerable.Range(0, gridLines + 1)
                .Select(i => Text(Math.Round(min + (max - min) * i / gridLines, 2).ToString(CultureInfo.CurrentCulture))).ToList();
            bool hasYTitle = !string.IsNullOrEmpty(yAxis?.Title), hasXTitle = !string.IsNullOrEmpty(xAxis?.Title);
            double left = tickTexts.Max(t => t.Width) + 8 + (hasYTitle ? lineHeight + 4 : 0);
            double top = lineHeight + 4;
            double bottom = height - (lineHeight + 6) - (hasXTitle ? lineHeight + 4 : 0);
            double right = width - 8;
            if (right - left < 10 || bottom - top < 10) return;
            double Y(double v) => bottom - (v - min) / (max - min) * (bottom - top);

            // Grid lines and Y values.
            for (int i = 0; i <= gridLines; i++)
            {
                double y = Y(min + (max - min) * i / gridLines);
                dc.DrawLine(gridPen, new Point(left, y), new Point(right, y));
                dc.DrawText(tickTexts[i], new Point(left - 4 - tickTexts[i].Width, y - lineHeight / 2));
            }

            // Columns, one slot per value index, the series side by side within a slot.
            int slots = Math.Max(labels.Count, columns.Select(c => c.Length).DefaultIfEmpty(0).Max());
            if (slots > 0)
            {
                double slot = (right - left) / slots;
                double barWidth = slot * 0.8 / Math.Max(1, columns.Count);
                for (int s = 0; s < columns.Count; s++)
                {
                    // Every series is drawn as columns here, whatever its class. The library draws
                    // each series by its own type, for instance a LineSeries as a line. Only a
                    // ColumnSeries gets value labels.
                    var column = series[s] as ColumnSeries;
                    for (int i = 0; i < columns[s].Length; i++)
                    {
                        double v = columns[s][i];
                        if (double.IsNaN(v)) continue;
                        double x = left + slot * i + slot * 0.1 + barWidth * s;
                        double yTop = Y(Math.Max(v, min)), yBase = Y(Math.Max(0, min));
                        dc.DrawRectangle(Palette[s % Palette.Length], null,
                            new Rect(x, Math.Min(yTop, yBase), barWidth, Math.Abs(yBase - yTop)));
                        if (column != null && column.DataLabels)
                        {
                            var point = new ChartPoint(v);
                            var label = Text(column.LabelPoint != null ? column.LabelPoint(point) : v.ToString(CultureInfo.CurrentCulture));
                            dc.DrawText(label, new Point(x + (barWidth - label.Width) / 2, Math.Min(yTop, yBase) - label.Height));
                        }
                    }
                }

                // X labels, every Step-th one.
                double step = xAxis?.Separator?.Step ?? double.NaN;
                // When Step is NaN, the library works out a step itself so that labels do not
                // crowd. Here NaN, or any step below 1, draws every label, and wide labels may
                // overlap.
                int every = double.IsNaN(step) || step < 1 ? 1 : (int)step;
                for (int i = 0; i < labels.Count; i += every)
                {
                    var label = Text(labels[i]);
                    dc.DrawText(label, new Point(left + slot * i + (slot - label.Width) / 2, bottom + 4));
                }
            }

            dc.DrawLine(new Pen(ink, 1), new Point(left, bottom), new Point(right, bottom));

            if (hasXTitle)
            {
                var title = Text(xAxis.Title);
                dc.DrawText(title, new Point(left + (right - left - title.Width) / 2, height - title.Height));
            }
            if (hasYTitle)
            {
                var title = Text(yAxis.Title);
                dc.PushTransform(new RotateTransform(-90));
                dc.DrawText(title, new Point(-(top + (bottom - top + title.Width) / 2), 0));
                dc.Pop();
            }
        }
    }
}
