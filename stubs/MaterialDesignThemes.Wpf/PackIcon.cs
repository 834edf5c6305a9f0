// Stand-in for the MaterialDesignThemes.Wpf assembly: only the members this program uses.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// The icons this program uses. Check is 1371 because POSOrderTypeWindow casts that number to
    /// mark the selected tile (the other selection windows use PackIconKind.Check).
    /// </summary>
    public enum PackIconKind
    {
        /// <summary>
        /// The library's PackIconKind has thousands of kinds; only these exist here.
        /// </summary>
        ArrowCollapse,
        ArrowExpand,
        Backspace,
        CalendarCount,
        CalendarExportOutline,
        CalendarMonth,
        ChartBar,
        Check = 1371,
        ChevronLeft,
        ChevronRight,
        Clock,
        Close,
        CloudDownload,
        ContentCopy,
        Delete,
        FileChart,
        Magnify,
        Minus,
        NoteText,
        PackageVariantClosed,
        PageFirst,
        PageLast,
        Pencil,
        Percent,
        Plus,
        Refresh,
        Tag,
        TimelinePlusOutline,
        WindowMaximize,
        WindowRestore,
    }

    /// <summary>
    /// A simple line-drawn icon on a 24x24 canvas, stroked with Foreground and scaled to the
    /// control's size.
    /// </summary>
    [TemplatePart(Name = PathPartName, Type = typeof(Path))]
    public class PackIcon : Control
    {
        private const string PathPartName = "PART_Path";

        private static readonly Dictionary<PackIconKind, string> PathData = new Dictionary<PackIconKind, string>
        {
            [PackIconKind.ArrowCollapse] = "M4,20 L10,14 M5,14 H10 V19 M20,4 L14,10 M19,10 H14 V5",
            [PackIconKind.ArrowExpand] = "M14,10 L20,4 M15,4 H20 V9 M10,14 L4,20 M4,15 V20 H9",
            [PackIconKind.Backspace] = "M8,5 H21 V19 H8 L2,12 Z M11,9 L17,15 M17,9 L11,15",
            [PackIconKind.CalendarCount] = "M4,6 H20 V21 H4 Z M4,10 H20 M8,3 V7 M16,3 V7 M9,13 V18 M12,13 V18 M15,13 V18",
            [PackIconKind.CalendarExportOutline] = "M14,20 H4 V6 H16 V11 M4,10 H16 M7,3 V7 M13,3 V7 M15,16 H22 M19,13 L22,16 L19,19",
            [PackIconKind.CalendarMonth] = "M4,6 H20 V21 H4 Z M4,10 H20 M8,3 V7 M16,3 V7 M7,14 H9 M11,14 H13 M15,14 H17 M7,17.5 H9 M11,17.5 H13",
            [PackIconKind.ChartBar] = "M3,21 H21 M6,21 V12 M11,21 V5 M16,21 V14",
            [PackIconKind.Check] = "M4,12 L9,17 L20,6",
            [PackIconKind.ChevronLeft] = "M15,5 L8,12 L15,19",
            [PackIconKind.ChevronRight] = "M9,5 L16,12 L9,19",
            [PackIconKind.Clock] = "M12,3 A9,9 0 1 1 12,21 A9,9 0 1 1 12,3 Z M12,7 V12 L15.5,14",
            [PackIconKind.Close] = "M6,6 L18,18 M18,6 L6,18",
            [PackIconKind.CloudDownload] = "M7,19 A4,4 0 0 1 7,11 A6,6 0 0 1 18,10 A4.5,4.5 0 0 1 18,19 Z M12,11 V17 M9.5,14.5 L12,17 L14.5,14.5",
            [PackIconKind.ContentCopy] = "M8,8 H19 V21 H8 Z M5,17 V4 H15",
            [PackIconKind.Delete] = "M5,7 H19 M10,4 H14 M7,7 L8,20 H16 L17,7 M10,11 V17 M14,11 V17",
            [PackIconKind.FileChart] = "M6,3 H14 L19,8 V21 H6 Z M14,3 V8 H19 M9,18 V14 M12,18 V11 M15,18 V15",
            [PackIconKind.Magnify] = "M10,4 A6,6 0 1 1 10,16 A6,6 0 1 1 10,4 Z M14.5,14.5 L20,20",
            [PackIconKind.Minus] = "M5,12 H19",
            [PackIconKind.NoteText] = "M4,4 H20 V14 L14,20 H4 Z M14,20 V14 H20 M7,8 H17 M7,11 H13",
            [PackIconKind.PackageVariantClosed] = "M3,7 L12,3 L21,7 V17 L12,21 L3,17 Z M3,7 L12,11 L21,7 M12,11 V21",
            [PackIconKind.PageFirst] = "M17,5 L10,12 L17,19 M7,5 V19",
            [PackIconKind.PageLast] = "M7,5 L14,12 L7,19 M17,5 V19",
            [PackIconKind.Pencil] = "M4,20 L5,15 L16,4 L20,8 L9,19 Z M14,6 L18,10",
            [PackIconKind.Percent] = "M19,5 L5,19 M7,5 A2,2 0 1 1 7,9 A2,2 0 1 1 7,5 Z M17,15 A2,2 0 1 1 17,19 A2,2 0 1 1 17,15 Z",
            [PackIconKind.Plus] = "M12,5 V19 M5,12 H19",
            [PackIconKind.Refresh] = "M19,12 A7,7 0 1 1 17,7 M17,2 V7 H12",
            [PackIconKind.Tag] = "M3,3 H11 L21,13 L13,21 L3,11 Z M7.5,6 A1.5,1.5 0 1 1 7.5,9 A1.5,1.5 0 1 1 7.5,6 Z",
            [PackIconKind.TimelinePlusOutline] = "M3,18 H6 M10,18 H14 M18,18 H21 M8,16 A2,2 0 1 1 8,20 A2,2 0 1 1 8,16 Z M16,16 A2,2 0 1 1 16,20 A2,2 0 1 1 16,16 Z M12,3 V11 M8,7 H16",
            [PackIconKind.WindowMaximize] = "M4,4 H20 V20 H4 Z M4,8 H20",
            [PackIconKind.WindowRestore] = "M4,9 H15 V20 H4 Z M9,9 V4 H20 V15 H15",
        };

        public static readonly DependencyProperty KindProperty = DependencyProperty.Register(
            nameof(Kind), typeof(PackIconKind), typeof(PackIcon), new PropertyMetadata(default(PackIconKind), OnKindChanged));

        private Path _path;

        static PackIcon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PackIcon), new FrameworkPropertyMetadata(typeof(PackIcon)));
        }

        public PackIconKind Kind
        {
            get => (PackIconKind)GetValue(KindProperty);
            set => SetValue(KindProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _path = GetTemplateChild(PathPartName) as Path;
            UpdatePath();
        }

        private static void OnKindChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PackIcon)d).UpdatePath();
        }

        private void UpdatePath()
        {
            if (_path != null)
            {
                _path.Data = PathData.TryGetValue(Kind, out string data) ? Geometry.Parse(data) : null;
            }
        }
    }
}
