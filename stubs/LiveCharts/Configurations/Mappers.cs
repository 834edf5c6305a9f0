// Stand-in for the LiveCharts.Configurations namespace of the LiveCharts core assembly. The
// program only names the namespace in a `using` line and calls nothing in it; this empty class
// is here so that the namespace exists.
namespace LiveCharts.Configurations
{
    public static class Mappers { }
}
