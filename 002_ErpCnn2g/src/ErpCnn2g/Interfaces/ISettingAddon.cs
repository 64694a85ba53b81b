/*
 * Loads an add-on's settings from an XML string and writes them back as one.
 */
namespace ErpCnn2g.Interfaces
{
    public interface ISettingAddon
    {
        IEcAddon EcAddon { get; }

        ISettingControl UI { get; }

        void Load(string xmlConfig);

        string GetXmlSettingString();

    }
}
