// Stand-in for LiveCharts.Defaults.ObservableValue of the LiveCharts core assembly: a single
// number a chart plots, which tells when it changes.
using System.ComponentModel;

namespace LiveCharts.Defaults
{
    public class ObservableValue : INotifyPropertyChanged
    {
        private double value;

        public ObservableValue(double value) { this.value = value; }

        public double Value
        {
            get => value;
            set
            {
                this.value = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
