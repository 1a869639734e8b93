using System.IO;
using System.Windows;
using Newtonsoft.Json.Linq;

namespace BriteMex
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The files and folders given on the command line, as the Send To shortcut passes them.
        /// WindowViewModel adds them to the list when its LoadCommand runs.
        /// </summary>
        public static string[] args;

        protected override void OnStartup(StartupEventArgs e)
        {
            args = e.Args;
            LoadSettings();

            // The language is applied as SettingsViewModel.Save does; any other value follows the
            // machine's own culture.
            switch (SettingsData.defaultLanguage.ToLower())
            {
                case "english":
                    Languages.ApplyLanguage("en-US");
                    break;
                case "vietnamese":
                    Languages.ApplyLanguage("vi-VN");
                    break;
                default:
                    Languages.ApplyLanguage();
                    break;
            }

            base.OnStartup(e);
        }

        /// <summary>
        /// Reads the file that SettingsViewModel.Save writes, from the same working directory.
        /// Without it SettingsData keeps its defaults. defaultLanguage becomes "" when no
        /// language is stored, since SettingsViewModel calls ToLower on it.
        /// </summary>
        private static void LoadSettings()
        {
            string settingpath = Directory.GetCurrentDirectory() + "\\Settings.setting";
            if (File.Exists(settingpath))
            {
                JObject content = JObject.Parse(File.ReadAllText(settingpath));
                SettingsData.defaultMethod = (int)content["defaultMethod"];
                SettingsData.defaultLanguage = (string)content["defaultLanguage"];
                SettingsData.unlockFile = (bool)content["unlockFile"];
                SettingsData.autoSaveReport = (bool)content["autoSaveReport"];
                SettingsData.autoShutdownWhenDone = (bool)content["autoShutdownWhenDone"];
                SettingsData.autoCheckUpdate = (bool)content["autoCheckUpdate"];
                SettingsData.addToSendto = (bool)content["addToSendto"];
            }

            SettingsData.defaultLanguage = SettingsData.defaultLanguage ?? "";
        }
    }
}
