/*
 * Tests TimeStamp, which stores a last-run time either as a vault option or as the text of a
 * hidden vault file, and decides from that time whether an action is due. The scheduling tests use
 * the real clock. Period modes count due points from the last stamp, and daily modes compare a
 * start time given as hours.minutes with today. The window argument, in minutes, limits how long
 * after a due point the action may still start.
 */
using System;
using System.Linq;
using System.Text;
using Autodesk.Connectivity.WebServices;
using Ixsato.EVVETIA.Common4VLT;
using Xunit;
using Mode = Ixsato.EVVETIA.Common4VLT.TimeStamp.EvaluateTimeStampMode;

namespace Tests.Common4VLT
{
    public class TimeStampTests
    {
        /// <summary>
        /// Drops milliseconds, because the stamp is stored only to the second and read-back values
        /// must compare equal.
        /// </summary>
        static DateTime Seconds(DateTime t) { return new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second); }

        /// <summary>A start time as hours.minutes, the form the daily modes read.</summary>
        static double HhMm(DateTime t) { return t.Hour + t.Minute / 100.0; }

        [Fact]
        public void OptionStampIsSetReadAndDeleted()
        {
            var v = new TestVault();
            var ts = new TimeStamp(v.Cn, TimeStamp.SaveAsEnum.VaultOption);
            var t = Seconds(DateTime.Now.AddHours(-2));

            ts.SetTimeStamp(t);
            // The stamp is stored as yyyyMMddHHmmss under the option EVBERA.TimeStamp.
            Assert.Equal(t.ToString("yyyyMMddHHmmss"), v.Server.VaultOptions["EVBERA.TimeStamp"]);
            Assert.Equal(t, ts.GetTimeStamp());
            // A non-admin login may not write the option and gets an exception.
            Assert.Throws<Exception>(() => new TimeStamp(v.LogIn("jdoe"), TimeStamp.SaveAsEnum.VaultOption).SetTimeStamp());

            ts.DeleteTimeStamp();
            // With no stamp, GetTimeStamp returns DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, ts.GetTimeStamp());
        }

        [Fact]
        public void FileStampKeepsOnlyItsNewestVersion()
        {
            var v = new TestVault();
            var ts = new TimeStamp(v.Cn, TimeStamp.SaveAsEnum.File) { SaveAsVaultFullFileName = "$/Jobs/Stamps/last.txt" };
            var t1 = Seconds(DateTime.Now.AddDays(-1));
            var t2 = Seconds(DateTime.Now);

            ts.SetTimeStamp(t1);
            // The second write replaces the first version, leaving one record at version 2.
            ts.SetTimeStamp(t2);

            var versions = v.Server.Files.Where(f => f.File.Name == "last.txt").ToList();
            Assert.Equal(2, versions.Single().File.VerNum);
            // The stamp file is hidden, and its folder path is created from the full name given.
            Assert.True(versions.Single().File.Hidden);
            Assert.Equal("$/Jobs/Stamps", v.Server.Folders.Single(f => f.Id == versions[0].File.FolderId).FullName);
            Assert.Equal(t2, ts.GetTimeStamp());

            ts.DeleteTimeStamp();
            // Deleting removes the file itself, not only its content.
            Assert.DoesNotContain(v.Server.Files, f => f.File.Name == "last.txt");
            Assert.Equal(DateTime.MinValue, ts.GetTimeStamp());
        }

        [Fact]
        public void ExistingCheckedOutStampFileIsReadAndUpdated()
        {
            var v = new TestVault();
            // Without SaveAsVaultFullFileName, the expected stamp file is EVBERA.TimeStamp.txt in
            // the vault root. Here that file already exists, created by another user and checked
            // out.
            var old = v.Server.AddFile("$", "EVBERA.TimeStamp.txt", Encoding.ASCII.GetBytes("20240301101500"));
            old.CreateUserName = "jdoe";
            ByteArray ticket;
            v.Cn.WebServiceManager.DocumentService.CheckoutFile(old.Id, CheckoutFileOptions.None, "pc", "", "", out ticket);
            var ts = new TimeStamp(v.Cn, TimeStamp.SaveAsEnum.File);

            Assert.Equal(new DateTime(2024, 3, 1, 10, 15, 0), ts.GetTimeStamp());
            // The creator of the stamp file is available after the read.
            Assert.Equal("jdoe", ts.CreateUserName);

            var t = Seconds(DateTime.Now);
            ts.SetTimeStamp(t);

            var latest = v.Server.Files.Single(f => f.File.MasterId == old.MasterId).File;
            // The update checks in a new version 2 and leaves the file checked in.
            Assert.Equal(2, latest.VerNum);
            Assert.False(latest.CheckedOut);
            Assert.Equal(t, ts.GetTimeStamp());
        }

