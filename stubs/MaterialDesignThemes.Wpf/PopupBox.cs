// Stand-in for the MaterialDesignThemes.Wpf assembly: only the members this program uses.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace MaterialDesignThemes.Wpf
{
    public enum PopupBoxPlacementMode
    {
        /// <summary>Popup below the toggle, left edges aligned.</summary>
        BottomAndAlignLeftEdges,

        /// <summary>Popup above the toggle, right edges aligned.</summary>
        TopAndAlignRightEdges,
    }

    /// <summary>
    /// A toggle (ToggleContent, or a "⋮" when none) that shows Content in a popup. The popup closes
    /// on a click outside it and, unless StaysOpen is true, on a click inside it.
    /// </summary>
    [TemplatePart(Name = TogglePartName, Type = typeof(ToggleButton))]
    [TemplatePart(Name = PopupPartName, Type = typeof(Popup))]
    public class PopupBox : ContentControl
    {
        private const string TogglePartName = "PART_Toggle";
        private const string PopupPartName = "PART_Popup";

        public static readonly DependencyProperty PlacementModeProperty = DependencyProperty.Register(
            nameof(PlacementMode), typeof(PopupBoxPlacementMode), typeof(PopupBox),
            new PropertyMetadata(PopupBoxPlacementMode.BottomAndAlignLeftEdges));

        public static readonly DependencyProperty ToggleContentProperty = DependencyProperty.Register(
            nameof(ToggleContent), typeof(object), typeof(PopupBox), new PropertyMetadata(null));

        public static readonly DependencyProperty StaysOpenProperty = DependencyProperty.Register(
            nameof(StaysOpen), typeof(bool), typeof(PopupBox), new PropertyMetadata(false));

        private ToggleButton _toggle;
        private Popup _popup;

        static PopupBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PopupBox), new FrameworkPropertyMetadata(typeof(PopupBox)));
        }

        public PopupBoxPlacementMode PlacementMode
        {
            get => (PopupBoxPlacementMode)GetValue(PlacementModeProperty);
            set => SetValue(PlacementModeProperty, value);
        }

        public object ToggleContent
        {
            get => GetValue(ToggleContentProperty);
            set => SetValue(ToggleContentProperty, value);
        }

        /// <summary>When false (the default) a click inside the popup closes it.</summary>
        public bool StaysOpen
        {
            get => (bool)GetValue(StaysOpenProperty);
            set => SetValue(StaysOpenProperty, value);
        }

        public override void OnApplyTemplate()
        {
            if (_popup != null)
            {
                _popup.Opened -= Popup_Opened;
                _popup.Closed -= Popup_Closed;
                (_popup.Child ?? (UIElement)_popup).RemoveHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(Popup_MouseLeftButtonUp));
            }

            base.OnApplyTemplate();
            _toggle = GetTemplateChild(TogglePartName) as ToggleButton;
            _popup = GetTemplateChild(PopupPartName) as Popup;
            if (_popup != null)
            {
                _popup.Placement = System.Windows.Controls.Primitives.PlacementMode.Custom;
                _popup.CustomPopupPlacementCallback = PlacePopup;
                _popup.Opened += Popup_Opened;
                _popup.Closed += Popup_Closed;
                // handledEventsToo: list items mark the mouse events handled.
                (_popup.Child ?? (UIElement)_popup).AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(Popup_MouseLeftButtonUp), true);
            }
        }

        private CustomPopupPlacement[] PlacePopup(Size popupSize, Size targetSize, Point offset)
        {
            Point point = PlacementMode == PopupBoxPlacementMode.TopAndAlignRightEdges
                ? new Point(targetSize.Width - popupSize.Width, -popupSize.Height)
                : new Point(0, targetSize.Height);
            return new[] { new CustomPopupPlacement(point, PopupPrimaryAxis.Horizontal) };
        }

        private void Popup_Opened(object sender, System.EventArgs e)
        {
            // While open, the toggle ignores the mouse so the click that closes the popup from
            // outside does not reopen it at once.
            if (_toggle != null)
            {
                _toggle.IsHitTestVisible = false;
            }
        }

        private void Popup_Closed(object sender, System.EventArgs e)
        {
            if (_toggle != null)
            {
                _toggle.IsHitTestVisible = true;
            }
        }

        private void Popup_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!StaysOpen && _popup != null)
            {
                _popup.IsOpen = false;
            }
        }
    }
}
