/*
 * A table is a list of IEcCoreDataField columns plus a type; Available checks it over a
 * SqlConnection and returns a message through an out parameter.
 */
using ErpCnn2g.IO;
using System.Collections.Generic;
using System.Data.SqlClient;


namespace ErpCnn2g.Interfaces
{
    public interface IEcCoreDataTable
    {
        List<IEcCoreDataField> DataFields { get; set; }
        EcCoreDiSchema.DiTableTypes TableType { get; }
        void CollectAdditionalDataFields();
        void ReverseColumns();
        bool Available(SqlConnection sqlConnection, bool createIfNotExist, out string msg);
    }
}
