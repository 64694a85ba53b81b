using System;
using System.ComponentModel;

namespace ErpLicensing
{
    /// <summary>
    /// Licence provider of the connector types ([LicenseProvider(typeof(ConfigLicenseProvider))]),
    /// asked by System.ComponentModel.LicenseManager.Validate in their static constructors.
    /// There is no licence key for this build, so no licence is granted: with exceptions allowed a
    /// LicenseException is thrown, otherwise null is returned.
    /// </summary>
    public class ConfigLicenseProvider : LicenseProvider
    {
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (allowExceptions)
                throw new LicenseException(type, instance, string.Format("No licence is available for {0}.", type.FullName));
            return null;
        }
    }
}
