/*
 * Contract for one configuration page: a display name and a system name, the control to host, its
 * settings as an XML string, a page type, and validation state with result items and an icon.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Ixsato.EVVETIA.Common4VLT.Forms;

namespace ErpCnn2g.Interfaces
{
	public interface IConfigControl
	{
		string DisplayName { get; }

		string SystemName { get; }

		Control BaseControl { get; }

		string GetConfigXmlString();

		Enums.ConfigControlType CfgControlType { get; }

		bool IsValidate { get; }

		List<ResultItem> ResultValidateItems { get; set; }

		Icon ControlIcon { get; set; }
	}
}
