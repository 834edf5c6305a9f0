// Stand-in for the MaterialDesignThemes.Wpf assembly: only the members this program uses.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// Picks the time of day of Time with three drop-downs (hour 1-12, minute, AM/PM). The date
    /// part of Time is kept.
    /// </summary>
    [TemplatePart(Name = HourPartName, Type = typeof(ComboBox))]
    [TemplatePart(Name = MinutePartName, Type = typeof(ComboBox))]
    [TemplatePart(Name = PeriodPartName, Type = typeof(ComboBox))]
    public class Clock : Control
    {
        private const string HourPartName = "PART_Hour";
        private const string MinutePartName = "PART_Minute";
        private const string PeriodPartName = "PART_Period";

        public static readonly DependencyProperty TimeProperty = DependencyProperty.Register(
            nameof(Time), typeof(DateTime), typeof(Clock), new PropertyMetadata(default(DateTime), OnTimeChanged));

        private ComboBox _hour;
        private ComboBox _minute;
        private ComboBox _period;
        private bool _syncing;

        static Clock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Clock), new FrameworkPropertyMetadata(typeof(Clock)));
        }

        public DateTime Time
        {
            get => (DateTime)GetValue(TimeProperty);
            set => SetValue(TimeProperty, value);
        }

        public override void OnApplyTemplate()
        {
            foreach (ComboBox box in new[] { _hour, _minute, _period }.Where(b => b != null))
            {
                box.SelectionChanged -= Part_SelectionChanged;
            }

            base.OnApplyTemplate();
            _hour = GetTemplateChild(HourPartName) as ComboBox;
            _minute = GetTemplateChild(MinutePartName) as ComboBox;
            _period = GetTemplateChild(PeriodPartName) as ComboBox;
            if (_hour == null || _minute == null || _period == null)
            {
                return;
            }

            // The library's Clock is a round dial: the user picks the hour, then the minute, by
            // clicking or dragging its hand, and it has a 24-hour mode (Is24Hours). This stub uses
            // three drop-downs instead and always works in 12-hour form.
            _hour.ItemsSource = Enumerable.Range(1, 12).Select(h => h.ToString("00")).ToList();
            _minute.ItemsSource = Enumerable.Range(0, 60).Select(m => m.ToString("00")).ToList();
            _period.ItemsSource = new[] { "AM", "PM" };
            _hour.SelectionChanged += Part_SelectionChanged;
            _minute.SelectionChanged += Part_SelectionChanged;
            _period.SelectionChanged += Part_SelectionChanged;
            SyncParts();
        }

        private static void OnTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Clock)d).SyncParts();
        }

        private void SyncParts()
        {
            if (_hour == null || _minute == null || _period == null)
            {
                return;
            }

            _syncing = true;
            try
            {
                int hour12 = Time.Hour % 12 == 0 ? 12 : Time.Hour % 12;
                _hour.SelectedIndex = hour12 - 1;
                _minute.SelectedIndex = Time.Minute;
                _period.SelectedIndex = Time.Hour < 12 ? 0 : 1;
            }
            finally
            {
                _syncing = false;
            }
        }

        private void Part_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_syncing || _hour.SelectedIndex < 0 || _minute.SelectedIndex < 0 || _period.SelectedIndex < 0)
            {
                return;
            }

            int hour = (_hour.SelectedIndex + 1) % 12 + (_period.SelectedIndex == 1 ? 12 : 0);
            Time = Time.Date.AddHours(hour).AddMinutes(_minute.SelectedIndex);
        }
    }
}
