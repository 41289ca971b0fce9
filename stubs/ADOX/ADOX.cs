// Stand-in for the ADOX COM library (ADO Extensions for DDL): the catalog of tables and columns
// of the database an ADODB.Connection has open, read through DbConnection.GetSchema and changed
// through DDL on that connection (rename a table or column, append a column with its Default).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace ADOX
{
	public enum DataTypeEnum
	{
		adInteger = 3,
		adUnsignedTinyInt = 17,
		adWChar = 130,
		adVarWChar = 202,
	}

	public class Catalog
	{
		ADODB.Connection connection;

		public object ActiveConnection
		{
			get { return connection; }
			set { connection = (ADODB.Connection)value; }
		}

		public Tables Tables
		{
			get
			{
				Tables tables = new Tables();
				foreach (DataRow row in connection.Db.GetSchema("Tables", new string[] { null, null, null, "TABLE" }).Rows)
					tables.List.Add(new Table(connection, Convert.ToString(row["TABLE_NAME"])));
				return tables;
			}
		}
	}

	public class CatalogClass : Catalog
	{
	}

	public class Tables : IEnumerable
	{
		internal readonly List<Table> List = new List<Table>();

		public Table this[object index]
		{
			get { return index is int ? List[(int)index] : List.Find(t => string.Equals(t.Name, (string)index, StringComparison.OrdinalIgnoreCase)); }
		}

		public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
	}

	public class Table
	{
		internal ADODB.Connection Connection;
		string name;
		Columns columns;

		public Table()
		{
		}

		internal Table(ADODB.Connection connection, string name)
		{
			Connection = connection;
			this.name = name;
		}

		public string Name
		{
			get { return name; }
			set
			{
				if (Connection != null)
				{
					// By way of another name, so that a change of case alone is a rename too.
					Connection.Execute("ALTER TABLE [" + name + "] RENAME TO [" + name + "_renamed]");
					Connection.Execute("ALTER TABLE [" + name + "_renamed] RENAME TO [" + value + "]");
				}
				name = value;
			}
		}

		public Columns Columns
		{
			get
			{
				if (columns == null)
				{
					columns = new Columns(this);
					if (Connection != null)
					{
						DataRow[] rows = Connection.Db.GetSchema("Columns", new string[] { null, null, name }).Select("", "ORDINAL_POSITION");
						foreach (DataRow row in rows)
							columns.List.Add(new Column(this, Convert.ToString(row["COLUMN_NAME"])));
					}
				}
				return columns;
			}
		}
	}

	public class TableClass : Table
	{
	}

	public class Columns : IEnumerable
	{
		readonly Table table;
		internal readonly List<Column> List = new List<Column>();

		internal Columns(Table table)
		{
			this.table = table;
		}

		/// <summary>Appends a column to the table; it is added when the connection closes, with the properties set on it by then.</summary>
		public void Append(object item, DataTypeEnum type, int definedSize)
		{
			Column c = new Column(table, (string)item);
			c.Type = type;
			c.DefinedSize = definedSize;
			List.Add(c);
			table.Connection.Pending.Add(c);
		}

		public Column this[object index]
		{
			get { return index is int ? List[(int)index] : List.Find(c => string.Equals(c.Name, (string)index, StringComparison.OrdinalIgnoreCase)); }
		}

		public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
	}

	public class Column
	{
		readonly Table table;
		string name;
		internal DataTypeEnum Type;
		internal int DefinedSize;
		readonly Properties properties = new Properties();

		public Column()
		{
		}

		internal Column(Table table, string name)
		{
			this.table = table;
			this.name = name;
		}

		public Properties Properties { get { return properties; } }

		public string Name
		{
			get { return name; }
			set
			{
				if (table != null && table.Connection != null && !table.Connection.Pending.Contains(this))
					table.Connection.Execute("ALTER TABLE [" + table.Name + "] RENAME COLUMN [" + name + "] TO [" + value + "]");
				name = value;
			}
		}

		// Of the properties the program sets, Default goes into the column's definition; "Jet OLEDB:Allow
		// Zero Length" needs nothing, as the database takes empty strings in every text column.
		internal void Add()
		{
			string sql = "ALTER TABLE [" + table.Name + "] ADD COLUMN [" + name + "] ";
			switch (Type)
			{
				case DataTypeEnum.adInteger: sql += "INTEGER"; break;
				case DataTypeEnum.adUnsignedTinyInt: sql += "TINYINT"; break;
				case DataTypeEnum.adWChar: sql += "CHAR(" + DefinedSize + ")"; break;
				default: sql += "VARCHAR(" + DefinedSize + ")"; break;
			}
			object value = properties["Default"].Value;
			if (value != null)
				sql += " DEFAULT " + Convert.ToString(value, CultureInfo.InvariantCulture);
			table.Connection.Execute(sql);
		}
	}

	public class ColumnClass : Column
	{
	}

	public class Properties : IEnumerable
	{
		readonly Dictionary<string, Property> items = new Dictionary<string, Property>(StringComparer.OrdinalIgnoreCase);

		public Property this[object index]
		{
			get
			{
				string key = Convert.ToString(index);
				if (!items.ContainsKey(key))
					items[key] = new Property();
				return items[key];
			}
		}

		public IEnumerator GetEnumerator() { return items.Values.GetEnumerator(); }
	}

	public class Property
	{
		public object Value { get; set; }
	}
}
