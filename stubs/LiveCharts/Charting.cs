// Stand-in for the LiveCharts core assembly (LiveCharts.dll): the chart values and series
// collection that POS.Views.Dashboard fills. It holds data only; the drawing is done by the
// CartesianChart stand-in in LiveCharts.Wpf.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace LiveCharts
{
    public enum LegendLocation { None, Top, Bottom, Left, Right }

    public enum TooltipSelectionMode { OnlySender, SharedXValues, SharedYValues }

    /// <summary>One plotted value as handed to a series' LabelPoint.</summary>
    public class ChartPoint
    {
        public ChartPoint(double y) { Y = y; }
        public double Y { get; }
    }

    /// <summary>What a chart reads from a value collection: a snapshot of its items and
    /// change notifications (which may come from any thread).</summary>
    public interface IChartValues : IEnumerable, INotifyCollectionChanged
    {
        object[] GetSnapshot();
    }

    /// <summary>A series as a chart sees it.</summary>
    public interface ISeriesView
    {
        IChartValues Values { get; set; }
    }

    public class SeriesCollection : ObservableCollection<ISeriesView> { }

    /// <summary>
    /// A list of chart values. The program fills it from a worker thread, so every access
    /// takes a lock, and CollectionChanged is raised on the thread that made the change (a
    /// chart marshals it to its own thread).
    /// </summary>
    public class ChartValues<T> : IList<T>, IChartValues
    {
        private readonly List<T> items = new List<T>();
        private readonly object gate = new object();

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public T this[int index]
        {
            get { lock (gate) return items[index]; }
            set { lock (gate) items[index] = value; Changed(); }
        }

        public int Count { get { lock (gate) return items.Count; } }
        public bool IsReadOnly => false;

        public void Add(T item) { lock (gate) items.Add(item); Changed(); }
        public void Insert(int index, T item) { lock (gate) items.Insert(index, item); Changed(); }
        public void Clear() { lock (gate) items.Clear(); Changed(); }

        public bool Remove(T item)
        {
            bool removed;
            lock (gate) removed = items.Remove(item);
            if (removed) Changed();
            return removed;
        }

        public void RemoveAt(int index) { lock (gate) items.RemoveAt(index); Changed(); }
        public bool Contains(T item) { lock (gate) return items.Contains(item); }
        public int IndexOf(T item) { lock (gate) return items.IndexOf(item); }
        public void CopyTo(T[] array, int arrayIndex) { lock (gate) items.CopyTo(array, arrayIndex); }

        public object[] GetSnapshot()
        {
            lock (gate)
            {
                var copy = new object[items.Count];
                for (int i = 0; i < copy.Length; i++) copy[i] = items[i];
                return copy;
            }
        }

        /// <summary>Enumerates a copy, so a writer on another thread cannot break the loop.</summary>
        public IEnumerator<T> GetEnumerator()
        {
            T[] copy;
            lock (gate) copy = items.ToArray();
            return ((IEnumerable<T>)copy).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private void Changed() =>
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }
}