        [Fact]
        public void IsTimeToActionInEachModeInsideAndOutsideTheWindow()
        {
            var v = new TestVault();
            var ts = new TimeStamp(v.Cn, TimeStamp.SaveAsEnum.VaultOption);
            // the daily start time lies three minutes back, so it must fall on today
            if (DateTime.Now.TimeOfDay < TimeSpan.FromMinutes(4))
                System.Threading.Thread.Sleep(TimeSpan.FromMinutes(4) - DateTime.Now.TimeOfDay);
            DateTime now = DateTime.Now;
            bool due;

            // no stamp yet: a period has run out
            Assert.True(ts.TimeIsOut(3600));
            Assert.True(ts.IsTimeToAction(Mode.PeriodInMinutes, 5));

            // period: last run 10 minutes (3 hours) ago, due after 5 minutes (2 hours), window after the due point
            ts.SetTimeStamp(now.AddMinutes(-10));
            Assert.True(ts.IsTimeToAction(out due, Mode.PeriodInMinutes, 5, 10));
            // A 4-minute period from 10 minutes ago gives due points at minus 6 and minus 2. The
            // 1-minute window after minus 2 closed at minus 1, so the action is overdue but not
            // allowed now.
            Assert.False(ts.IsTimeToAction(out due, Mode.PeriodInMinutes, 4, 1));
            Assert.True(due);
            // A 15-minute period is due 5 minutes from now, so the action is neither allowed nor
            // overdue.
            Assert.False(ts.IsTimeToAction(out due, Mode.PeriodInMinutes, 15, 10));
            Assert.False(due);
            ts.SetTimeStamp(now.AddHours(-3));
            // A 2-hour period from 3 hours ago gives a due point 1 hour ago. A 90-minute window is
            // still open for 30 minutes, while a 30-minute window ended 30 minutes ago.
            Assert.True(ts.IsTimeToAction(out due, Mode.PeriodInHours, 2, 90));
            Assert.False(ts.IsTimeToAction(out due, Mode.PeriodInHours, 2, 30));
            // A 4-hour period is not due for another hour.
            Assert.False(ts.IsTimeToAction(out due, Mode.PeriodInHours, 4, 90));

            // daily: last run yesterday, start time three minutes ago, window of 10 or 1 minutes
            ts.SetTimeStamp(now.AddDays(-1));
            double start = HhMm(now.AddMinutes(-3));
            Assert.True(ts.IsTimeToAction(out due, Mode.Daily, start, 10));
            // The start was 3 minutes ago, so a 1-minute window has already ended.
            Assert.False(ts.IsTimeToAction(out due, Mode.Daily, start, 1));
            // A zero window is accepted here, although a one-minute window is not.
            Assert.True(ts.IsTimeToAction(out due, Mode.Daily, start, 0));
            // Each day flag is 1 shifted left by DayOfWeek, with Sunday as bit 0, and 127 sets all
            // seven days.
            var today = (TimeStamp.TimeStampDayOfWeek)(1 << (int)now.DayOfWeek);
            var otherDays = (TimeStamp.TimeStampDayOfWeek)(127 & ~(int)today);
            Assert.True(ts.IsTimeToAction(out due, Mode.DayOfWeek, start, 10, today | TimeStamp.TimeStampDayOfWeek.Saturday));
            Assert.False(ts.IsTimeToAction(out due, Mode.DayOfWeek, start, 1, today));
            // Today is left out of the day set, so nothing is due.
            Assert.False(ts.IsTimeToAction(out due, Mode.DayOfWeek, start, 10, otherDays));
            Assert.False(due);
            // already run today: not due again
            ts.SetTimeStamp(now);
            // A stamp from today means the daily run has already taken place.
            Assert.False(ts.IsTimeToAction(out due, Mode.Daily, start, 10));

            // This mode is expected to allow the action with zero arguments, while Disabled is
            // not.
            Assert.True(ts.IsTimeToAction(out due, Mode.OnJobProcessorActivity, 0, 1));
            Assert.False(ts.IsTimeToAction(out due, Mode.Disabled, 0, 0));
        }

        [Fact]
        public void PeriodWindowRunsFromTheLatestDuePoint()
        {
            var v = new TestVault();
            var ts = new TimeStamp(v.Cn, TimeStamp.SaveAsEnum.VaultOption);
            bool due;

            // never run: the window starts now
            Assert.True(ts.IsTimeToAction(out due, Mode.PeriodInMinutes, 5, 10));
            Assert.True(ts.IsTimeToAction(out due, Mode.PeriodInHours, 2, 30));

            // a missed window moves on to the next due point: last run 12 minutes (5 hours) ago, due every 5 minutes (2 hours)
            ts.SetTimeStamp(DateTime.Now.AddMinutes(-12));
            // Due points fall at minus 7 and minus 2 minutes, and the window opens at the later
            // one. A 3-minute window runs to plus 1, while a 1-minute window ended at minus 1.
            Assert.True(ts.IsTimeToAction(out due, Mode.PeriodInMinutes, 5, 3));
            Assert.False(ts.IsTimeToAction(out due, Mode.PeriodInMinutes, 5, 1));
            ts.SetTimeStamp(DateTime.Now.AddHours(-5));
            // Due points fall at minus 3 and minus 1 hour. The 90-minute window from minus 1 hour
            // is still open, but the 30-minute one is not.
            Assert.True(ts.IsTimeToAction(out due, Mode.PeriodInHours, 2, 90));
            Assert.False(ts.IsTimeToAction(out due, Mode.PeriodInHours, 2, 30));
        }
    }
}
