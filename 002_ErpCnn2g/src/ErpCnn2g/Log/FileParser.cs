/*
 * Reads a log file written by FileLogger into a DataTable with a time, a level and a message
 * column. Each line that starts with a valid time and a bracketed level begins a new row. Any
 * other line is appended to the message of the previous row, which joins multi-line entries such
 * as stack traces back together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ErpCnn2g.Log
{
    [global::System.ComponentModel.LicenseProviderAttribute(typeof(ErpLicensing.ConfigLicenseProvider))]
    public class FileParser
    {
        static FileParser()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(FileParser));
        }

        /// <summary>
        /// Lines that come before the first parsable entry are dropped, because no row exists yet
        /// to append them to.
        /// </summary>
        public static DataTable ParseLogFileToTable(string logFullFileName)
        {
            List<string> lines = File.ReadAllLines(logFullFileName).ToList();
            DataTable logTable = new DataTable();

            logTable.Columns.Add("LogTime", typeof(DateTime));
            logTable.Columns.Add("LogLevel", typeof(TraceLevel));
            logTable.Columns.Add("LogMessage", typeof(string));

            DataRow lastRow = null;
            foreach (string line in lines)
            {
                if (TryParseLogLine(line, out DateTime t, out TraceLevel l, out string m))
                {
                    var newRow = logTable.NewRow();
                    newRow["LogTime"] = t;
                    newRow["LogLevel"] = l;
                    newRow["LogMessage"] = m;
                    logTable.Rows.Add(newRow);
                    lastRow = newRow;
                }
                else if (lastRow != null)
                {
                    lastRow.SetField("LogMessage", (string)lastRow["LogMessage"] + "\n" + line);
                    // Marks the appended row as unchanged, so the table holds no pending edits.
                    lastRow.AcceptChanges();
                }
            }
            return logTable;
        }

        private static bool TryParseLogTime(string dateString, out DateTime logTime)
        {
            // The first format matches FileLogger's timestamp; the second accepts a date with no
            // time.
            string[] dateFormatList = new string[] { "yyyy-MM-dd HH:mm:ss,fff", "yyyy-MM-dd" };
            return DateTime.TryParseExact(dateString, dateFormatList,
                CultureInfo.InvariantCulture, DateTimeStyles.None, out logTime);
        }

        /// <summary>
        /// Matches by prefix, so "[Warning] text" gives Warning. A bracket that names no known
        /// level makes the line a continuation line.
        /// </summary>
        private static bool TryParseLogLevel(string levelString, out TraceLevel logLevel)
        {
            Dictionary<string, TraceLevel> traceLevels = new Dictionary<string, TraceLevel>
            {
                { "[Error]", TraceLevel.Error },
                { "[Warning]", TraceLevel.Warning },
                { "[Info]", TraceLevel.Info },
                { "[Verbose]", TraceLevel.Verbose }
            };

            foreach (var item in traceLevels)
            {
                if (levelString.StartsWith(item.Key) == true)
                {
                    logLevel = item.Value;
                    return true;
                }
            }
            logLevel = TraceLevel.Off;
            return false;
        }

        private static bool TryParseLogLine(string logLine, out DateTime logTime, out TraceLevel logLevel, out string logMsg)
        {
            // Splits at the first '[', for example "<time> [Info] done" becomes "<time> " and
            // "[Info] done". A line without '[' cannot be an entry.
            int levelStart = logLine.IndexOf('[');
            string[] split = levelStart < 0
                ? new string[] { logLine }
                : new string[] { logLine.Substring(0, levelStart), logLine.Substring(levelStart) };
            logTime = DateTime.MinValue;
            logLevel = TraceLevel.Off;
            logMsg = "";

            if (split.Length < 2)
            {
                return false;
            }

            if (!TryParseLogTime(split[0].Trim(), out logTime))
            {
                return false;
            }

            if (!TryParseLogLevel(split[1].TrimStart(), out logLevel))
            {
                return false;
            }
            // The message is the text after the first ']', that is, after the level tag, with
            // leading spaces removed.
            logMsg = split[1].Substring(split[1].IndexOf("]") + 1).TrimStart();
            return true;
        }
    }
}
