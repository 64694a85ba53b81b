/*
 * Tests for a shared utility library: string and number conversions, SQL literals, file helpers,
 * per-user registry settings, saved grid and form layouts, an input box, a logger and a protocol
 * writer. Each test creates its own temporary folder or a GUID-named registry section, then
 * deletes it in a finally block, so runs leave nothing behind and do not collide. Two small
 * helpers support this: one makes a unique temp folder, and one removes a registry key only when
 * it is empty.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ixsato.EVVETIA.Common4VLT.Utilities;
using Xunit;
using Win32Registry = Microsoft.Win32.Registry;

namespace Tests.Common4VLT
{
    /// <summary>
    /// xUnit runs tests that share this collection name one after another, so forms and registry
    /// keys from different test classes never overlap in time.
    /// </summary>
    [Collection("Screens")]
    public class UtilitiesTests
    {
        static string NewTempDir()
        {
            // A GUID name gives every call a folder of its own, so leftovers from earlier runs
            // cannot affect a test.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            return dir;
        }

        static void DeleteIfEmpty(string path)
        {
            // The key is opened read-only and closed again before it is deleted. A key that is
            // missing or still holds subkeys or values is left alone, so data belonging to other
            // programs survives.
            using (var rk = Win32Registry.CurrentUser.OpenSubKey(path))
                if (rk == null || rk.SubKeyCount > 0 || rk.ValueCount > 0)
                    return;
            // Passing false means a key that has disappeared in the meantime does not cause an
            // exception.
            Win32Registry.CurrentUser.DeleteSubKey(path, false);
        }

        [Fact]
        public void ConnectionStringSurvivesEncodeAndDecode()
        {
            const string cn = "Data Source=sql01\\DI;Initial Catalog=Interface;User Id=di;Password=p'ä#1;";
            string encoded = Conversions.StringEncode(cn);

            // Every character is expected to become exactly three digits, so a string of n
            // characters encodes to 3n digits.
            Assert.Equal(cn.Length * 3, encoded.Length);
            Assert.True(encoded.All(char.IsDigit));
            Assert.Equal(cn, Conversions.StringDecode(encoded));
            Assert.Equal("", Conversions.StringEncode(null));
            Assert.Equal("", Conversions.StringDecode(""));
            // A leading non-digit must be skipped rather than break decoding: "x" followed by the
            // encoding of "AB" still decodes to "AB".
            Assert.Equal("AB", Conversions.StringDecode("x" + Conversions.StringEncode("AB")));
        }

        [Fact]
        public void ToBoolReadsWordsAndPositiveNumbers()
        {
            Assert.False(Conversions.ToBool(null));
            Assert.False(Conversions.ToBool("  "));
            // Surrounding blanks are ignored and case does not matter for the accepted words.
            Assert.True(Conversions.ToBool(" yes "));
            Assert.True(Conversions.ToBool("ANO"));
            Assert.False(Conversions.ToBool("ne"));
            Assert.True(Conversions.ToBool(true));
            // Only whole numbers above zero count as true. "-3" and "1.5" are false, just like
            // text that is neither a number nor a known word.
            Assert.True(Conversions.ToBool("5"));
            Assert.False(Conversions.ToBool("-3"));
            Assert.False(Conversions.ToBool("1.5"));
            Assert.False(Conversions.ToBool("maybe"));
        }

        [Fact]
        public void NumbersAreReadFromTheLeadingCharacters()
        {
            Assert.Equal(0, Conversions.ToLong(null));
            Assert.Equal(0, Conversions.ToLong(""));
            // A lone sign with no digits after it yields zero instead of throwing.
            Assert.Equal(0, Conversions.ToLong("-"));
            Assert.Equal(12, Conversions.ToLong(" 12abc"));
            // Reading stops at the first character that cannot continue the number, so the second
            // minus ends it at -42.
            Assert.Equal(-42, Conversions.ToLong("-42-1"));
            Assert.Equal(0, Conversions.ToLong("abc"));
            Assert.Equal(-7, Conversions.ToInt("-7"));
            // 3000000000 is larger than int.MaxValue (2147483647). ToInt must throw here instead
            // of wrapping around to a negative value.
            Assert.Throws<OverflowException>(() => Conversions.ToInt("3000000000"));

            Assert.Equal(0, Conversions.ToDouble(""));
            // Both the comma and the point are accepted as the decimal separator, so the result
            // does not depend on the current culture.
            Assert.Equal(1.5, Conversions.ToDouble("1,5"));
            Assert.Equal(1.5, Conversions.ToDouble("1.5"));
            Assert.Equal(-2.25, Conversions.ToDouble("-2.25 kg"));
            // A second separator ends the number, so "1.2.3" reads as 1.2 and "5-3" reads as 5.
            Assert.Equal(1.2, Conversions.ToDouble("1.2.3"));
            Assert.Equal(5, Conversions.ToDouble("5-3"));
            Assert.Equal(0, Conversions.ToDouble("abc"));
        }

        [Fact]
        public void RoundToSignificantFiguresKeepsTheLeadingDigits()
        {
            // Two significant figures of 0.004567 are 4 and 6 after rounding the 5 up, giving
            // 0.0046. Comparing to 12 decimal places absorbs binary floating-point error.
            Assert.Equal(0.0046, Conversions.RoundToSignificantFigures(0.004567, 2), 12);
            Assert.Equal(-12300, Conversions.RoundToSignificantFigures(-12345, 3), 9);
            // Zero has no leading digit, yet it must come back as zero rather than fail.
            Assert.Equal(0, Conversions.RoundToSignificantFigures(0, 3));
        }

        [Fact]
        public void ToSqlSyntaxWritesSqlServerLiterals()
        {
            Assert.Equal("NULL", Conversions.ToSqlSyntax(null));
            Assert.Equal("NULL", Conversions.ToSqlSyntax(DBNull.Value));
            // Strings get the N prefix and doubled single quotes. A CR LF pair is spliced in as
            // CHAR(13)+CHAR(10) between two separate literals.
            Assert.Equal("N'O''Neil'+CHAR(13)+CHAR(10)+N'x'", Conversions.ToSqlSyntax("O'Neil\r\nx"));
            // With false as the second argument the char is written as a plain quoted literal
            // without the N prefix.
            Assert.Equal("'a'", Conversions.ToSqlSyntax('a', false));
            Assert.Equal("1", Conversions.ToSqlSyntax(true));
            // SQL Server's DATETIME type starts at 1753-01-01, so earlier dates are clamped to
            // that day at midnight.
            Assert.Equal("CONVERT (DATETIME, '1753-01-01 00:00:00.000', 120)", Conversions.ToSqlSyntax(new DateTime(1600, 5, 5)));
            // Milliseconds are written as three digits, so 16 ms becomes ".016".
            Assert.Equal("CONVERT (DATETIME, '2024-02-29 13:14:15.016', 120)", Conversions.ToSqlSyntax(new DateTime(2024, 2, 29, 13, 14, 15, 16)));
            // Decimals use a point whatever the culture, as SQL requires.
            Assert.Equal("1.5", Conversions.ToSqlSyntax(1.5m));
        }

        [Fact]
        public void FilerCreatesFoldersAndDeletesReadOnlyFiles()
        {
            string dir = NewTempDir();
            try
            {
                string file = Path.Combine(dir, "a", "b", "c.txt");
                string err;
                // Missing parent folders a and b are created, and the error text is passed as the
                // assert message if the call fails.
                Assert.True(Filer.FileFolderAvailable(file, out err), err);
                Assert.True(Directory.Exists(Path.Combine(dir, "a", "b")));
                File.WriteAllText(file, "x");
                File.SetAttributes(file, FileAttributes.ReadOnly);

                // A path that goes through an existing file cannot have a folder made for it, so
                // the call fails and sets a non-empty error.
                Assert.False(Filer.FileFolderAvailable(Path.Combine(file, "d.txt"), out err));
                Assert.NotEqual("", err);

                string delErr = "old";
                // A read-only file is still deleted, and a successful delete clears the error
                // text.
                Assert.True(Filer.DeleteFile(file, ref delErr));
                Assert.Equal("", delErr);
                Assert.False(File.Exists(file));
                delErr = "kept";
                // Deleting a file that is already gone counts as success and leaves the caller's
                // error text untouched.
                Assert.True(Filer.DeleteFile(file, ref delErr));
                Assert.Equal("kept", delErr);

                string invalid = new string(Path.GetInvalidFileNameChars());
                // Each invalid character is replaced by exactly one underscore, so the length of
                // the name is kept.
                Assert.Equal("a" + new string('_', invalid.Length) + "b", Filer.GetFileNameWithoutInvalidPathChars("a" + invalid + "b", '_'));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void UserSettingIsStoredUnderTheCallingAssembly()
        {
            // A GUID-named section keeps this test's values apart from real settings and from
            // other runs.
            string section = "ScreensTests" + Guid.NewGuid().ToString("N");
            try
            {
                Registry.SetUserSetting(section, "Key", "Value");
                // The key path ends in the name of the calling test assembly, which is what the
                // test name refers to.
                using (var rk = Win32Registry.CurrentUser.OpenSubKey(@"Software\IxsatoSystems\Tests\" + section))
                    Assert.Equal("Value", rk.GetValue("Key"));
                Assert.Equal("Value", Registry.GetUserSetting(section, "Key", "default"));

                Registry.DeleteUserSetting(section, "Key");
                // Deleting a value that no longer exists must not throw.
                Registry.DeleteUserSetting(section, "Key");
                Assert.Equal("default", Registry.GetUserSetting(section, "Key", "default"));
            }
            finally
            {
                // DeleteTree removes the whole section key; the check after the finally block
                // proves it.
                Registry.DeleteTree(section);
            }
            Assert.Null(Win32Registry.CurrentUser.OpenSubKey(@"Software\IxsatoSystems\Tests\" + section));
        }

        [Fact]
        public void UserSettingIsReadFromOlderRootsUntilTheSectionExists()
        {
            string section = "ScreensTests" + Guid.NewGuid().ToString("N");
            string[] roots = { @"Software\RaldeRio", @"Software\Ixsato-Systems" };
            try
            {
                using (var rk = Win32Registry.CurrentUser.CreateSubKey(roots[0] + @"\Tests\" + section))
                {
                    rk.SetValue("Key", "from RaldeRio");
                    rk.SetValue("Old", "only in RaldeRio");
                }
                // When the section exists only under an older root, the value is read from there.
                Assert.Equal("from RaldeRio", Registry.GetUserSetting(section, "Key", "default"));

                using (var rk = Win32Registry.CurrentUser.CreateSubKey(roots[1] + @"\Tests\" + section))
                    rk.SetValue("Key", "from Ixsato-Systems");
                // Once the section exists under the newer of the older roots, that root is used
                // instead. Values found only under the oldest root, like "Old", are then no longer
                // seen, even though the newer key does not hold them.
                Assert.Equal("from Ixsato-Systems", Registry.GetUserSetting(section, "Key", "default"));
                Assert.Equal("default", Registry.GetUserSetting(section, "Old", "default"));

                Registry.SetUserSetting(section, "Key", "current");
                // A value written with SetUserSetting goes to the current root, which takes
                // priority over both older roots.
                Assert.Equal("current", Registry.GetUserSetting(section, "Key", "default"));
            }
            finally
            {
                Registry.DeleteTree(section);
                foreach (string root in roots)
                {
                    // Passing false makes cleanup tolerate keys that are already gone. The parent
                    // keys are then removed only if nothing else remains in them.
                    Win32Registry.CurrentUser.DeleteSubKeyTree(root + @"\Tests\" + section, false);
                    DeleteIfEmpty(root + @"\Tests");
                    DeleteIfEmpty(root);
                }
            }
        }

        [Fact]
        public void GridLayoutIsSavedRestoredAndReset()
        {
            // Column order is saved too, but mono's DataGridView does not move columns by DisplayIndex as .NET does.
            string prefix = "ScreensTests" + Guid.NewGuid().ToString("N");
            // Both grids are built the same way, so a saved layout can be applied to a fresh grid
            // with default widths.
            Func<DataGridView> newGrid = () =>
            {
                var g = new DataGridView { Name = "dgv", AllowUserToOrderColumns = true };
                g.Columns.Add("a", "A");
                g.Columns.Add("b", "B");
                g.Columns.Add("c", "C");
                return g;
            };
            // Layout values are stored as name-prefixed values under the library assembly's
            // Settings key, not in a section per grid.
            const string settings = @"Software\IxsatoSystems\Ixsato.EVVETIA.Common4VLT\Settings";
            try
            {
                using (var saved = newGrid())
                using (var restored = newGrid())
                {
                    saved.RowHeadersWidth = 30;
                    saved.Columns[0].Width = 50;
                    saved.Columns[1].Width = 60;
                    saved.Columns[2].Width = 70;
                    // Saving writes the row-header width and each column's width under names that
                    // start with the prefix.
                    Forms.DataGridViewSave(saved, prefix);

                    Forms.DataGridViewRestore(restored, prefix);
                    Assert.Equal(30, restored.RowHeadersWidth);
                    Assert.Equal(new[] { 50, 60, 70 }, restored.Columns.Cast<DataGridViewColumn>().Select(c => c.Width));

                    // Reset restores the WinForms defaults, 100 for each column and 43 for row
                    // headers, and deletes the stored values that carry the prefix.
                    Forms.DataGridViewReset(restored, prefix);
                    Assert.Equal(new[] { 100, 100, 100 }, restored.Columns.Cast<DataGridViewColumn>().Select(c => c.Width));
                    Assert.Equal(43, restored.RowHeadersWidth);
                    using (var rk = Win32Registry.CurrentUser.OpenSubKey(settings))
                        Assert.DoesNotContain(rk.GetValueNames(), n => n.StartsWith(prefix));
                }
            }
            finally
            {
                // The test might fail before Reset runs, so any values still carrying this prefix
                // are removed here. The GUID in the prefix ensures no other values match.
                using (var rk = Win32Registry.CurrentUser.OpenSubKey(settings, true))
                    foreach (string name in rk.GetValueNames().Where(n => n.StartsWith(prefix)))
                        rk.DeleteValue(name);
            }
        }

        [Fact]
        public void FormBoundsAreSavedAndRestored()
        {
            // The GUID-named application gets its own registry key, which the finally block
            // deletes as a whole.
            string app = "ScreensTests" + Guid.NewGuid().ToString("N");
            try
            {
                // Manual start position means the given location is the one that gets saved.
                using (var saved = new Form { Name = "frmBounds", StartPosition = FormStartPosition.Manual, Location = new System.Drawing.Point(30, 40), Size = new System.Drawing.Size(500, 400) })
                    Forms.FormSave(saved, app);

                using (var sizable = new Form { Name = "frmBounds", Size = new System.Drawing.Size(300, 200) })
                using (var fixedDialog = new Form { Name = "frmBounds", Size = new System.Drawing.Size(300, 200), FormBorderStyle = FormBorderStyle.FixedDialog })
                {
                    Forms.FormRestore(sizable, app);
                    // A sizable form gets both the saved location and the saved size. Its size at
                    // design time, 300x200, becomes its MinimumSize.
                    Assert.Equal(new System.Drawing.Rectangle(30, 40, 500, 400), sizable.Bounds);
                    Assert.Equal(new System.Drawing.Size(300, 200), sizable.MinimumSize);

                    Forms.FormRestore(fixedDialog, app);
                    // A fixed dialog takes only the saved location and keeps its own 300x200 size.
                    Assert.Equal(new System.Drawing.Rectangle(30, 40, 300, 200), fixedDialog.Bounds);
                }
            }
            finally
            {
                Win32Registry.CurrentUser.DeleteSubKeyTree(@"Software\IxsatoSystems\" + app, false);
            }
        }

        [Fact]
        public void InputBoxReturnsTheEnteredText()
        {
            // Holds the text the box showed before the timer changed it, so the test can check
            // that the ref value filled it in.
            string shown = null;
            // InputBox is modal and blocks this thread. A WinForms timer still ticks because the
            // dialog runs the message loop on this same thread.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The dialog may not be open on the first ticks, so each tick looks it up by its
                // title until it appears.
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Screens input");
                if (box == null)
                    return;
                // Stopping first ensures the click is performed once, even if another tick arrives
                // while the dialog closes.
                timer.Stop();
                var text = box.Controls.OfType<TextBox>().Single();
                shown = text.Text;
                text.Text = "typed";
                ((Button)box.AcceptButton).PerformClick();
            };
            timer.Start();

            string value = "initial";
            // The ref value goes in as the prefilled text and comes back holding what was typed.
            Assert.Equal(DialogResult.OK, Forms.InputBox(null, "Screens input", "Name?", ref value));
            timer.Dispose();
            Assert.Equal("initial", shown);
            Assert.Equal("typed", value);
        }

        [Fact]
        public void LoggerWritesEntriesUpToItsLevel()
        {
            // Under mono the common documents folder is "", so the default log folder is relative to the current
            // directory; a rooted name keeps this test's log in the temp folder.
            string dir = NewTempDir();
            try
            {
                // The log path is dated as <folder>\yyyy\yyyy-MM-dd_…, which the next assert
                // checks up to the underscore.
                var logger = new Logger(typeof(UtilitiesTests).Assembly, TraceLevel.Info, true, Path.Combine(dir, "log"));
                Assert.StartsWith(Path.Combine(dir, "log", DateTime.Now.ToString("yyyy")) + Path.DirectorySeparatorChar + DateTime.Now.ToString("yyyy-MM-dd") + "_", logger.FullFileName);
                // A Verbose entry is above the Info limit, so it is not written, but Log still
                // returns the message.
                Assert.Equal("hidden", logger.Log("hidden", TraceLevel.Verbose));
                logger.Log("warned", TraceLevel.Warning);
                logger.Log(MethodBase.GetCurrentMethod(), new Exception("boom"), "stage 2");

                // Entries are expected to end with CR LF. Splitting on that pair gives exactly
                // three entries: the start line, the warning and the error.
                string[] lines = File.ReadAllText(logger.FullFileName).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(3, lines.Length);
                Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d,\d{3}\tInfo\tTests version \S+ started on ", lines[0]);
                Assert.EndsWith("\tWarning\twarned", lines[1]);
                // The exception entry joins the namespace-qualified method name, the stage text
                // after a slash, and the exception message after a colon.
                Assert.EndsWith("\tError\tTests.Common4VLT.UtilitiesTests.LoggerWritesEntriesUpToItsLevel/stage 2: boom", lines[2]);

                var off = new Logger(typeof(UtilitiesTests).Assembly, TraceLevel.Off, true, Path.Combine(dir, "off"));
                off.Log("not written", TraceLevel.Error);
                // At level Off nothing is written, not even the start line, so the file is never
                // created.
                Assert.False(File.Exists(off.FullFileName));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void LoggerDoesNotThrowWhenTheLogFileCannotBeWritten()
        {
            string dir = NewTempDir();
            try
            {
                var logger = new Logger(typeof(UtilitiesTests).Assembly, TraceLevel.Info, false, Path.Combine(dir, "log"));
                // a folder in place of the log file makes every write fail
                Directory.CreateDirectory(logger.FullFileName);
                // The failed write is swallowed, and Log still returns the message unchanged.
                Assert.Equal("lost", logger.Log("lost", TraceLevel.Error));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ProtocolWriterAppendsLinesWhileOn()
        {
            string dir = NewTempDir();
            try
            {
                // A rooted sub folder replaces the common documents part of the path (see LoggerWritesEntriesUpToItsLevel).
                var protocol = new ProtocolWriter { SubFolder = dir };
                // The default name is ProtocolWriter_ plus today's date with the .log extension.
                Assert.Equal(Path.Combine(dir, string.Format("ProtocolWriter_{0:yyyy-MM-dd}.log", DateTime.Now)), protocol.FullFileName);
                protocol.Msg("first");
                // Array items are written on one line, separated by tabs.
                protocol.Msg(new[] { "a", "b" });
                protocol.ProtocolOn = false;
                protocol.Msg("off");
                // The entry made while ProtocolOn was false does not appear in the file.
                Assert.Equal("first\r\na\tb\r\n", File.ReadAllText(protocol.FullFileName));

                protocol.UseDateForFullFileName = false;
                protocol.FileExtension = "txt";
                // Without the date the name is just ProtocolWriter, and FileExtension is given
                // without its dot.
                Assert.Equal(Path.Combine(dir, "ProtocolWriter.txt"), protocol.FullFileName);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
