namespace Melradex.Software.Cad.SheetMetal.GeoViewer.ViewModel
{
    using System;
    using System.IO;
    using System.Windows;
    using Melradex.Software.Cad.TruTopsGeoInterface;
    using Microsoft.Win32;
    using View;
    using System.Windows.Controls;
    using Melradex.Software.Cad.SheetMetal.GeoViewer.Settings;
    using Shared.Cad.Common.Localization;
    using Properties;
    using System.Linq;

    /// <summary>
    /// View model for one viewer window. Files beyond the first one in a load open further
    /// View.MainWindow windows, and each of those has its own MainWindow as DataContext.
    /// </summary>
    public class MainWindow : ViewModelBase
    {
        /// <summary>
        /// Open settings dialog.
        /// </summary>
        private RelayCommand showSettingsDialogCommand;
        /// <summary>
        /// Open File-Open dialog.
        /// </summary>
        private RelayCommand showLoadingDialogCommand;
        /// <summary>
        /// Print current GeoCanvas.
        /// </summary>
        private RelayCommand showPrintDialogCommand;
        /// <summary>
        /// Open About window.
        /// </summary>
        private RelayCommand showAboutInformationCommand;
        /// <summary>
        /// Reloads the current GeoCanvas.
        /// </summary>
        private RelayCommand reloadCommand;
        /// <summary>
        /// Load directly new file in current GeoCanvas.
        /// </summary>
        private RelayCommand loadCommand;

        /// <summary>
        /// Gets the command show settings dialog.
        /// </summary>
        public RelayCommand ShowSettingsDialogCommand
        {
            get
            {
                // Each command is built on first access and then cached, so every binding gets the
                // same instance.
                if (this.showSettingsDialogCommand == null)
                {
                    this.showSettingsDialogCommand = new RelayCommand(p =>
                    {
                        // Show dialog
                        Melradex.Software.Cad.SheetMetal.GeoViewer.View.SettingsDialog dia = new Melradex.Software.Cad.SheetMetal.GeoViewer.View.SettingsDialog();
                        dia.DataContext = this.SettingsViewModel;
                        Window mainWindow = Application.Current.MainWindow;

                        // Search active window for owner parameter.
                        foreach (Window window in Application.Current.Windows)
                        {
                            if (window.IsActive)
                            {
                                dia.Owner = window;
                                // While the dialog is open it is MainWindow, so ShowError boxes
                                // raised from settings code use it as owner.
                                Application.Current.MainWindow = dia;
                                break;
                            }
                        }

                        // Callback action
                        this.SettingsViewModel.CloseAction = () => dia.Close();

                        dia.ShowDialog();
                        // The dialog is MainWindow only while it is open.
                        Application.Current.MainWindow = mainWindow;

                        // Runs only after ShowDialog returns, that is after the dialog has been
                        // closed.
                        this.SettingsViewModel.Load();
                    });
                }

                return this.showSettingsDialogCommand;
            }
        }

        /// <summary>
        /// Gets the command show loading dialog.
        /// </summary>
        public RelayCommand ShowLoadingDialogCommand
        {
            get
            {
                if (this.showLoadingDialogCommand == null)
                {
                    this.showLoadingDialogCommand = new RelayCommand(p =>
                    {
                        OpenFileDialog dlg = new OpenFileDialog();
                        string geoFiles = LocalizationProvider.Current.GetLocalizedMelradexMessage(38224/* GeoFiles*/, Resources.GeoFiles);
                        string allFiles = LocalizationProvider.Current.GetLocalizedMelradexMessage(38225/* All files*/, Resources.AllFiles);
                        // Provide InitialDirectory
                        // Could be a network path.

                        if (!string.IsNullOrWhiteSpace(this.TempGeoFilePath))
                        {
                            // Starts the dialog in the folder of the last loaded file. With no
                            // file loaded yet, the dialog keeps its own default folder.
                            dlg.InitialDirectory = Path.GetDirectoryName(this.TempGeoFilePath);
                        }

                        // Entries are description|pattern pairs, e.g. "Geo files (*.geo)|*.geo|All
                        // files (*.*)|*.*".
                        dlg.Filter = string.Format("{0} (*.geo)|*.geo|{1} (*.*)|*.*", geoFiles, allFiles);

                        // Display OpenFileDialog by calling ShowDialog method
                        bool? result = dlg.ShowDialog();

                        if (result == true)
                        {
                            this.LoadGeoFiles(new[] { dlg.FileName }, true);
                        }
                    });
                }

                return this.showLoadingDialogCommand;
            }
        }

