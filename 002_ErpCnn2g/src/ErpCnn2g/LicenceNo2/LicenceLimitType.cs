/*
 * Two limit kinds: a trial measured in days, or a runtime measured in minutes.
 */
namespace ErpCnn2g.LicenceNo2
{
    internal enum LicenceLimitType
    {
        Trial_Days,
        Runtime_Minutes
    }
}
