/*
 * Static licence-summary members whose bodies currently do nothing: the folder, mask and flag-file
 * properties return null, both flags read true, and the startup, ready and write methods return
 * with no effect.
 */
namespace ErpCnn2g.LicCommon
{
    public class LicSummary
    {
        private static string LicSummaryFldrPath
        {
            get { return null; }
        }

        private static string AllLicSummaryFilesMask
        {
            get { return null; }
        }

        private static string _FlagFfnDlgShown
        {
            get { return null; }
        }

        private static string _FlagFfnFirstToLoad
        {
            get { return null; }
        }

        private static bool FlagRunPurge
        {
            get { return true; }
            // The setter discards the value, so FlagRunPurge still reads true after any
            // assignment.
            set { }
        }

        private static bool FlagShowSummary
        {
            get { return true; }
            set { }
        }

        private static void PurgeInternal(string fileMask)
        {
        }

        public static void WriteAppLicInfo(int appId, string msg)
        {
        }

        public static void OnAppReady()
        {
        }

        private static bool AnyLicSummaryInfo(out string msg)
        {
            // The out message is always null, yet the result is always true.
            msg = null;
            return true;
        }

        public static void OnAppStartup(int appId, string licInfo)
        {
        }
    }
}