        /// <summary>
        /// Gets the command show print dialog.
        /// </summary>
        public RelayCommand ShowPrintDialogCommand
        {
            get
            {
                if (this.showPrintDialogCommand == null)
                {
                    this.showPrintDialogCommand = new RelayCommand(p =>
                    {
                        Print();
                    });
                }

                return this.showPrintDialogCommand;
            }
        }

        /// <summary>
        /// Gets the command show about dialog.
        /// </summary>
        public RelayCommand ShowAboutInformationCommand
        {
            get
            {
                if (this.showAboutInformationCommand == null)
                {
                    this.showAboutInformationCommand = new RelayCommand(p =>
                    {
                        About info = new About();

                        // Search active window for owner parameter.
                        foreach (Window window in Application.Current.Windows)
                        {
                            if (window.IsActive)
                            {
                                info.Owner = window;
                                break;
                            }
                        }

                        info.ShowDialog();
                    });
                }

                return this.showAboutInformationCommand;
            }
        }

        /// <summary>
        /// Gets the command for reloading the current <see cref="GeoFile"/>.
        /// </summary>
        public RelayCommand ReloadCommand
        {
            get
            {
                if (this.reloadCommand == null)
                {
                    this.reloadCommand = new RelayCommand(p =>
                    {
                        // Reload silently does nothing once the file is gone. IsReloaded is set
                        // before loading, so it is already true while the load runs.
                        if(File.Exists(this.tempGeoFilePath))
                        {
                            this.Settings.IsReloaded = true;
                            LoadGeoFiles(new[] { this.tempGeoFilePath } , true);
                        }
                    });
                }

                return this.reloadCommand;
            }
        }

        /// <summary>
        /// Gets the command to to load new file
        /// </summary>
        public RelayCommand LoadCommand
        {
            get
            {
                if (this.loadCommand == null)
                {
                    this.loadCommand = new RelayCommand(p =>
                    {
                        // A single path reuses this window. A string array uses false, so only an
                        // empty window takes the first file and every other file gets a new
                        // window. Other parameter types are ignored.
                        if(p != null)
                        {
                            if(p is string)
                            {
                                this.LoadGeoFiles(new[] { p as string }, true);
                            }
                            else if(p is string[])
                            {
                                this.LoadGeoFiles(p as string[], false);
                            }
                        }
                    });
                }

                return this.loadCommand;
            }
        }

        /// <summary>
        /// The title of the application.
        /// </summary>
        private string title;

        /// <summary>
        /// <c>true</c> if the <see cref="GeoCanvas"/> already contains a <see cref="GeoFile"/>, otherwise <c>false</c>
        /// </summary>
        private bool hasContend;

        /// <summary>
        /// The currently loaded <see cref="GeoFile"/>.
        /// </summary>
        private TruTopsGeoInterface.GeoFile geoFile;

        /// <summary>
        /// The currently loaded <see cref="GeoCanvasSetting"/>.
        /// </summary>
        private GeoCanvasSetting settings;

        /// <summary>
        /// The currently saved <see cref="GeoInformation"/>.
        /// </summary>
        private GeoInformation informations;

