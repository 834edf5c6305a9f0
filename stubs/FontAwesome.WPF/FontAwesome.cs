// Stand-in for the FontAwesome.WPF assembly: only the members this program uses.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace FontAwesome.WPF
{
    /// <summary>A TextBlock showing Icon as an inline image the size of FontSize, in Foreground.</summary>
    public class FontAwesome : TextBlock
    {
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            nameof(Icon), typeof(FontAwesomeIcon), typeof(FontAwesome), new PropertyMetadata(FontAwesomeIcon.None));

        public FontAwesome()
        {
            ImageAwesome image = new ImageAwesome();
            image.SetBinding(ImageAwesome.IconProperty, new Binding(nameof(Icon)) { Source = this });
            image.SetBinding(ImageAwesome.ForegroundProperty, new Binding(nameof(Foreground)) { Source = this });
            image.SetBinding(WidthProperty, new Binding(nameof(FontSize)) { Source = this });
            image.SetBinding(HeightProperty, new Binding(nameof(FontSize)) { Source = this });
            Inlines.Add(new InlineUIContainer(image) { BaselineAlignment = BaselineAlignment.Center });
        }

        public FontAwesomeIcon Icon
        {
            get => (FontAwesomeIcon)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
    }
}
