using System;
using System.Linq;
using Ixsato.EVVETIA.Common4VLT.Utilities;

namespace ErpCnn2g.Utilities
{
    /// <summary>
    /// Keeps the public read-write properties of a settings object in the user's registry: section
    /// "{EcAppName}_{type name without 'Cfg'}" (for DiBrowserCfg that is DiBrowser.RegSectionName),
    /// one key "{EcAppName}_{property}" per property.
    /// </summary>
    public static class BaseConfigMap
    {
        /// <summary>
        /// Properties without a stored value keep their value.
        /// </summary>
        public static void ReadBase(object cfg, EcCore ec)
        {
            foreach (var prop in cfg.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite))
            {
                string val = Registry.GetUserSetting(SectionName(cfg), KeyName(prop.Name), null);
                if (val != null)
                    prop.SetValue(cfg, Convert.ChangeType(val, prop.PropertyType, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        public static void WriteBase(object cfg, EcCore ec)
        {
            foreach (var prop in cfg.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite))
                Registry.SetUserSetting(SectionName(cfg), KeyName(prop.Name), Convert.ToString(prop.GetValue(cfg), System.Globalization.CultureInfo.InvariantCulture));
        }

        private static string SectionName(object cfg)
        {
            string name = cfg.GetType().Name;
            return EcCore.EcAppName + "_" + (name.EndsWith("Cfg") ? name.Substring(0, name.Length - 3) : name);
        }

        private static string KeyName(string propertyName)
        {
            return EcCore.EcAppName + "_" + propertyName;
        }
    }
}
