/*
 * Three process kinds, each with a Description attribute that gives its display text.
 */
using System.ComponentModel;

namespace ErpCnn2g.Settings
{
    public enum ProcessTypes
    {
        [Description("PowerShell script")]
        PowerShellScript,
        [Description("MS SQL script")]
        SqlScript,
        [Description("Cmd line executable")]
        Executable
    }
}
