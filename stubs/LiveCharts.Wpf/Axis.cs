// Stand-in for LiveCharts.Wpf.Axis: an axis title, its labels and its lower bound, read by the
// CartesianChart stand-in when it draws.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;

namespace LiveCharts.Wpf
{
    /// <summary>
    /// Only Title, Labels, MinValue and Separator exist on this axis; the library's Axis also has
    /// MaxValue, LabelFormatter and Position, among others.
    /// </summary>
    public class Axis : FrameworkElement
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            nameof(Title), typeof(string), typeof(Axis), new PropertyMetadata(null, Redraw));

        public static readonly DependencyProperty LabelsProperty = DependencyProperty.Register(
            nameof(Labels), typeof(IList<string>), typeof(Axis), new PropertyMetadata(null, LabelsChanged));

        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            nameof(MinValue), typeof(double), typeof(Axis), new PropertyMetadata(double.NaN, Redraw));

        public static readonly DependencyProperty SeparatorProperty = DependencyProperty.Register(
            nameof(Separator), typeof(Separator), typeof(Axis), new PropertyMetadata(null, Redraw));

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary>Label i names value i. If the list tells of changes, the chart redraws.</summary>
        public IList<string> Labels
        {
            get => (IList<string>)GetValue(LabelsProperty);
            set => SetValue(LabelsProperty, value);
        }

        /// <summary>Lower bound of the axis; NaN lets the chart choose.</summary>
        public double MinValue
        {
            get => (double)GetValue(MinValueProperty);
            set => SetValue(MinValueProperty, value);
        }

        public Separator Separator
        {
            get => (Separator)GetValue(SeparatorProperty);
            set => SetValue(SeparatorProperty, value);
        }

        internal CartesianChart Chart { get; set; }

        private static void Redraw(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((Axis)d).Chart?.Redraw();

        private static void LabelsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var axis = (Axis)d;
            if (e.OldValue is INotifyCollectionChanged oldList) oldList.CollectionChanged -= axis.OnLabelsChanged;
            if (e.NewValue is INotifyCollectionChanged newList) newList.CollectionChanged += axis.OnLabelsChanged;
            axis.Chart?.Redraw();
        }

        private void OnLabelsChanged(object sender, NotifyCollectionChangedEventArgs e) => Chart?.Redraw();
    }

    public class AxesCollection : ObservableCollection<Axis> { }
}
