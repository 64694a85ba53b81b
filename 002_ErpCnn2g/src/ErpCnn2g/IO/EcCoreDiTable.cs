using System.Collections.Generic;
using System.Data.SqlClient;
using ErpCnn2g.Interfaces;
using ErpCnn2g.IO;

namespace ErpCnn2g.IO
{
	public class EcCoreDiTable : IEcCoreDataTable
	{
		private EcCoreDiSchema.DiTableTypes m_tableType;

		private List<IEcCoreDataField> m_fields;

		public EcCoreDiTable(EcCoreDiSchema.DiTableTypes tableType)
		{
			m_tableType = tableType;
		}

		public EcCoreDiSchema.DiTableTypes TableType
		{
			get { return m_tableType; }
			private set { m_tableType = value; }
		}

		/// <summary>
		/// Null until a caller assigns a list; the constructor sets only the table type, and
		/// nothing shown changes it afterward.
		/// </summary>
		public List<IEcCoreDataField> DataFields
		{
			get { return m_fields; }

			set { m_fields = value; }
		}

		public bool Available(SqlConnection diCn, bool createIfNotExist, out string msg)
		{
			msg = string.Empty;
			return true;
		}
	}
}
