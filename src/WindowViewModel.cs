/*
 * Holds the state behind the main window: a bound list of chosen files and folders, the delete
 * method, progress and status text, and one command for each button. Paths from the start-up
 * arguments, the file dialog or the folder dialog go through ProcessArgument, which adds one entry
 * per existing path on the UI thread. StartCommand calls StartShredding, which asks for
 * confirmation and then runs ProcessFile on a pool thread. ProcessFile expands folders into their
 * files, deletes them with DeleteFile, removes the folders, and then resets the controls.
 * Cancelling works through the shared Shredding.isCancel flag, which both deletion loops check
 * before each item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.VisualBasic.FileIO;
using Microsoft.Win32;
using Shredder.Core;
using WPFFolderBrowser;

namespace BriteMex
{
    /// <summary>
    /// View model bound to the main window; every public property raises PropertyChanged so that
    /// bindings refresh.
    /// </summary>
    public class WindowViewModel : BaseViewModel
    {
        private readonly Window _window;
        /// <summary>
        /// Used for every message dialog; this view model is passed as the dialog context.
        /// </summary>
        private readonly IDialogCoordinator _dialogCoordinator;
        /// <summary>
        /// Holds the result of the last Helper.Unlock call; ProcessFile reads it to decide whether
        /// the current file is deleted.
        /// </summary>
        private bool isFileUnlocked = true;
        /// <summary>
        /// Start-up arguments taken from App.args; LoadCommand adds them to the list if they are
        /// not null.
        /// </summary>
        private string[] _args;
        private bool autoSaveOption;

        public WindowViewModel(IDialogCoordinator dialogCoordinator, Window window)
        {
            // Initial values come from SettingsData, so the combobox index and the unlock switch
            // start from the saved settings.
            autoSaveOption = SettingsData.autoSaveReport;
            SelectedIndexCombobox = SettingsData.defaultMethod;
            IsAllowCheckUnlock = SettingsData.unlockFile;
            // ButtonText also serves as the run state: StartCommand compares it with the Start and
            // Cancel resource strings, so it must always be set from those same resource keys.
            ButtonText = (string) Application.Current.FindResource("Start");
            ButtonStartEnable = true;
            CmbDeletemethodEnable = true;
            EnableWhenDeleting = true;
            _args = App.args;

            _dialogCoordinator = dialogCoordinator;
            _window = window;
            ListFileAndFolderToDelete = new ObservableCollection<FileInfo>();
            // Shows a multi-select file dialog and passes every chosen path to ProcessArgument; if
            // the dialog is cancelled, nothing happens.
            OpenFileCommand = new RelayCommand(async () =>
            {
                #region

                var dlg = new OpenFileDialog();
                dlg.Filter = "All (*.*)|*.*";
                dlg.Multiselect = true;

                if (dlg.ShowDialog() == true)
                {
                    await ProcessArgument(dlg.FileNames);
                }

                #endregion
            });
            // Adds the chosen folder as a single entry; its files are only listed later, when
            // ProcessFile runs.
            OpenFolderCommand = new RelayCommand(async () =>
            {
                #region

                var dlg = new WPFFolderBrowserDialog();
                dlg.Title = Languages.langChooseFolder;
                if (dlg.ShowDialog() == true)
                {
                    await ProcessArgument(new[] {dlg.FileName});
                }

                #endregion
            });
            EmtyListCommand = new RelayCommand(() => { ListFileAndFolderToDelete.Clear(); });
            // The parameter is cast to FileInfo, so a null parameter is skipped, while an object
            // of any other type throws InvalidCastException.
            RemoveItemCommand = new RelayParameterizedCommand(para =>
            {
                var item = (FileInfo) para;
                if (item != null)
                {
                    ListFileAndFolderToDelete.Remove(item);
                }
            });
            // During a run ProcessFile has set ButtonText to Cancel, so a click reaches the second
            // branch instead of starting a new run.
            StartCommand = new RelayCommand(async () =>
            {
                #region

                if (ButtonText == (string) Application.Current.FindResource("Start"))
                {
                    await StartShredding();
                }

                if (ButtonText == (string) Application.Current.FindResource("Cancel"))
                {
                    // Sets the flag that both loops in ProcessFile check before each item, and
                    // disables the button until ProcessFile enables it again at the end.
                    Shredding.isCancel = true;
                    ButtonStartEnable = false;
                }

                #endregion
            });
            // Handles the start-up arguments first and then, if enabled, checks for updates
            // quietly, because load is passed as true.
            LoadCommand = new RelayCommand(async () =>
            {
                if (_args != null)
                {
                    await ProcessArgument(_args);
                }

                if (SettingsData.autoCheckUpdate)
                {
                    await GetVersionUpdate(true);
                }
            });
            // Hands the item's path to ProcessUtil.InvokeShellVerb; a null parameter does nothing.
            ViewPropertyCommand = new RelayParameterizedCommand(para =>
            {
                #region

                var item = (FileInfo) para;
                if (item != null)
                {
                    ProcessUtil.InvokeShellVerb(item.Path);
                }

                #endregion
            });
            OpenSettingCommand = new RelayCommand(() =>
            {
                #region

                // ShowDialog is modal, so the settings below are read only after the settings
                // window has closed.
                var setting = new SettingsWindow();
                setting.Owner = window;
                setting.ShowDialog();
                // The setter returns early when the value is unchanged, so setting the negated
                // value first makes both assignments change the field and raise PropertyChanged
                // even when the setting stayed the same.
                IsAllowCheckUnlock = !SettingsData.unlockFile;
                IsAllowCheckUnlock = SettingsData.unlockFile;

                autoSaveOption = SettingsData.autoSaveReport;
                // Puts the button back into the Start state, which StartCommand compares against.
                ButtonText = (string) Application.Current.FindResource("Start");

                #endregion
            });
            UpdateCommnand = new RelayCommand(async () =>
            {
                #region

                await GetVersionUpdate(false);

                #endregion
            });
            NavigateToWebsite = new RelayCommand(() => { Process.Start("https://project-home.example/"); });
        }


        #region Atribute

        private ObservableCollection<FileInfo> _listFileAndFolderToDelete;
        private int _selectedIndexCombobox;
        private int progressBarValue;
        private int progressBarMaximum;
        private string statuString;
        private bool isAllowCheckUnlock;
        private string buttonText;
        private bool buttonStartEnable;
        private bool cmbDeletemethodEnable;
        private bool enableWhenDeleting;
        private ICommand _openFileCommand;
        private ICommand _openFolderCommand;
        private ICommand _emtyListCommand;
        private ICommand _startCommand;
        private ICommand _removeItemCommand;
        private ICommand _loadCommand;
        private ICommand _viewPropertyCommand;
        private ICommand _openSettingCommand;
        private ICommand _updateCommnand;
        private ICommand _navigateToWebsite;

        /// <summary>
        /// Every setter in this region returns early when the new value equals the old one, so
        /// PropertyChanged is raised only on a real change. Strings are compared ordinally and
        /// commands by Equals.
        /// </summary>
        public ObservableCollection<FileInfo> ListFileAndFolderToDelete
        {
            get { return _listFileAndFolderToDelete; }
            set
            {
                if (Equals(_listFileAndFolderToDelete, value)) return;
                _listFileAndFolderToDelete = value;
                OnPropertyChanged(nameof(ListFileAndFolderToDelete));
            }
        }

        public int SelectedIndexCombobox
        {
            get { return _selectedIndexCombobox; }

            set
            {
                if (_selectedIndexCombobox == value)
                    return;
                _selectedIndexCombobox = value;
                OnPropertyChanged(nameof(SelectedIndexCombobox));
            }
        }

        public int ProgressBarValue
        {
            get { return progressBarValue; }
            set
            {
                if (progressBarValue == value) return;
                progressBarValue = value;
                OnPropertyChanged(nameof(ProgressBarValue));
            }
        }

        public int ProgressBarMaximum
        {
            get { return progressBarMaximum; }
            set
            {
                if (progressBarMaximum == value) return;
                progressBarMaximum = value;
                OnPropertyChanged(nameof(ProgressBarMaximum));
            }
        }

        public string StatuString
        {
            get { return statuString; }
            set
            {
                if (string.Equals(statuString, value, StringComparison.Ordinal)) return;
                statuString = value;
                OnPropertyChanged(nameof(StatuString));
            }
        }

        public bool IsAllowCheckUnlock
        {
            get { return isAllowCheckUnlock; }
            set
            {
                if (isAllowCheckUnlock == value) return;
                isAllowCheckUnlock = value;
                OnPropertyChanged(nameof(IsAllowCheckUnlock));
            }
        }

        public string ButtonText
        {
            get { return buttonText; }
            set
            {
                if (string.Equals(buttonText, value, StringComparison.Ordinal)) return;
                buttonText = value;
                OnPropertyChanged(nameof(ButtonText));
            }
        }

        public bool ButtonStartEnable
        {
            get { return buttonStartEnable; }
            set
            {
                if (buttonStartEnable == value) return;
                buttonStartEnable = value;
                OnPropertyChanged(nameof(ButtonStartEnable));
            }
        }

        public bool CmbDeletemethodEnable
        {
            get { return cmbDeletemethodEnable; }
            set
            {
                if (cmbDeletemethodEnable == value) return;
                cmbDeletemethodEnable = value;
                OnPropertyChanged(nameof(CmbDeletemethodEnable));
            }
        }

        public bool EnableWhenDeleting
        {
            get { return enableWhenDeleting; }
            set
            {
                if (enableWhenDeleting == value) return;
                enableWhenDeleting = value;
                OnPropertyChanged(nameof(EnableWhenDeleting));
            }
        }

        public ICommand OpenFileCommand
        {
            get { return _openFileCommand; }
            set
            {
                if (Equals(_openFileCommand, value)) return;
                _openFileCommand = value;
                OnPropertyChanged(nameof(OpenFileCommand));
            }
        }

        public ICommand OpenFolderCommand
        {
            get { return _openFolderCommand; }
            set
            {
                if (Equals(_openFolderCommand, value)) return;
                _openFolderCommand = value;
                OnPropertyChanged(nameof(OpenFolderCommand));
            }
        }

        public ICommand EmtyListCommand
        {
            get { return _emtyListCommand; }
            set
            {
                if (Equals(_emtyListCommand, value)) return;
                _emtyListCommand = value;
                OnPropertyChanged(nameof(EmtyListCommand));
            }
        }

        public ICommand StartCommand
        {
            get { return _startCommand; }
            set
            {
                if (Equals(_startCommand, value)) return;
                _startCommand = value;
                OnPropertyChanged(nameof(StartCommand));
            }
        }

        public ICommand RemoveItemCommand
        {
            get { return _removeItemCommand; }
            set
            {
                if (Equals(_removeItemCommand, value)) return;
                _removeItemCommand = value;
                OnPropertyChanged(nameof(RemoveItemCommand));
            }
        }

        public ICommand LoadCommand
        {
            get { return _loadCommand; }
            set
            {
                if (Equals(_loadCommand, value)) return;
                _loadCommand = value;
                OnPropertyChanged(nameof(LoadCommand));
            }
        }

        public ICommand ViewPropertyCommand
        {
            get { return _viewPropertyCommand; }
            set
            {
                if (Equals(_viewPropertyCommand, value)) return;
                _viewPropertyCommand = value;
                OnPropertyChanged(nameof(ViewPropertyCommand));
            }
        }

        public ICommand OpenSettingCommand
        {
            get { return _openSettingCommand; }
            set
            {
                if (Equals(_openSettingCommand, value)) return;
                _openSettingCommand = value;
                OnPropertyChanged(nameof(OpenSettingCommand));
            }
        }

        public ICommand UpdateCommnand
        {
            get { return _updateCommnand; }
            set
            {
                if (Equals(_updateCommnand, value)) return;
                _updateCommnand = value;
                OnPropertyChanged(nameof(UpdateCommnand));
            }
        }

        public ICommand NavigateToWebsite
        {
            get { return _navigateToWebsite; }
            set
            {
                if (Equals(_navigateToWebsite, value)) return;
                _navigateToWebsite = value;
                OnPropertyChanged(nameof(NavigateToWebsite));
            }
        }

        #endregion

        #region Open File and folder

        /// <summary>
        /// Every path in args becomes one list entry; paths are not checked for duplicates, so
        /// choosing the same path twice adds it twice. An empty array adds nothing.
        /// </summary>
        private async Task ProcessArgument(string[] args)
        {
            // Task.Factory.StartNew runs the loop on a pool thread.
            await Task.Factory.StartNew(() =>
            {
                #region

                for (var i = 0; i < args.Length; i++)
                {
                    var item = args[i];

                    // A path that does not exist is passed over, and the remaining arguments are
                    // still added.
                    if (!File.Exists(item) && !Directory.Exists(item))
                        continue;

                    // The attributes decide between a folder entry and a file entry; both branches
                    // add to the same list.
                    var attr = File.GetAttributes(item);

                    //this will be detect whether its a file or folder;
                    if (attr.HasFlag(FileAttributes.Directory))
                    {
                        // The bound ObservableCollection is changed through the dispatcher because
                        // this loop runs on a pool thread. Invoke waits for each add to finish.
                        Application.Current.Dispatcher.Invoke(
                            () =>
                            {
                                // A folder entry uses the last part of the path as its name, so a
                                // path ending in Docs is shown as Docs, and every folder gets the
                                // same packaged folder icon.
                                ListFileAndFolderToDelete.Add(new FileInfo()
                                {
                                    Name = new DirectoryInfo(item).Name,
                                    Path = item,
                                    ImageData =
                                        new BitmapImage(new Uri("pack://application:,,,/Images/folder.ico"))
                                });
                            });
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            // A file entry shows the file name with its extension and the icon
                            // Windows associates with that file, converted by
                            // Helper.ToImageSource.
                            ListFileAndFolderToDelete.Add(new FileInfo()
                                {
                                    Name = System.IO.Path.GetFileName(item),
                                    Path = item,
                                    ImageData = Helper.ToImageSource(this, Icon.ExtractAssociatedIcon(item))
                                }
                            );
                        });
                    }
                }

                #endregion
            });
        }

        #endregion

        #region DeleteAsync

        /// <summary>
        /// Entry point of a run. It stops with an error dialog if the list is empty or the user
        /// declines, and otherwise waits for ProcessFile to finish.
        /// </summary>
        private async Task StartShredding()
        {
            #region

            // Clears any earlier cancel first; otherwise a run started after a cancel would stop
            // at its first item.
            Shredding.isCancel = false;

            if (ListFileAndFolderToDelete.Count == 0)
            {
                await ShowMessageDialogAsync((string) Application.Current.FindResource("MessageError"),
                    (string) Application.Current.FindResource("MessageNoChooFile"));
            }
            else
            {
                // MoveToRecycle and Unlock skip the confirmation. Every other method goes through
                // DeleteFile and removes data, so the user must confirm first.
                if (SelectedIndexCombobox != (int) DeleteMethod.MoveToRecycle &&
                    SelectedIndexCombobox != (int) DeleteMethod.Unlock)
                {
                    var result = await _dialogCoordinator.ShowMessageAsync(this,
                        (string) Application.Current.FindResource("MessageWarning"),
                        (string) Application.Current.FindResource("InformationDelete"),
                        MessageDialogStyle.AffirmativeAndNegative);

                    // Declining returns before ProcessFile, so no control has been disabled and
                    // nothing needs to be restored.
                    if (result == MessageDialogResult.Negative)
                    {
                        return;
                    }
                }

                // Task.Run moves the whole deletion off the UI thread. This await completes only
                // after ProcessFile has restored the controls.
                await Task.Run(ProcessFile);
            }

            #endregion
        }

        /// <summary>
        /// Works in three passes: it collects every file path, deletes each file with the chosen
        /// method, and then removes the chosen folders. Each failure shows a dialog and moves on to
        /// the next item, so one bad file does not stop the run.
        /// </summary>
        private async Task ProcessFile()
        {
            #region

            // From here until the end of the run, a click on the button goes to StartCommand's
            // cancel branch.
            ButtonText = (string) Application.Current.FindResource("Cancel");
            // Despite its name, this list collects both files and folders for the report, and only
            // when autoSaveReport is on.
            var deletedFile = new List<string>();
            var deletedFolder = new List<string>();
            //this will be through files and folder that will be deleted to get the total files
            //should have in folder or files
            var listFilesToDelete = new List<string>();
            // Set to false by any file-deletion error; it then stops the list from being cleared
            // and stops the completion status and the automatic shutdown. Folder errors do not
            // change it.
            var isDeleteSuccess = true;

            // These controls stay disabled until one of the exit paths below enables them again.
            CmbDeletemethodEnable = false;
            EnableWhenDeleting = false;
            StatuString = (string) Application.Current.FindResource("Processing");


            #region Collecting data

            //count total numbers of files that will be deleted

            foreach (var item in ListFileAndFolderToDelete)
            {
                // An item removed from disk after it was added counts as a file, and the file
                // pass below passes it over.
                if (Directory.Exists(item.Path))
                {
                    deletedFolder.Add(item.Path);
                    // Every file under the folder, at any depth, is added, so each one is deleted
                    // with the chosen method before the folder itself is removed.
                    listFilesToDelete.AddRange(Helper.GetDirectoryFiles(item.Path, "*", System.IO.SearchOption.AllDirectories));
                }
                else
                    listFilesToDelete.Add(item.Path);
            }

            #endregion

            // Example: a folder holding 3 files in its subfolders plus one separate file gives a
            // maximum of 4.
            ProgressBarMaximum = listFilesToDelete.Count;

            foreach (var item in listFilesToDelete)
            {
                //if want to stop from process
                if (Shredding.isCancel)
                    break;

                // A path that no longer exists is passed over without advancing the progress bar,
                // so the bar can stop short of its maximum.
                if (File.Exists(item))
                {
                    // Branches on the unlock switch: when it is on, the processes that hold the
                    // file are dealt with before the file is deleted.
                    if (IsAllowCheckUnlock)
                    {
                        #region

                        try
                        {
                            StatuString = (string) Application.Current.FindResource("FileUnlocking") +
                                          string.Format(" ( {0} ) ", Path.GetFileName(item));


                            // The locker list from Helper.GetLockerDetails is passed to
                            // Helper.Unlock, whose result decides whether the file is deleted.
                            var processLockers = await Helper.GetLockerDetails(this, item);

                            if (processLockers.Count >= 0)
                            {
                                StatuString = (string) Application.Current.FindResource("KillingProcess") +
                                              string.Format(" ( {0} ) ", Path.GetFileName(item));
                                // isFileUnlocked is a field, not a local, so its value carries
                                // over to later files and later runs until Unlock sets it again.
                                isFileUnlocked = await Helper.Unlock(this, item, processLockers);
                            }

                            // When the unlock fails, the file is neither deleted, counted nor
                            // logged.
                            if (isFileUnlocked == false)
                            {
                                continue;
                            }

                            StatuString = (string) Application.Current.FindResource("Deleting") +
                                          string.Format(" ( {0} ) ", Path.GetFileName(item));
                            // With the Unlock method, DeleteFile does nothing, so in that case
                            // this branch only unlocks the file.
                            DeleteFile(item, (DeleteMethod) SelectedIndexCombobox);

                            // advance the progress bar
                            ProgressBarValue++;

                            //this will allow us to save log message
                            if (SettingsData.autoSaveReport)
                                deletedFile.Add(item);
                        }
                        catch (Exception ex)
                        {
                            // The dialog is awaited, so the loop pauses until the user closes it
                            // and then continues with the next file.
                            await ShowMessageDialogAsync((string) Application.Current.FindResource("MessageError"),
                                ex.Message);
                            StatuString = string.Empty;
                            isDeleteSuccess = false;
                        }

                        #endregion
                    }
                    else
                    {
                        #region

                        try
                        {
                            // With the Unlock method and unlocking off, there is nothing to do. The
                            // controls are restored and the method returns before the folder pass
                            // and before any report is written.
                            if (SelectedIndexCombobox == (int) DeleteMethod.Unlock)
                            {
                                // This return skips the final block, so the progress bar keeps its
                                // maximum and no report is written.
                                await ShowMessageDialogAsync(
                                    (string) Application.Current.FindResource("MessageError"),
                                    (string) Application.Current.FindResource("TmpMessage10"));

                                StatuString = string.Empty;
                                ButtonText = (string) Application.Current.FindResource("Start");
                                ButtonStartEnable = true;
                                CmbDeletemethodEnable = true;
                                EnableWhenDeleting = true;
                                return;
                            }
                            else
                            {
                                StatuString = (string) Application.Current.FindResource("Deleting") +
                                              string.Format(" ( {0} ) ", Path.GetFileName(item));
                                DeleteFile(item, (DeleteMethod) SelectedIndexCombobox);

                                // advance the progress bar
                                ProgressBarValue++;

                                //this will allow us to save log message
                                if (SettingsData.autoSaveReport)
                                    deletedFile.Add(item);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The message adds the TmpMessage3 text after the exception text; then
                            // the loop continues with the next file.
                            await ShowMessageDialogAsync((string) Application.Current.FindResource("MessageError"),
                                $"{ex.Message}{Environment.NewLine}{(string) Application.Current.FindResource("TmpMessage3")}");
                            StatuString = string.Empty;
                            isDeleteSuccess = false;
                        }

                        #endregion
                    }
                }
            }

            //deleting folder

            foreach (var item in deletedFolder)
            {
                // Checked again here, so a cancel during the file pass also leaves every folder in
                // place.
                if (Shredding.isCancel)
                {
                    break;
                }

                try
                {
                    // Unlock never removes folders. Leaving the loop here keeps every chosen
                    // folder in place.
                    if (SelectedIndexCombobox == (int) DeleteMethod.Unlock)
                    {
                        break;
                    }
                    else
                    {
                        // MoveToRecycle sends the whole folder to the recycle bin. Every other method
                        // removes the folder recursively with Directory.Delete, since the file
                        // pass above has already handled its files.
                        if (SelectedIndexCombobox == (int) DeleteMethod.MoveToRecycle)
                        {
                            // Sends the folder with its remaining contents to the recycle bin as a
                            // whole.
                            DeleteFile(item, DeleteMethod.MoveToRecycle);
                        }
                        else
                            Directory.Delete(item, true);

                        //this will allow us to save log message
                        if (SettingsData.autoSaveReport)
                            deletedFile.Add(item);
                    }
                }
                catch (Exception e)
                {
                    // A failed folder shows a dialog but leaves isDeleteSuccess unchanged, so the
                    // run can still be reported as complete.
                    await ShowMessageDialogAsync((string) Application.Current.FindResource("MessageError"),
                        (string) Application.Current.FindResource("TmpMessage4") + Environment.NewLine + e.Message);
                }
            }

            #region Update the interface

            // A cancelled run resets every control and empties the list, even though some items
            // may not have been deleted.
            if (Shredding.isCancel == true)
            {
                await ShowMessageDialogAsync((string) Application.Current.FindResource("MessageError"),
                    (string) Application.Current.FindResource("TmpMessage5"));

                ProgressBarMaximum = ProgressBarValue = 0;
                StatuString = string.Empty;
                ButtonText = (string) Application.Current.FindResource("Start");
                ButtonStartEnable = true;
                CmbDeletemethodEnable = true;
                EnableWhenDeleting = true;

                // Clear runs on the dispatcher because the collection is bound to the UI.
                Application.Current.Dispatcher.Invoke(ListFileAndFolderToDelete.Clear);

                // The report names the method through the enum's ToString and lists only what was
                // handled before the cancel.
                if (SettingsData.autoSaveReport)
                    Helper.Log(this, deletedFile, ((DeleteMethod) this.SelectedIndexCombobox).ToString());
            }
            else
            {
                ButtonText = (string) Application.Current.FindResource("Start");
                ButtonStartEnable = true;
                CmbDeletemethodEnable = true;
                EnableWhenDeleting = true;

                // The remaining updates run on the UI thread because they clear the bound list and
                // call the Helper routines for shutdown and logging.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    #region

                    if (!Shredding.isCancel)
                    {
                        // Resets the progress bar on both the success and the failure path.
                        ProgressBarValue = ProgressBarMaximum = 0;

                        // After a failure the list keeps its items so the user can try again; the
                        // status keeps whatever the last error handler left, usually empty.
                        if (isDeleteSuccess == true)
                        {
                            #region

                            // The list is kept only with the Unlock method and unlocking both on. In
                            // every other successful case it is emptied.
                            if (SelectedIndexCombobox == (int) DeleteMethod.Unlock && IsAllowCheckUnlock)
                            {
                                StatuString = (string) Application.Current.FindResource("TmpMessage9");
                            }
                            else
                            {
                                StatuString = (string) Application.Current.FindResource("TmpMessage7");
                                ListFileAndFolderToDelete.Clear();
                            }

                            // The shutdown happens only after a run that finished without cancel
                            // and without any file error.
                            if (SettingsData.autoShutdownWhenDone)
                            {
                                Helper.ShutdownWhenDone(this);
                            }

                            #endregion
                        }
                    }

                    // The report is written even when some files failed, listing only the items
                    // that were deleted.
                    if (SettingsData.autoSaveReport)
                        Helper.Log(this, deletedFile, ((DeleteMethod) this.SelectedIndexCombobox).ToString());

                    #endregion
                });
            }

            #endregion

            #endregion
        }


        /// <summary>
        /// Invoke returns the Task from ShowMessageAsync, and awaiting it waits until the user has
        /// closed the dialog.
        /// </summary>
        private async Task ShowMessageDialogAsync(string header, string message)
        {
            // ProcessFile calls this from a pool thread, and dialogs must be shown on the UI
            // thread.
            await Application.Current.Dispatcher.Invoke(() => _dialogCoordinator.ShowMessageAsync(this, header, message));
        }

        /// <summary>
        /// Returns the whole response body as a string. A network error or an HTTP status other
        /// than success throws, and GetVersionUpdate's catch handles it.
        /// </summary>
        private async Task<string> GetVersionWithHttpClient(string link)
        {
            // A new client is created for each check and disposed when the request ends.
            using (var client = new HttpClient())
            {
                return await client.GetStringAsync(new Uri(link));
            }
        }

        /// <summary>
        /// load is true for the start-up check, so a reply that needs no update stays silent. It is
        /// false for the manual check, which then shows TmpMessage17. Every failure shows
        /// TmpMessage18 in both cases.
        /// </summary>
        private async Task GetVersionUpdate(bool load)
        {
            #region

            try
            {
                var currentVersion = await GetVersionWithHttpClient(SettingsData.linkUpdate);

                // int.Parse accepts surrounding whitespace, so a reply of "12" followed by a
                // newline prompts, while "11" does not. A reply that is not a number throws
                // FormatException, which leads to the TmpMessage18 dialog.
                if (int.Parse(currentVersion) > 11)
                {
                    var r = await _dialogCoordinator.ShowMessageAsync(this,
                        (string) Application.Current.FindResource("MessageError"),
                        (string) Application.Current.FindResource("TmpMessage16"),
                        MessageDialogStyle.AffirmativeAndNegative);
                    // The download link opens only if the user gives the affirmative answer.
                    if (r == MessageDialogResult.Affirmative) Process.Start(SettingsData.linkDownload);
                }
                else if (load == false)
                {
                    await _dialogCoordinator.ShowMessageAsync(this,
                        (string) Application.Current.FindResource("MessageError"),
                        (string) Application.Current.FindResource("TmpMessage17"),
                        MessageDialogStyle.Affirmative);
                }
            }
            catch (Exception)
            {
                await _dialogCoordinator.ShowMessageAsync(this,
                    (string) Application.Current.FindResource("MessageError"),
                    (string) Application.Current.FindResource("TmpMessage18"),
                    MessageDialogStyle.Affirmative);
            }

            #endregion
        }

        /// <summary>
        /// Runs exactly one action for each listed DeleteMethod value, using a chain of separate if
        /// statements. A value that none of them matches, and Unlock, does nothing.
        /// </summary>
        private void DeleteFile(string input, DeleteMethod method)
        {
            #region

            // Only MoveToRecycle checks the path's attributes, which is why the folder pass in
            // ProcessFile can hand whole folders to this method.
            if (method == DeleteMethod.MoveToRecycle)
            {
                #region

                var attr = File.GetAttributes(input);

                //this will be detect whether its a file or folder;
                if (attr.HasFlag(FileAttributes.Directory))
                {
                    // UIOption.OnlyErrorDialogs lets the shell show its own dialog only when an
                    // error occurs, not a progress or confirmation dialog.
                    FileSystem.DeleteDirectory(input, UIOption.OnlyErrorDialogs,
                        RecycleOption.SendToRecycleBin);
                }
                else
                {
                    FileSystem.DeleteFile(input, UIOption.OnlyErrorDialogs,
                        RecycleOption.SendToRecycleBin);
                }

                #endregion
            }

            // File.Delete removes the file directly, without the recycle bin. ProcessFile passes
            // only file paths here and removes folders separately.
            if (method == DeleteMethod.NormalDelete)
            {
                #region

                File.Delete(input);

                #endregion
            }

            // Each shred branch passes the path to the Shredding routine of the same name, which
            // handles that file.
            if (method == DeleteMethod.ShredBritishHMG1)
            {
                #region

                Shredding.ShredBritishHMG1(input);

                #endregion
            }

            if (method == DeleteMethod.ShredBritishHMG3)
            {
                #region

                Shredding.ShredBritishHMG3(input);

                #endregion
            }

            if (method == DeleteMethod.ShredBruceSchneier)
            {
                #region

                Shredding.ShredBruceSchneier(input);

                #endregion
            }

            if (method == DeleteMethod.ShredCanadianRCMP)
            {
                #region

                Shredding.ShredCanadianRCMP(input);

                #endregion
            }

            if (method == DeleteMethod.ShredGermanVSITR)
            {
                #region

                Shredding.ShredGermanVSITR(input);

                #endregion
            }

            if (method == DeleteMethod.ShredGutmann)
            {
                #region

                Shredding.ShredGutmann(input);

                #endregion
            }

            if (method == DeleteMethod.ShredOnePass)
            {
                #region

                Shredding.ShredOnePass(input);

                #endregion
            }

            if (method == DeleteMethod.ShredRussianGOST)
            {
                #region

                Shredding.ShredRussianGOST(input);

                #endregion
            }

            if (method == DeleteMethod.ShredUSDoD)
            {
                #region

                Shredding.ShredUSDoD(input);

                #endregion
            }

            // Kept empty on purpose: with Unlock, ProcessFile has already done all the work before
            // this call.
            if (method == DeleteMethod.Unlock)
            {
                #region

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
