// Part of the Photon stand-in: the SQL lobby filter of JoinRandomRoom, evaluated on a room's properties.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ExitGames.Client.Photon;

class SqlFilter
{
	List<string> t;
	int i;
	Hashtable props;

	// Grammar: or := and (OR and)*; and := cmp (AND cmp)*; cmp := ( or ) | key op value; op is = <> != < > <= >=; value is a number or a quoted string.
	public static bool Matches(string filter, Hashtable props)
	{
		if (string.IsNullOrEmpty(filter)) return true;
		SqlFilter f = new SqlFilter { props = props, t = Regex.Matches(filter, @"<=|>=|<>|!=|[=<>()]|'[^']*'|""[^""]*""|[\w.\-]+").Cast<Match>().Select(m => m.Value).ToList() };
		return f.Or();
	}

	string Peek() { return i < t.Count ? t[i] : ""; }
	string Next() { string s = Peek(); i++; return s; }
	bool Is(string word) { return Peek().Equals(word, StringComparison.OrdinalIgnoreCase); }

	bool Or()
	{
		bool v = And();
		while (Is("OR")) { i++; v = And() | v; }
		return v;
	}

	bool And()
	{
		bool v = Cmp();
		while (Is("AND")) { i++; v = Cmp() & v; }
		return v;
	}

	bool Cmp()
	{
		if (Is("(")) { i++; bool v = Or(); i++; return v; }
		object a;
		props.TryGetValue(Next(), out a);
		string op = Next(), lit = Next();
		int c;
		double d;
		if (lit.StartsWith("'") || lit.StartsWith("\""))
		{
			if (!(a is string)) return false;
			c = string.CompareOrdinal((string)a, lit.Substring(1, lit.Length - 2));
		}
		else
		{
			if (!(a is IConvertible) || a is string || !double.TryParse(lit, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return false;
			c = Convert.ToDouble(a).CompareTo(d);
		}
		switch (op)
		{
			case "=": return c == 0;
			case "<>": case "!=": return c != 0;
			case "<": return c < 0;
			case ">": return c > 0;
			case "<=": return c <= 0;
			case ">=": return c >= 0;
		}
		return false;
	}
}
