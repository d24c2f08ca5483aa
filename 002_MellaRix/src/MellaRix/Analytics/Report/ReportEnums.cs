/*
 * Names report dimensions and error kinds, each with None as 0.
 */
namespace MellaRix.Analytics.Report
{
    public enum DimensionType
    {
        None = 0,
        Category = 1,
        Platform = 2,
        PlatformVersion = 3
    }

    public enum ErrorType
    {
        None = 0,
        Bug = 1,
        Exception = 2,
        Report = 3
    }
}
