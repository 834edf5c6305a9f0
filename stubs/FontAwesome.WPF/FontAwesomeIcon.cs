// Stand-in for the FontAwesome.WPF assembly: only the members this program uses.
using System;
using System.Windows;
using System.Windows.Media;

namespace FontAwesome.WPF
{
    /// <summary>The icons this program uses.</summary>
    public enum FontAwesomeIcon
    {
        /// <summary>No icon: nothing is drawn.</summary>
        None,
        Spinner,
    }

    /// <summary>Draws the icons as geometry on a 24x24 square (no icon font is involved).</summary>
    internal static class IconDrawings
    {
        public static ImageSource Create(FontAwesomeIcon icon, Brush foreground)
        {
            if (icon != FontAwesomeIcon.Spinner)
            {
                return null;
            }

            DrawingGroup group = new DrawingGroup();
            // A transparent square keeps the bounds centred so the icon turns about its middle.
            group.Children.Add(new GeometryDrawing(Brushes.Transparent, null, new RectangleGeometry(new Rect(0, 0, 24, 24))));

            // Eight dots on a circle, shrinking clockwise.
            GeometryGroup dots = new GeometryGroup();
            for (int i = 0; i < 8; i++)
            {
                double angle = i * Math.PI / 4;
                Point center = new Point(12 + 9 * Math.Sin(angle), 12 - 9 * Math.Cos(angle));
                double radius = 2.6 - i * 0.2;
                dots.Children.Add(new EllipseGeometry(center, radius, radius));
            }

            group.Children.Add(new GeometryDrawing(foreground, null, dots));
            return new DrawingImage(group);
        }
    }
}
