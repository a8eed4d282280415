// Part of the SQL Server stand-in: rewrites T-SQL only where it and PostgreSQL write differently in what the pages send.
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
    static class Translator
    {
        static readonly Regex Literal = new Regex(@"'(?:[^']|'')*'");
        static readonly Regex Top = new Regex(@"\bselect(\s+distinct)?\s+top\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
        static readonly Regex Bracketed = new Regex(@"\[([^\]]+)\]");
        static readonly Regex NumberCompared = new Regex(@"\b(where|and|or|on)\s+([\w.""]+)\s*(=|<>|!=|<=|>=|<|>)\s*(-?\d+(?:\.\d+)?)\b", RegexOptions.IgnoreCase);

        // select top N ... -> select ... limit N; [Name] -> "name".
        public static string Translate(string sql)
        {
            string limit = null;
            string result = OutsideLiterals(sql, code =>
            {
                code = Bracketed.Replace(code, m => "\"" + m.Groups[1].Value.ToLowerInvariant() + "\"");
                return Top.Replace(code, m =>
                {
                    limit = m.Groups[2].Value;
                    return "select" + m.Groups[1].Value + " ";
                });
            });
            // Only the last TOP's count survives, as one limit on the whole statement; SQL Server
            // applies each TOP to its select.
            return limit == null ? result : result.TrimEnd().TrimEnd(';') + " limit " + limit;
        }

        public static bool ComparesTextWithNumber(string message)
        {
            return Regex.IsMatch(message, @"operator does not exist: (character varying|text) \S+ (integer|numeric|bigint)");
        }

        // SQL Server converts a varchar compared with a number to that number (and fails on text that is not one).
        public static string ConvertTextCompared(string sql)
        {
            return OutsideLiterals(sql, code => NumberCompared.Replace(code, "$1 cast($2 as numeric) $3 $4"));
        }

        static string OutsideLiterals(string sql, System.Func<string, string> rewrite)
        {
            var result = new StringBuilder();
            int at = 0;
            foreach (Match literal in Literal.Matches(sql))
            {
                result.Append(rewrite(sql.Substring(at, literal.Index - at))).Append(literal.Value);
                at = literal.Index + literal.Length;
            }
            return result.Append(rewrite(sql.Substring(at))).ToString();
        }
    }
}