        /// <summary>
        /// The path of the currently loaded geo file.
        /// </summary>
        private string tempGeoFilePath = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow"/> class.
        /// </summary>
        public MainWindow()
        {
            this.title = LocalizationProvider.Current.GetLocalizedMelradexMessage(38251, Resources.Title);
            SettingsDialogModel settingsModel = new SettingsDialogModel();
            this.informations = new GeoInformation(settingsModel);
            this.SettingsViewModel = new SettingsDialog(settingsModel);
            this.HasContend = false;
            this.settings = new GeoCanvasSetting();
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title
        {
            get
            {
                return this.title;
            }

            set
            {
                if (this.title != value)
                {
                    this.title = value;
                    this.OnPropertyChanged("Title");
                }
            }
        }

        /// <summary>
        /// Gets or sets the geo file.
        /// </summary>
        public GeoFile GeoFile
        {
            get
            {
                return this.geoFile;
            }

            set
            {
                if (this.geoFile != value)
                {
                    this.geoFile = value;
                    this.OnPropertyChanged("GeoFile");
                }
            }
        }

        /// <summary>
        /// Gets or sets the setting.
        /// </summary>
        public GeoCanvasSetting Settings
        {
            get
            {
                return this.settings;
            }

            set
            {
                if (this.settings != value)
                {
                    this.settings = value;
                    this.OnPropertyChanged("Settings");
                }
            }
        }

        /// <summary>
        /// Gets or sets the information.
        /// </summary>
        public GeoInformation GeoInformation
        {
            get
            {
                return this.informations;
            }

            set
            {
                if (this.informations != value)
                {
                    this.informations = value;
                    this.OnPropertyChanged("GeoInformation");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value determining if the <see cref="GeoCanvas"/> is empty.
        /// </summary>
        public bool HasContend
        {
            get
            {
                return this.hasContend;
            }

            set
            {
                if (this.hasContend != value)
                {
                    this.hasContend = value;
                    this.OnPropertyChanged("HasContend");
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="SettingsDialog"/>
        /// </summary>
        public SettingsDialog SettingsViewModel { get; set; }

        /// <summary>
        /// Gets the path of the currently loaded geo file.
        /// </summary>
        public string TempGeoFilePath
        {
            get { return this.tempGeoFilePath; }
        }

        /// <summary>
        /// Handles an error message.
        /// </summary>
        /// <param name="error">The error.</param>
        public static void ShowError(Exception error)
        {
            ShowError(error.Message);
        }

        /// <summary>
        /// Handles an error message.
        /// </summary>
        /// <param name="error">The error.</param>
        public static void ShowError(string error)
        {
            View.MelradexMessageBox messageBox = new View.MelradexMessageBox(View.MelradexMessageBoxType.Error, error);
            // If assigning the owner throws, the error is still shown, just without an owner.
            try
            {
                messageBox.Owner = System.Windows.Application.Current.MainWindow;
            }
            catch (Exception)
            {
            }

            messageBox.ShowDialog();
        }

        /// <summary>
        /// Provides the save settings on closing event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public void Close(object sender, EventArgs e)
        {
            // Persists all user settings, the recent-files list included.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Provides the open file by drag + drop operation.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DragEventArgs"/> instance containing the event data.</param>
        public void DropEvent(object sender, DragEventArgs e)
        {
            try
            {
                // For default browser.
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    // All dropped paths are loaded; the first reuses this window and the rest open
                    // new ones.
                    string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                    LoadGeoFiles(files, true);
                }
                else if(e.Data.GetDataPresent("FileGroupDescriptor")) // For Outlook
                {
                    Stream file = (Stream)e.Data.GetData("FileGroupDescriptor");
                    byte[] fileNameBytes = new byte[1];
                    // The first byte is taken as the number of entries in the descriptor.
                    file.Read(fileNameBytes, 0, 1);
                    // Buffer size grows with that count, e.g. 1 entry gives 75 + 332 = 407 bytes
                    // and 2 entries give 739.
                    int fileNameLength = 75 + (332 * fileNameBytes[0]);
                    byte[] fileNameByte = new byte[fileNameLength];
                    file.Read(fileNameByte, 0, fileNameLength);
                    string fileName = string.Empty;
                    string[] fileNameArray = new string[fileNameBytes[0]];
                    int k = 0;

                    // Search and extract filename as string. Each 332-byte descriptor ends in its
                    // 260-byte name, which starts 75 bytes into this buffer for the first one.
                    for (int i = 75; i < fileNameByte.Length; i++)
                    {
                        if (fileNameByte[i] != 0)
                        {
                            fileName += Convert.ToChar(fileNameByte[i]);
                        }
                        else if (!string.IsNullOrEmpty(fileName))
                        {
                            // Only the bare file name is kept, so the copy is written relative to
                            // the working directory.
                            fileName = Path.GetFileName(fileName);
                            if (File.Exists(fileName))
                            {
                                // FileMode.CreateNew throws on an existing file, so a name already
                                // present gets a "~" prefix.
                                fileName = "~" + fileName;
                            }
                            fileNameArray[k] = fileName;
                            fileName = string.Empty;
                            k++;
                            // Goes on at the name of the next descriptor.
                            i = 75 + (332 * k) - 1;
                        }
                    }

                    byte[] fileByte;
                    using (MemoryStream fileContents = (MemoryStream)e.Data.GetData("FileContents"))
                    {
                        fileByte = new byte[fileContents.Length];
                        fileContents.Read(fileByte, 0, (int)fileContents.Length);
                    }

                    // Only the first entry is written and loaded, even when the descriptor lists
                    // several.
                    using (FileStream newFile = new FileStream(fileNameArray[0], FileMode.CreateNew))
                    {
                        newFile.Write(fileByte, 0, fileByte.Length);
                    }

                    this.LoadGeoFiles(new[] { fileNameArray[0] }, true);
                    // The copy is deleted right after loading. A later Reload then finds no file
                    // and does nothing.
                    File.Delete(fileNameArray[0]);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Loads the geo files.
        /// </summary>
        /// <param name="files">The files.</param>
        /// <param name="reuseCurrentView">Always load new GeoFiles in new window if false!</param>
        public void LoadGeoFiles(string[] files, bool reuseCurrentView)
        {
            try
            {
                // A failure on any file jumps to the outer catch, so the remaining files are not
                // loaded.
                for (int index = 0; index < files.Length; index++)
                {
                    string file = files[index];

                    // Only proceed if gefile is valid.
                    if (!string.IsNullOrEmpty(file))
                    {
                        if(!File.Exists(file))
                        {
                            // Remove from recent settings.
                            PathTuple recentFile = Properties.Settings.Default.LastFiles.SingleOrDefault(tuple => tuple.FullPath == file);
                            if(recentFile != null)
                            {
                                Properties.Settings.Default.LastFiles.Remove(recentFile);
                            }

                            // The stale entry is removed before the throw, so a missing file drops
                            // out of the recent list and an error is shown.
                            throw new FileNotFoundException();
                        }

                        MainWindow viewModel = null;
                        // Only the first file may go into this window, and only if the window is
                        // empty or reuse was requested.
                        if (index == 0 && (this.GeoFile == null || reuseCurrentView))
                        {
                            viewModel = this;
                        }
                        else
                        {
                            // Show new view model instance.
                            View.MainWindow window = new View.MainWindow();
                            window.Show();
                            window.Activate();
                            window.Focus();

                            // Relies on the new window creating its own MainWindow as DataContext.
                            viewModel = window.DataContext as MainWindow;
                        }

                        viewModel.tempGeoFilePath = file;

                        GeoFile loadedFile;
                        try
                        {
                            loadedFile = Melradex.Software.Cad.TruTopsGeoInterface.GeoFile.Create(viewModel.tempGeoFilePath);
                        }
                        catch(Exception)
                        {
                            // When GeoFile.Create fails, the original exception is replaced by a
                            // localized message. The extension decides which message is used.
                            if(Path.GetExtension(viewModel.tempGeoFilePath).ToLower() != ".geo")
                            {
                                throw new Exception(LocalizationProvider.Current.GetLocalizedMelradexMessage(38289, Resources.WrongExtensionError));
                            }
                            else
                            {
                                throw new Exception(LocalizationProvider.Current.GetLocalizedMelradexMessage(38290,Resources.NotSupportedGeoError));
                            }
                        }
                        viewModel.GeoFile = loadedFile;

                        // Adds information.
                        viewModel.informations.AddInformationsFromGeoFile(loadedFile);
                        viewModel.HasContend = true;

                        // Update Recent File List.
                        viewModel.HandleRecentFiles();

                        // Update Title
                        viewModel.Title = string.Format("{0} - {1}", Path.GetFileName(viewModel.tempGeoFilePath), LocalizationProvider.Current.GetLocalizedMelradexMessage(38251/*MELRADEX GeoViewer*/, Resources.Title));
                    }

                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Handles the recent files logic.
        /// </summary>
        /// <param name="maxStoredFiles">Max elements to store.</param>
        private void HandleRecentFiles(int maxStoredFiles = 5)
        {
            // Temporary fix to an unstable recent-file-settings-loading.
            if (Properties.Settings.Default.LastFiles == null)
            {
                Properties.Settings.Default.LastFiles = new RecentFilesList();
            }

            PathTuple existingTuple = Properties.Settings.Default.LastFiles.SingleOrDefault(tuple => tuple.FullPath == this.tempGeoFilePath);
            if (existingTuple != null)
            {
                // Existing in the current list? Move it to the first position.
                int index = Properties.Settings.Default.LastFiles.IndexOf(existingTuple);
                // A known path only moves to the front; its thumbnail is kept, not redrawn.
                Melradex.Software.Cad.SheetMetal.GeoViewer.Properties.Settings.Default.LastFiles.Move(index, 0);
            }
            else
            {
                // Create canvas for image generation.
                GeoCanvas canvas = new GeoCanvas { GeoFile = this.GeoFile };

                // Disable bending lines
                canvas.Settings.ShowBendLines = false;
                canvas.Settings.ShowBendZone = false;
                PathTuple tuple = new PathTuple(this.tempGeoFilePath);
                // Generate image
                tuple.Image = canvas.GetImageFromGeoCanvas(32, 32, 32, 32, 0.33/* Enforce minimum 1pt */);

                Properties.Settings.Default.LastFiles.Insert(0, tuple);
            }

            if (Properties.Settings.Default.LastFiles.Count() > maxStoredFiles)
            {
                Properties.Settings.Default.LastFiles.RemoveAt(maxStoredFiles);
            }
        }

        /// <summary>
        /// Print the Canvas completly and switches scalings automatically, independent of printer setting.
        /// </summary>
        private void Print()
        {
            // Nothing loaded means no print dialog at all.
            if (this.GeoFile == null)
            {
                return;
            }

            PrintDialog printDlg = new PrintDialog();
            printDlg.CurrentPageEnabled = true;
            var result = printDlg.ShowDialog();

            printDlg.CurrentPageEnabled = true;

            if (result == true)
            {
                // Printable area is in WPF device-independent units (1/96 inch), so the canvas
                // matches the page size chosen in the dialog.
                double printableWidth = printDlg.PrintableAreaWidth;
                double printableHeight = printDlg.PrintableAreaHeight;

                GeoCanvas screen = new GeoCanvas
                {
                    Height = printableHeight,
                    Width = printableWidth,
                    RenderSize = new System.Windows.Size(printableWidth, printableHeight),
                };

                // A fresh canvas is built for printing, so the on-screen view keeps its size and
                // zoom.
                screen.CreateFromGeoFile(this.GeoFile);
                printDlg.PrintVisual(screen, "geoFile");

                screen = null;
            }
        }
    }
}
