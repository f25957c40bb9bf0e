// Stands in for a SQL Server command: turns the few T-SQL forms that the DAL sends into SQLite.
// "exec NAME a,b,'c'" (alone, or inside "declare @X int set @X=0 exec NAME args,@X output
// select ltrim(@X)") runs procs/NAME.sql with the arguments bound as @p1, @p2, ...; the
// script's last select gives @X. "convert(varchar(10),getdate(),120)" becomes today's date and
// "select top N ..." becomes "select ... limit N". Anything else runs as it is.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public class StandInCommand : SqliteCommand
    {
        private static readonly Regex Exec = new Regex(@"^\s*(?:declare\s+@\w+\s+\w+\s+set\s+@\w+\s*=\s*\S+\s+)?exec\s+(\w+)(.*?)(?:,\s*@\w+\s+output\s+select\s.*)?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Arg = new Regex(@"'(?:[^']|'')*'|[^,\s]+");
        private static readonly Regex Today = new Regex(@"convert\(\s*varchar\(10\)\s*,\s*getdate\(\)\s*,\s*120\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex Top = new Regex(@"^(\s*select\s+)top\s+(\d+)\s(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public override string CommandText
        {
            get { return base.CommandText; }
            set { base.CommandText = Translate(value); }
        }

        private string Translate(string sSQL)
        {
            if (sSQL == null)
            {
                return sSQL;
            }
            Match oExec = Exec.Match(sSQL);
            if (oExec.Success)
            {
                Parameters.Clear();
                int i = 0;
                foreach (Match oArg in Arg.Matches(oExec.Groups[2].Value))
                {
                    Parameters.AddWithValue("@p" + (++i).ToString(), Value(oArg.Value));
                }
                return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "procs", oExec.Groups[1].Value + ".sql"));
            }
            sSQL = Today.Replace(sSQL, "date('now','localtime')");
            Match oTop = Top.Match(sSQL);
            return oTop.Success ? oTop.Groups[1].Value + oTop.Groups[3].Value + " limit " + oTop.Groups[2].Value : sSQL;
        }

        private static object Value(string sArg)
        {
            long lValue;
            double dValue;
            if (sArg.StartsWith("'"))
            {
                return sArg.Substring(1, sArg.Length - 2).Replace("''", "'");
            }
            if (long.TryParse(sArg, NumberStyles.Integer, CultureInfo.InvariantCulture, out lValue))
            {
                return lValue;
            }
            if (double.TryParse(sArg, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
            {
                return dValue;
            }
            return sArg;
        }
    }
}
