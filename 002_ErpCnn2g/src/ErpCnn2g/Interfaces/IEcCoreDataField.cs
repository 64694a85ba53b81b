/*
 * Describes one column: its SqlDbType, nullability, length, decimals, a default value typed as
 * object, and a mappable flag.
 */
using System.Data;


namespace ErpCnn2g.Interfaces
{
    public interface IEcCoreDataField
    {
        string Name { get; }
        SqlDbType FieldType { get; }
        bool CanBeNull { get; set; }
        int Lenght { get; set; }
        int Decimals { get; set; }
        object DefaultValue { get; set; }
        bool Mappable { get; set; }
    }
}
