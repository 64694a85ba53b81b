namespace Ixsato.Licence.Common
{
    /// <summary>
    /// Licence provider of the DI-Browser types. Like ConfigLicenseProvider it grants no licence,
    /// as this build has no licence key.
    /// </summary>
    public class LicenseStatusProvider : ErpLicensing.ConfigLicenseProvider
    {
    }
}
