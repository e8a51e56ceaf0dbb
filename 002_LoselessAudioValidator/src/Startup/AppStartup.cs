/*
 * Starts the desktop application. It applies visual styles and sets the UI and formatting culture
 * from the stored language id. It then shows the splash form modally, runs an update check
 * according to the saved mode, and opens the main form. The update checker's no-update and error
 * events go to handlers that show a message only while the info flag is on. Main clears that flag
 * before the check, so the startup check stays silent.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using FSLib.App.SimpleUpdater;
using FSLib.Windows.Forms;

namespace Startup
{
    internal static class AppStartup
    {
        public static readonly string UpdateUrl = @"http://update.fslib.net/loseless_audio_validator/version_info.xml_g";
        public static readonly string PrereleaseUpdateUrl = @"http://update.fslib.net/loseless_audio_validator/version_info.xml_PRERELEASE";
        public static readonly string LabelExtra = @"C:\.pseudo_1.2.0.0_pre";
        public static readonly string LabelFooter = @"DELETE_ME.54792F3CCD3E49B39BC064D65229F692";

        /// <summary>
        /// Gates the update outcome messages; while false, the no-update and error handlers show
        /// nothing.
        /// </summary>
        static bool _infoEnabled;
        public static bool GetInfoEnabled() { return _infoEnabled; }
        public static void SetInfoEnabled(bool value) { _infoEnabled = value; }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var lcid = Configuration.AppSettingsStore.AppSettings.GetLanguageId();
            // The culture is set before any form is created, so the splash, the main form and the
            // localized resource strings all use the chosen language.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = new CultureInfo(lcid);
            var f = new Splash.SplashForm();
            f.StartPosition = FormStartPosition.CenterScreen;
            f.TimerEnabled = true;
            // ShowDialog blocks until the splash closes, so the update check and the main form
            // start only after it.
            f.ShowDialog();
            SetInfoEnabled(false);

            CheckForUpdates();

            Application.Run(new LoselessAudioValidator.MainForm());
        }

        private static void CheckForUpdates()
        {
            // Handlers are attached on each call; Main calls this once, so each event shows at
            // most one message.
            Updater.Instance.NoUpdatesFound += OnNoUpdatesFound;
            Updater.Instance.Error += OnUpdateError;
            var lastCheck = Configuration.AppSettingsStore.AppSettings.GetLastUpdateCheck();
            // Mode 0 checks on every start, 1 once per calendar day and 2 once a week; any other
            // value skips the check. In modes 1 and 2 the time is saved before the check starts,
            // so a failed check still counts as done.
            switch (Configuration.AppSettingsStore.AppSettings.GetUpdateCheckMode())
            {
                case 0:
                    Updater.CheckUpdateSimple();
                    break;
                case 1:
                    // The whole date is compared, so the first start of each calendar day checks.
                    if (lastCheck.Date != DateTime.Now.Date)
                    {
                        Configuration.AppSettingsStore.AppSettings.SetLastUpdateCheck(DateTime.Now);
                        Updater.CheckUpdateSimple();
                    }
                    break;
                case 2:
                    // This uses elapsed time, not calendar days: a last check 6.5 days ago gives
                    // TotalDays 6.5 and is skipped, while 7.0 or more triggers a check.
                    if ((DateTime.Now - lastCheck).TotalDays >= 7)
                    {
                        Configuration.AppSettingsStore.AppSettings.SetLastUpdateCheck(DateTime.Now);
                        Updater.CheckUpdateSimple();
                    }
                    break;
            }
        }

        private static void OnNoUpdatesFound(object sender, EventArgs e)
        {
            if (GetInfoEnabled())
            {
                FunctionalForm.Infomation(ResourceStrings.StringResources.LocalizedText25());
            }

        }
        private static void OnUpdateError(object sender, EventArgs e)
        {
            if (GetInfoEnabled())
            {
                FunctionalForm.Infomation(ResourceStrings.StringResources.LocalizedText13());
            }
        }


    }
}
