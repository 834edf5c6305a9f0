// Stand-in for the MaterialDesignThemes.Wpf assembly: only the members this program uses.
namespace MaterialDesignThemes.Wpf.Converters
{
    // The program names this namespace in a using directive but uses none of its types; this
    // empty internal class only makes the namespace exist.
    internal static class ConvertersNamespace
    {
    }
}
