/*
 * Holds one table column's metadata: its name, nullability, SQL data type, length and numeric
 * scale.
 */
using System.Data;

namespace ErpCnn2g.IO
{
	internal class TableFieldProxy
	{
		private string name;

		internal bool IS_NULLABLE;

		internal SqlDbType DATA_TYPE;

		internal int LENGHT;

		internal int NUMERIC_SCALE;

		internal string Name
		{
			get { return name; }
			// Only code inside this class can assign the name.
			private set { name = value; }
		}
	}
}
