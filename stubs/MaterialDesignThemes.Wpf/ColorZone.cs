// Stand-in for the MaterialDesignThemes.Wpf assembly: only the members this program uses.
using System.Windows;
using System.Windows.Controls;

namespace MaterialDesignThemes.Wpf
{
    public enum ColorZoneMode
    {
        /// <summary>No colouring: the zone keeps its own Background and Foreground.</summary>
        Standard,

        /// <summary>PrimaryHueDarkBrush background with PrimaryHueDarkForegroundBrush text.</summary>
        PrimaryDark,
    }

    /// <summary>A content area coloured from the theme's brushes according to Mode.</summary>
    public class ColorZone : ContentControl
    {
        public static readonly DependencyProperty ModeProperty = DependencyProperty.Register(
            nameof(Mode), typeof(ColorZoneMode), typeof(ColorZone), new PropertyMetadata(ColorZoneMode.Standard));

        static ColorZone()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorZone), new FrameworkPropertyMetadata(typeof(ColorZone)));
        }

        public ColorZoneMode Mode
        {
            get => (ColorZoneMode)GetValue(ModeProperty);
            set => SetValue(ModeProperty, value);
        }
    }
}
