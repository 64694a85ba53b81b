/*
 * Schedules value-list updates by mode, using either a daily hour and minute or a period in
 * minutes, plus sorting, removal of obsolete values and a user group id.
 */
using ErpCnn2g.Enums;

namespace ErpCnn2g.Interfaces
{
    public interface IEcPropDefValsUpdateSettings
    {
        bool Enable { get; set; }

        PropDefValsUpdateMode UpdateMode { get; set; }

        bool SortedValues { get; set; }

        int Daily_Hour { get; set; }
        int Daily_Minute { get; set; }

        int Period_Minutes { get; set; }

        bool RemoveObsoleteValues { get; set; }
        long UserGroupId { get; set; }
    }
}
