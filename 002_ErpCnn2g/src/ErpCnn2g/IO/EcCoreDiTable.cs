using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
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
		/// Null until a caller assigns a list or CollectAdditionalDataFields fills it; the
		/// constructor sets only the table type.
		/// </summary>
		public List<IEcCoreDataField> DataFields
		{
			get { return m_fields; }

			set { m_fields = value; }
		}

		/// <summary>
		/// Adds the columns of the table type (its Fields_ enum of EcCoreDiSchema) that DataFields does
		/// not hold yet, in their order.
		/// </summary>
		public void CollectAdditionalDataFields()
		{
			Type fieldsEnum = typeof(EcCoreDiSchema).GetNestedType("Fields_" + m_tableType);
			if (m_fields == null)
				m_fields = new List<IEcCoreDataField>();
			foreach (string name in Enum.GetNames(fieldsEnum).Where(n => !m_fields.Any(f => f.Name == n)))
				m_fields.Add(new EcCoreDiField { Name = name });
		}

		/// <summary>
		/// Turns the order of the columns around.
		/// </summary>
		public void ReverseColumns()
		{
			m_fields?.Reverse();
		}

		public bool Available(SqlConnection diCn, bool createIfNotExist, out string msg)
		{
			msg = string.Empty;
			return true;
		}
	}
}
