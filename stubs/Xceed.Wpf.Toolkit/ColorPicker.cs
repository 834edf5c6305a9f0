// Stand-in for the Xceed.Wpf.Toolkit assembly: only the members this program uses.
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A drop-down list of the named colours. A SelectedColor that is not a named colour is added
    /// to the top of the list as "#AARRGGBB".
    /// </summary>
    [TemplatePart(Name = ListPartName, Type = typeof(ComboBox))]
    public class ColorPicker : Control
    {
        private const string ListPartName = "PART_ColorList";

        /// <summary>
        /// Registered with plain PropertyMetadata, so in this stub a binding on SelectedColor is
        /// one-way unless Mode=TwoWay is set, unlike the toolkit's ColorPicker, whose SelectedColor
        /// binds two-way by default.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            nameof(SelectedColor), typeof(Color?), typeof(ColorPicker), new PropertyMetadata(null, OnSelectedColorChanged));

        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(SelectedColorChanged), RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color?>), typeof(ColorPicker));

        private ComboBox _list;
        private bool _syncing;

        static ColorPicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPicker), new FrameworkPropertyMetadata(typeof(ColorPicker)));
        }

        public Color? SelectedColor
        {
            get => (Color?)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        public event RoutedPropertyChangedEventHandler<Color?> SelectedColorChanged
        {
            add => AddHandler(SelectedColorChangedEvent, value);
            remove => RemoveHandler(SelectedColorChangedEvent, value);
        }

        public override void OnApplyTemplate()
        {
            if (_list != null)
            {
                _list.SelectionChanged -= List_SelectionChanged;
            }

            base.OnApplyTemplate();
            _list = GetTemplateChild(ListPartName) as ComboBox;
            if (_list != null)
            {
                _list.Items.Clear();
                foreach (PropertyInfo property in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
                {
                    _list.Items.Add(CreateItem(property.Name, (Color)property.GetValue(null, null)));
                }

                _list.SelectionChanged += List_SelectionChanged;
                SyncList();
            }
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorPicker picker = (ColorPicker)d;
            picker.SyncList();
            picker.RaiseEvent(new RoutedPropertyChangedEventArgs<Color?>((Color?)e.OldValue, (Color?)e.NewValue, SelectedColorChangedEvent));
        }

        private static ComboBoxItem CreateItem(string name, Color color)
        {
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(new Border
            {
                Width = 14,
                Height = 14,
                Margin = new Thickness(0, 0, 6, 0),
                Background = new SolidColorBrush(color),
                BorderBrush = Brushes.Gray,
                BorderThickness = new Thickness(1),
            });
            panel.Children.Add(new TextBlock { Text = name, VerticalAlignment = VerticalAlignment.Center });
            return new ComboBoxItem { Content = panel, Tag = color };
        }

        private void List_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_syncing && _list.SelectedItem is ComboBoxItem item)
            {
                SelectedColor = (Color)item.Tag;
            }
        }

        /// <summary>Selects the list entry of SelectedColor, adding one when the colour is not listed.</summary>
        private void SyncList()
        {
            if (_list == null)
            {
                return;
            }

            _syncing = true;
            try
            {
                Color? color = SelectedColor;
                ComboBoxItem item = null;
                if (color.HasValue)
                {
                    // Keep the current entry when it already has this colour (Aqua/Cyan share one).
                    item = _list.SelectedItem is ComboBoxItem current && (Color)current.Tag == color.Value
                        ? current
                        : _list.Items.OfType<ComboBoxItem>().FirstOrDefault(i => (Color)i.Tag == color.Value);
                    if (item == null)
                    {
                        item = CreateItem(color.Value.ToString(), color.Value);
                        _list.Items.Insert(0, item);
                    }
                }

                _list.SelectedItem = item;
            }
            finally
            {
                _syncing = false;
            }
        }
    }
}
