// Stand-in for the MaterialDesignThemes.Wpf assembly: only the members this program uses.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// Shows its Content with a left drawer (LeftDrawerContent) that slides over it when
    /// OpenDrawerCommand reaches the host and hides again on CloseDrawerCommand or a click on the
    /// dim overlay.
    /// </summary>
    [TemplatePart(Name = OverlayPartName, Type = typeof(UIElement))]
    [TemplatePart(Name = LeftDrawerPartName, Type = typeof(UIElement))]
    public class DrawerHost : ContentControl
    {
        private const string OverlayPartName = "PART_Overlay";
        private const string LeftDrawerPartName = "PART_LeftDrawer";

        public static readonly RoutedCommand OpenDrawerCommand = new RoutedCommand("OpenDrawer", typeof(DrawerHost));

        public static readonly RoutedCommand CloseDrawerCommand = new RoutedCommand("CloseDrawer", typeof(DrawerHost));

        public static readonly DependencyProperty LeftDrawerContentProperty = DependencyProperty.Register(
            nameof(LeftDrawerContent), typeof(object), typeof(DrawerHost), new PropertyMetadata(null));

        private UIElement _overlay;
        private UIElement _leftDrawer;
        /// <summary>
        /// This is a plain field. The library's bindable IsLeftDrawerOpen dependency property is
        /// not offered here.
        /// </summary>
        private bool _isLeftDrawerOpen;

        static DrawerHost()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DrawerHost), new FrameworkPropertyMetadata(typeof(DrawerHost)));
        }

        public DrawerHost()
        {
            // The parameter names the side (Dock.Left); only the left drawer exists here.
            CommandBindings.Add(new CommandBinding(OpenDrawerCommand, (s, e) => SetLeftDrawerOpen(true)));
            CommandBindings.Add(new CommandBinding(CloseDrawerCommand, (s, e) => SetLeftDrawerOpen(false)));
        }

        public object LeftDrawerContent
        {
            get => GetValue(LeftDrawerContentProperty);
            set => SetValue(LeftDrawerContentProperty, value);
        }

        public override void OnApplyTemplate()
        {
            if (_overlay != null)
            {
                _overlay.MouseLeftButtonUp -= Overlay_MouseLeftButtonUp;
            }

            base.OnApplyTemplate();
            _overlay = GetTemplateChild(OverlayPartName) as UIElement;
            _leftDrawer = GetTemplateChild(LeftDrawerPartName) as UIElement;
            if (_overlay != null)
            {
                _overlay.MouseLeftButtonUp += Overlay_MouseLeftButtonUp;
            }

            UpdateParts();
        }

        private void Overlay_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SetLeftDrawerOpen(false);
        }

        private void SetLeftDrawerOpen(bool open)
        {
            _isLeftDrawerOpen = open;
            UpdateParts();
        }

        private void UpdateParts()
        {
            Visibility visibility = _isLeftDrawerOpen ? Visibility.Visible : Visibility.Collapsed;
            if (_overlay != null)
            {
                _overlay.Visibility = visibility;
            }

            if (_leftDrawer != null)
            {
                _leftDrawer.Visibility = visibility;
            }
        }
    }
}
