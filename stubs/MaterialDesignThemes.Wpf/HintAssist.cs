// Stand-in for the MaterialDesignThemes.Wpf assembly: only the members this program uses.
using System.Windows;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// Attached Hint for input controls. The hint is shown as the control's ToolTip (unless the
    /// control has a ToolTip of its own); the floating-hint styles also show it above the field.
    /// </summary>
    public static class HintAssist
    {
        public static readonly DependencyProperty HintProperty = DependencyProperty.RegisterAttached(
            "Hint", typeof(object), typeof(HintAssist), new FrameworkPropertyMetadata(null, OnHintChanged));

        public static object GetHint(DependencyObject element)
        {
            return element.GetValue(HintProperty);
        }

        public static void SetHint(DependencyObject element, object value)
        {
            element.SetValue(HintProperty, value);
        }

        private static void OnHintChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement element && (element.ToolTip == null || Equals(element.ToolTip, e.OldValue)))
            {
                element.ToolTip = e.NewValue;
            }
        }
    }
}
