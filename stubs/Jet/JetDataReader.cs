// Stand-in for the Jet provider's data reader: gives SQLite's rows with Jet's types. Jet has no
// 64-bit integers (its counters, counts and ids are Int32), and it keeps dates as dates where
// SQLite gives an aggregate such as max(date) back as text.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Jet
{
	public class JetDataReader : DbDataReader
	{
		static readonly Regex isoDate = new Regex(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d(\.\d+)?$");
		readonly SqliteDataReader r;

		internal JetDataReader(SqliteDataReader reader)
		{
			r = reader;
		}

		static Type JetType(Type t)
		{
			return t == typeof(long) ? typeof(int) : t;
		}

		public override object GetValue(int i)
		{
			object v = r.GetValue(i);
			if (v is long)
				return (int)(long)v;
			// An ISO-shaped string from a column without a declared type, such as a text literal
			// or expression, also becomes a DateTime here, whereas Jet keeps a string as a string.
			if (v is string && isoDate.IsMatch((string)v) && string.IsNullOrEmpty(r.GetDataTypeName(i)))
				return DateTime.Parse((string)v, CultureInfo.InvariantCulture);
			return v;
		}

		public override int GetValues(object[] values)
		{
			int n = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < n; i++)
				values[i] = GetValue(i);
			return n;
		}

		public override Type GetFieldType(int i) { return JetType(r.GetFieldType(i)); }

		public override DataTable GetSchemaTable()
		{
			DataTable t = r.GetSchemaTable();
			if (t != null && t.Columns.Contains("DataType"))
			{
				t.Columns["DataType"].ReadOnly = false;
				foreach (DataRow row in t.Rows)
					if (row["DataType"] is Type)
						row["DataType"] = JetType((Type)row["DataType"]);
			}
			return t;
		}

		public override object this[int i] { get { return GetValue(i); } }
		public override object this[string name] { get { return GetValue(r.GetOrdinal(name)); } }
		public override int Depth { get { return r.Depth; } }
		public override int FieldCount { get { return r.FieldCount; } }
		public override bool HasRows { get { return r.HasRows; } }
		public override bool IsClosed { get { return r.IsClosed; } }
		public override int RecordsAffected { get { return r.RecordsAffected; } }
		public override void Close() { r.Close(); }
		public override bool GetBoolean(int i) { return r.GetBoolean(i); }
		public override byte GetByte(int i) { return r.GetByte(i); }
		public override long GetBytes(int i, long o, byte[] b, int bo, int n) { return r.GetBytes(i, o, b, bo, n); }
		public override char GetChar(int i) { return r.GetChar(i); }
		public override long GetChars(int i, long o, char[] b, int bo, int n) { return r.GetChars(i, o, b, bo, n); }
		public override string GetDataTypeName(int i) { return r.GetDataTypeName(i); }
		public override DateTime GetDateTime(int i) { return Convert.ToDateTime(GetValue(i)); }
		public override decimal GetDecimal(int i) { return r.GetDecimal(i); }
		public override double GetDouble(int i) { return r.GetDouble(i); }
		public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
		public override float GetFloat(int i) { return r.GetFloat(i); }
		public override Guid GetGuid(int i) { return r.GetGuid(i); }
		public override short GetInt16(int i) { return r.GetInt16(i); }
		public override int GetInt32(int i) { return r.GetInt32(i); }
		/// <summary>
		/// This is passed straight to SQLite, so GetInt64 on a column that GetFieldType reports as
		/// Int32 succeeds here, unlike OleDb, where casting an Int32 field to Int64 throws.
		/// </summary>
		public override long GetInt64(int i) { return r.GetInt64(i); }
		public override string GetName(int i) { return r.GetName(i); }
		public override int GetOrdinal(string name) { return r.GetOrdinal(name); }
		public override string GetString(int i) { return r.GetString(i); }
		public override bool IsDBNull(int i) { return r.IsDBNull(i); }
		public override bool NextResult() { return r.NextResult(); }
		public override bool Read() { return r.Read(); }
	}
}
