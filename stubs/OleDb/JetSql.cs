// Stand-in for the Jet SQL dialect of Microsoft.Jet.OLEDB.4.0: turns the Jet SQL text the
// logging server writes into SQLite SQL at run time, so the given SQL text stays as it is.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace OleDbSqlite
{
    /// <summary>
    /// Jet to SQLite: date literals #m/d/yyyy time# become 'yyyy-MM-dd HH:mm:ss',
    /// SELECT TOP n becomes LIMIT n, and HAVING without GROUP BY becomes WHERE.
    /// Text inside quoted literals and [names] is left alone.
    /// </summary>
    public static class JetSql
    {
        private static readonly Regex Top = new Regex(@"^\s*SELECT\s+TOP\s+(\d+)\s", RegexOptions.IgnoreCase);

        public static string ToSqlite(string jet)
        {
            StringBuilder result = new StringBuilder(jet.Length + 16);
            int i = 0;
            while (i < jet.Length)
            {
                char c = jet[i];
                if (c == '\'' || c == '[')
                {
                    char close = (c == '[') ? ']' : '\'';
                    int end = jet.IndexOf(close, i + 1);
                    while (close == '\'' && end >= 0 && end + 1 < jet.Length && jet[end + 1] == '\'')
                    {
                        end = jet.IndexOf(close, end + 2);
                    }
                    end = (end < 0) ? jet.Length - 1 : end;
                    result.Append(jet, i, end - i + 1);
                    i = end + 1;
                }
                else if (c == '#')
                {
                    int end = jet.IndexOf('#', i + 1);
                    DateTime date = ParseDate(jet.Substring(i + 1, end - i - 1));
                    result.Append('\'').Append(date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)).Append('\'');
                    i = end + 1;
                }
                else
                {
                    result.Append(c);
                    i++;
                }
            }

            string sql = result.ToString();
            Match top = Top.Match(sql);
            if (top.Success)
            {
                sql = "SELECT " + sql.Substring(top.Length);
                string trimmed = sql.TrimEnd();
                bool semicolon = trimmed.EndsWith(";");
                sql = (semicolon ? trimmed.Substring(0, trimmed.Length - 1) : trimmed) + " LIMIT " + top.Groups[1].Value + (semicolon ? ";" : "");
            }
            if (OutsideNames(sql).IndexOf(" HAVING ", StringComparison.OrdinalIgnoreCase) >= 0 &&
                OutsideNames(sql).IndexOf("GROUP BY", StringComparison.OrdinalIgnoreCase) < 0)
            {
                sql = Regex.Replace(sql, @"\bHAVING\b", "WHERE", RegexOptions.IgnoreCase);
            }
            return sql;
        }

        /// <summary>
        /// A Jet date literal: the date is month/day/year, the time is written in the current culture.
        /// </summary>
        private static DateTime ParseDate(string text)
        {
            text = text.Trim();
            int space = text.IndexOf(' ');
            string datePart = (space < 0) ? text : text.Substring(0, space);
            DateTime date = DateTime.ParseExact(datePart, "M/d/yyyy", CultureInfo.InvariantCulture);
            if (space >= 0)
            {
                string timePart = text.Substring(space + 1);
                DateTime time;
                if (!DateTime.TryParse(timePart, CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out time))
                {
                    time = DateTime.Parse(timePart, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault);
                }
                date = date.Add(time.TimeOfDay);
            }
            return date;
        }

        private static string OutsideNames(string sql)
        {
            return Regex.Replace(sql, @"\[[^\]]*\]|'([^']|'')*'", "_");
        }
    }
}
