/*
 * Backs a settings window. The constructor copies the static SettingsData values into bindable
 * properties, and the view edits them through those properties, which raise change notifications.
 * SaveCommand writes the values back to SettingsData, saves them as JSON, adds or removes a Send
 * To shortcut, applies the chosen culture and closes the window given to the constructor.
 * ViewLogCommand opens the log file when it exists. SettingsData is the shared state, so Save
 * changes values that other code reading SettingsData will see.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace BriteMex
{
    /*
     * Setup function binding with Output variables from Setting Window
     */

    public class SettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// Built from the process's current directory, so the settings file is written relative to
        /// wherever the process was started.
        /// </summary>
        private string settingpath;
        /// <summary>
        /// The window that owns this view model, closed as the last step of Save.
        /// </summary>
        private Window window;
        private int _selectedComboboxMethodDefault;
        private string sendToPath;
        private bool _EnglishLanguage;
        private bool _VietnameseLanguage;
        private bool _UnlockFile;
        private bool _AutoShutdown;
        private bool _AutoSaveReport;
        private bool _AutoCheckUpdate;
        private bool _AddSendto;
        private string _LogPath;
        private ICommand _SaveCommand;
        private ICommand _ViewLogCommand;
        public int SelectedComboboxMethodDefault
        {
            get => this._selectedComboboxMethodDefault;
            set
            {
                // PropertyChanged is raised only when the value actually differs. The other setters
                // follow the same rule.
                if (this._selectedComboboxMethodDefault == value)
                    return;
                this._selectedComboboxMethodDefault = value;
                this.OnPropertyChanged(nameof(SelectedComboboxMethodDefault));
            }
        }

        public bool EnglishLanguage
        {
            get => this._EnglishLanguage;
            set
            {
                if (this._EnglishLanguage == value)
                    return;
                this._EnglishLanguage = value;
                this.OnPropertyChanged(nameof(EnglishLanguage));
            }
        }

        public bool VietnameseLanguage
        {
            get => this._VietnameseLanguage;
            set
            {
                if (this._VietnameseLanguage == value)
                    return;
                this._VietnameseLanguage = value;
                this.OnPropertyChanged(nameof(VietnameseLanguage));
            }
        }

        public bool UnlockFile
        {
            get => this._UnlockFile;
            set
            {
                if (this._UnlockFile == value)
                    return;
                this._UnlockFile = value;
                this.OnPropertyChanged(nameof(UnlockFile));
            }
        }

        public bool AutoShutdown
        {
            get => this._AutoShutdown;
            set
            {
                if (this._AutoShutdown == value)
                    return;
                this._AutoShutdown = value;
                this.OnPropertyChanged(nameof(AutoShutdown));
            }
        }

        public bool AutoSaveReport
        {
            get => this._AutoSaveReport;
            set
            {
                if (this._AutoSaveReport == value)
                    return;
                this._AutoSaveReport = value;
                this.OnPropertyChanged(nameof(AutoSaveReport));
            }
        }

        public bool AutoCheckUpdate
        {
            get => this._AutoCheckUpdate;
            set
            {
                if (this._AutoCheckUpdate == value)
                    return;
                this._AutoCheckUpdate = value;
                this.OnPropertyChanged(nameof(AutoCheckUpdate));
            }
        }

        public bool AddSendto
        {
            get => this._AddSendto;
            set
            {
                if (this._AddSendto == value)
                    return;
                this._AddSendto = value;
                this.OnPropertyChanged(nameof(AddSendto));
            }
        }

        public string LogPath
        {
            get => this._LogPath;
            set
            {
                if (string.Equals(this._LogPath, value, StringComparison.Ordinal))
                    return;
                this._LogPath = value;
                this.OnPropertyChanged(nameof(LogPath));
            }
        }

        public ICommand SaveCommand
        {
            get => this._SaveCommand;
            set
            {
                if (Equals(this._SaveCommand, value))
                    return;
                this._SaveCommand = value;
                this.OnPropertyChanged(nameof(SaveCommand));
            }
        }

        public ICommand ViewLogCommand
        {
            get => this._ViewLogCommand;
            set
            {
                if (Equals(this._ViewLogCommand, value))
                    return;
                this._ViewLogCommand = value;
                this.OnPropertyChanged(nameof(ViewLogCommand));
            }
        }

        public SettingsViewModel(Window window)
        {
            this.settingpath = Directory.GetCurrentDirectory() + "\\Settings.setting";
            // The shortcut path is fixed at construction, so Save either creates a shortcut at
            // this path or deletes the file at this path.
            this.sendToPath = Environment.GetFolderPath(Environment.SpecialFolder.SendTo) + "\\File Shred.lnk";
            // Backing fields are assigned directly here, so no PropertyChanged is raised for these
            // initial values.
            this._selectedComboboxMethodDefault = SettingsData.defaultMethod;
            this._UnlockFile = SettingsData.unlockFile;
            this._AutoShutdown = SettingsData.autoShutdownWhenDone;
            this._AutoSaveReport = SettingsData.autoSaveReport;
            this._AutoCheckUpdate = SettingsData.autoCheckUpdate;
            this._AddSendto = SettingsData.addToSendto;
            // The log path is not read from SettingsData. It always starts as Log.log in the
            // current directory.
            this._LogPath = Directory.GetCurrentDirectory() + "\\Log.log";
            this.window = window;
            this.SaveCommand = new RelayCommand(this.Save);
            this.ViewLogCommand = new RelayCommand(this.ViewLog);
            // Language goes through the property setters, not the fields, and at most one flag is
            // set. If defaultLanguage matches neither value, both flags stay false.
            if (SettingsData.defaultLanguage.ToLower() == "vietnamese")
                this.VietnameseLanguage = true;
            else if (SettingsData.defaultLanguage.ToLower() == "english")
                this.EnglishLanguage = true;
        }

        private void Save()
        {
            // SettingsData is updated first because the JSON below is built from SettingsData, not
            // from this view model's properties.
            SettingsData.defaultMethod = this.SelectedComboboxMethodDefault;
            SettingsData.unlockFile = this.UnlockFile;
            SettingsData.autoShutdownWhenDone = this.AutoShutdown;
            SettingsData.autoSaveReport = this.AutoSaveReport;
            SettingsData.autoCheckUpdate = this.AutoCheckUpdate;
            SettingsData.addToSendto = this.AddSendto;
            // If neither language flag is true, defaultLanguage keeps its previous value and is
            // saved unchanged.
            if (this.EnglishLanguage)
                SettingsData.defaultLanguage = "english";
            else if (this.VietnameseLanguage)
                SettingsData.defaultLanguage = "vietnamese";
            // The property names match the SettingsData field names. defaultMethod is stored as
            // the integer from the combobox binding.
            JObject content = new JObject(
                new JProperty("defaultMethod", SettingsData.defaultMethod),
                new JProperty("defaultLanguage", SettingsData.defaultLanguage),
                new JProperty("unlockFile", SettingsData.unlockFile),
                new JProperty("autoSaveReport", SettingsData.autoSaveReport),
                new JProperty("autoShutdownWhenDone", SettingsData.autoShutdownWhenDone),
                new JProperty("autoCheckUpdate", SettingsData.autoCheckUpdate),
                new JProperty("addToSendto", SettingsData.addToSendto));
            // This overwrites the whole file. If the write throws, the steps after it do not run,
            // so the shortcut is not changed and the window stays open.
            File.WriteAllText(this.settingpath, content.ToString());
            // The shortcut is updated after the file is written, so the saved file and the
            // shortcut agree unless the shortcut update itself fails.
            this.UpdateSendToShortcut();
            // These checks use the value just stored. For example, "English" becomes "english"
            // after ToLower and applies en-US. Any other value applies no culture.
            if (SettingsData.defaultLanguage.ToLower() == "english")
                Languages.ApplyLanguage("en-US");
            if (SettingsData.defaultLanguage.ToLower() == "vietnamese")
                Languages.ApplyLanguage("vi-VN");
            // The window is closed only after every earlier step finishes without throwing.
            this.window.Close();
        }

        /// <summary>
        /// Reads SettingsData.addToSendto, so it must run after Save has copied AddSendto into
        /// SettingsData.
        /// </summary>
        private void UpdateSendToShortcut()
        {
            if (SettingsData.addToSendto)
            {
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();
                // CreateShortcut returns a shortcut object for the path whether or not a file
                // already exists there. Save then writes it, replacing any earlier shortcut.
                IWshRuntimeLibrary.IWshShortcut iwshShortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(this.sendToPath);
                iwshShortcut.Description = "File Shred - Rubbish Like This Deserve To Die";
                // The target is resolved from the application base directory, unlike the settings
                // and log paths, which use the current directory.
                iwshShortcut.TargetPath = AppDomain.CurrentDomain.BaseDirectory + "Shredder.exe";
                iwshShortcut.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                iwshShortcut.Save();
            }
            else
                File.Delete(this.sendToPath);
        }

        private void ViewLog()
        {
            // A missing log file makes the command do nothing, with no message to the user.
            if (!File.Exists(this.LogPath))
                return;
            // Process.Start receives the file path itself, not an executable, so the file is
            // opened by whatever program the system associates with it.
            System.Diagnostics.Process.Start(this.LogPath);
        }
    }
}
