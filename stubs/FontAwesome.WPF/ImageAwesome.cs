// Stand-in for the FontAwesome.WPF assembly: only the members this program uses.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace FontAwesome.WPF
{
    /// <summary>An Image showing Icon in Foreground; Spin turns it once a second.</summary>
    public class ImageAwesome : Image
    {
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            nameof(Icon), typeof(FontAwesomeIcon), typeof(ImageAwesome), new PropertyMetadata(FontAwesomeIcon.None, OnLookChanged));

        public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register(
            nameof(Foreground), typeof(Brush), typeof(ImageAwesome), new PropertyMetadata(Brushes.Black, OnLookChanged));

        public static readonly DependencyProperty SpinProperty = DependencyProperty.Register(
            nameof(Spin), typeof(bool), typeof(ImageAwesome), new PropertyMetadata(false, OnSpinChanged));

        private readonly RotateTransform _rotation = new RotateTransform();

        public ImageAwesome()
        {
            RenderTransformOrigin = new Point(0.5, 0.5);
            RenderTransform = _rotation;
            Source = IconDrawings.Create(Icon, Foreground);
        }

        public FontAwesomeIcon Icon
        {
            get => (FontAwesomeIcon)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public Brush Foreground
        {
            get => (Brush)GetValue(ForegroundProperty);
            set => SetValue(ForegroundProperty, value);
        }

        public bool Spin
        {
            get => (bool)GetValue(SpinProperty);
            set => SetValue(SpinProperty, value);
        }

        private static void OnLookChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ImageAwesome image = (ImageAwesome)d;
            // In this stub only Spinner gives a picture, drawn as eight dots, and every other icon
            // gives a null Source. The library draws each icon from its FontAwesome font glyph.
            image.Source = IconDrawings.Create(image.Icon, image.Foreground);
        }

        private static void OnSpinChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ImageAwesome image = (ImageAwesome)d;
            if ((bool)e.NewValue)
            {
                DoubleAnimation turn = new DoubleAnimation(0, 360, new Duration(TimeSpan.FromSeconds(1)))
                {
                    RepeatBehavior = RepeatBehavior.Forever,
                };
                image._rotation.BeginAnimation(RotateTransform.AngleProperty, turn);
            }
            else
            {
                image._rotation.BeginAnimation(RotateTransform.AngleProperty, null);
            }
        }
    }
}
