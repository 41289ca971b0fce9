// Stand-in for the Jet engine's SQL dialect: rewrites the Jet SQL the program sends into SQL that
// SQLite parses, and registers the Jet functions SQLite lacks as SQLite functions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Jet
{
	internal static class JetSql
	{
		static readonly Regex localDate = new Regex(@"^'\d{1,2}/\d{1,2}/\d{4}( \d{1,2}:\d\d(:\d\d)?)?'$");
		static readonly Regex token = new Regex(@"--[^\n]*|'(?:[^']|'')*'|""(?:[^""]|"""")*""|\[[^\]]*\]|@@\w+|@\w+|[A-Za-z_]\w*|\d+(?:\.\d+)?|\s+|.", RegexOptions.Singleline);

		/// <summary>Rewrites one Jet statement; every parameter marker (? or @name) becomes a positional ?, as OLE DB binds them.</summary>
		public static string Rewrite(string sql, Func<ICollection<string>> textColumns, out int markers)
		{
			List<string> t = new List<string>();
			foreach (Match m in token.Matches(sql))
				t.Add(m.Value);
			markers = 0;
			int first = Next(t, -1);
			if (first < 0)
				return sql;
			string verb = t[first].ToLowerInvariant();
			for (int i = 0; i < t.Count; i++)
			{
				string s = t[i], l = s.ToLowerInvariant();
				if (l == "@@identity")
					t[i] = "last_insert_rowid()";
				else if (s == "?" || (s.StartsWith("@") && !s.StartsWith("@@")))
				{
					t[i] = "?";
					markers++;
				}
				else if (s.StartsWith("\"") && s.Length > 1)
					t[i] = "'" + s.Substring(1, s.Length - 2).Replace("\"\"", "\"").Replace("'", "''") + "'";
				else if (l == "isnull" && Next(t, i) >= 0 && t[Next(t, i)] == "(")
					t[i] = "jet_isnull";
				// Jet's memo is text, where SQLite would make a column of that type numeric and turn a
				// text of digits into a number.
				else if ((verb == "create" || verb == "alter") && l == "memo")
					t[i] = "longtext";
				// Jet stores a date written as text in the machine's format as a date.
				else if ((verb == "insert" || verb == "update") && localDate.IsMatch(s))
					t[i] = "'" + ToDate(s.Trim('\'')).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
			}
			for (int i = 0; i < t.Count; i++)
				if (t[i] == "+" && (IsText(t, Prev(t, i), textColumns) || IsText(t, LastPart(t, Next(t, i)), textColumns)))
					t[i] = "||";
			if (verb == "select")
				return Top(t, first);
			if (verb == "update")
				return UpdateJoin(t, first);
			return string.Concat(t.ToArray());
		}

		static bool Blank(string s)
		{
			return s.Trim().Length == 0 || s.StartsWith("--");
		}

		static int Next(List<string> t, int i)
		{
			for (i++; i < t.Count; i++)
				if (!Blank(t[i]))
					return i;
			return -1;
		}

		static int Prev(List<string> t, int i)
		{
			for (i--; i >= 0; i--)
				if (!Blank(t[i]))
					return i;
			return -1;
		}

		static int LastPart(List<string> t, int i)
		{
			while (i >= 0 && i + 2 < t.Count && t[i + 1] == ".")
				i += 2;
			return i;
		}

		// A + is Jet's string concatenation when a string literal or a text column stands beside it.
		static bool IsText(List<string> t, int i, Func<ICollection<string>> textColumns)
		{
			if (i < 0)
				return false;
			string s = t[i];
			if (s.StartsWith("'"))
				return true;
			if (s.StartsWith("[") && s.Length > 1)
				s = s.Substring(1, s.Length - 2);
			return Regex.IsMatch(s, @"^[A-Za-z_]\w*$") && textColumns().Contains(s.ToLowerInvariant());
		}

		// SELECT [DISTINCT] TOP n ... becomes SELECT [DISTINCT] ... LIMIT n.
		static string Top(List<string> t, int first)
		{
			int i = Next(t, first);
			if (i >= 0 && t[i].ToLowerInvariant() == "distinct")
				i = Next(t, i);
			if (i < 0 || t[i].ToLowerInvariant() != "top" || Next(t, i) < 0)
				return string.Concat(t.ToArray());
			int n = Next(t, i);
			string count = t[n];
			t.RemoveRange(i, n - i + 1);
			return string.Concat(t.ToArray()).Trim().TrimEnd(';') + " LIMIT " + count;
		}

		// Jet's UPDATE a INNER JOIN b ON c SET x=.. [WHERE w] becomes UPDATE a SET x=.. FROM b WHERE (c) [AND (w)].
		static string UpdateJoin(List<string> t, int first)
		{
			int inner = -1, on = -1, set = -1, where = -1, depth = 0;
			for (int i = first + 1; i < t.Count; i++)
			{
				string l = t[i].ToLowerInvariant();
				if (l == "(") depth++;
				else if (l == ")") depth--;
				else if (depth > 0) continue;
				else if (l == "inner" && inner < 0 && set < 0) inner = i;
				else if (l == "on" && on < 0 && inner >= 0) on = i;
				else if (l == "set" && set < 0) set = i;
				else if (l == "where" && set >= 0 && where < 0) where = i;
			}
			if (inner < 0 || on < 0 || set < on)
				return string.Concat(t.ToArray());
			int end = where < 0 ? t.Count : where;
			StringBuilder sets = new StringBuilder();
			for (int i = set + 1; i < end; i++)
			{
				int p = Prev(t, i);
				bool assignment = p == set || t[p] == ",";
				if (assignment && !Blank(t[i]) && i + 2 < end && t[i + 1] == ".")
					i += 2;
				sets.Append(t[i]);
			}
			StringBuilder sql = new StringBuilder();
			sql.Append(Join(t, first, inner)).Append(" SET ").Append(sets).Append(" FROM ")
				.Append(Join(t, Next(t, inner) + 1, on)).Append(" WHERE (").Append(Join(t, on + 1, set)).Append(")");
			if (where >= 0)
				sql.Append(" AND (").Append(Join(t, where + 1, t.Count)).Append(")");
			return sql.ToString();
		}

		static string Join(List<string> t, int from, int to)
		{
			return string.Concat(t.GetRange(from, to - from).ToArray()).Trim();
		}

		public static void RegisterFunctions()
		{
			SqliteFunction.RegisterFunction(typeof(IsNullFunction));
			SqliteFunction.RegisterFunction(typeof(LenFunction));
			SqliteFunction.RegisterFunction(typeof(DateDiffFunction));
		}

		// Jet's date literals follow the machine's locale; the program also writes dd/MM/yyyy.
		internal static DateTime ToDate(object value)
		{
			if (value is DateTime)
				return (DateTime)value;
			string s = Convert.ToString(value, CultureInfo.InvariantCulture);
			DateTime d;
			if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)
				|| DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
				return d;
			return DateTime.ParseExact(s, new string[] { "dd/MM/yyyy HH:mm:ss", "dd/MM/yyyy hh:mm:ss", "dd/MM/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
		}
	}

	/// <summary>isnull(x) is Jet's test for null; isnull(x, y) gives y for a null x.</summary>
	[SqliteFunction(Name = "jet_isnull", Arguments = -1, FuncType = FunctionType.Scalar)]
	public class IsNullFunction : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			bool isNull = args[0] == null || args[0] is DBNull;
			if (args.Length == 1)
				return isNull ? 1 : 0;
			return isNull ? args[1] : args[0];
		}
	}

	[SqliteFunction(Name = "len", Arguments = 1, FuncType = FunctionType.Scalar)]
	public class LenFunction : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (args[0] == null || args[0] is DBNull)
				return DBNull.Value;
			return Convert.ToString(args[0], CultureInfo.InvariantCulture).Length;
		}
	}

	/// <summary>DateDiff(interval, date1, date2): the number of interval boundaries from date1 to date2.</summary>
	[SqliteFunction(Name = "datediff", Arguments = 3, FuncType = FunctionType.Scalar)]
	public class DateDiffFunction : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (args[1] == null || args[1] is DBNull || args[2] == null || args[2] is DBNull)
				return DBNull.Value;
			DateTime a = JetSql.ToDate(args[1]), b = JetSql.ToDate(args[2]);
			switch (Convert.ToString(args[0]).ToLowerInvariant())
			{
				case "yyyy": return b.Year - a.Year;
				case "q": return (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3;
				case "m": return (b.Year - a.Year) * 12 + b.Month - a.Month;
				case "d":
				case "y": return (int)(b.Date - a.Date).TotalDays;
				case "w": return (int)(b.Date - a.Date).TotalDays / 7;
				case "h": return (long)(Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)).TotalHours;
				case "n": return (long)(Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)).TotalMinutes;
				case "s": return (long)(Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)).TotalSeconds;
			}
			throw new ArgumentException("DateDiff interval " + args[0]);
		}

		static DateTime Trunc(DateTime d, long ticks)
		{
			return new DateTime(d.Ticks - d.Ticks % ticks);
		}
	}
}
