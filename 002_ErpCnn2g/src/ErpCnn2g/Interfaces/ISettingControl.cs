/*
 * A settings editor control: Populate fills it from a MainSetting, OnSave writes back through a
 * ref parameter, and SettingErrors collects ResultItem entries.
 */
using Ixsato.EVVETIA.Common4VLT.Forms;
using ErpCnn2g.Settings;
using System.Collections.Generic;
using System.Windows.Forms;


namespace ErpCnn2g.Interfaces
{
    public interface ISettingControl
    {
        Control BaseControl { get; }
        List<ResultItem> SettingErrors { get; set; }
        void Populate(MainSetting ecSetting);
        bool Populated { get; }
        void OnSave(ref MainSetting ecSetting);

    }
}
