using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Threading;
using System.IO.Pipes;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Reflection;
using Lcc.Cli;
using Melradex.Software.Shared.Cad.Common.Localization;
using Melradex.Software.Cad.SheetMetal.GeoViewer.ViewModel;
using Melradex.Software.Cad.SheetMetal.GeoViewer.View;
using Melradex.Software.Cad.SheetMetal.GeoViewer.Properties;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer
{
    public partial class App : Application
    {
        /// <summary>The name is used as pipe to signal the other running instances for an opening file request.</summary>
        const string globalName = "Melradex.Software.Cad.SheetMetal.GeoViewer";
        /// <summary>
        /// Set in OnExit to wake the pipe server thread, which otherwise waits for a client with no
        /// time limit.
        /// </summary>
        readonly AutoResetEvent serverAbort = new AutoResetEvent(false);
        /// <summary>
        /// The named mutex is shared by every process on the machine; whoever owns it is the one
        /// instance that serves file requests.
        /// </summary>
        Mutex mutexServer = new Mutex(false, globalName);
        /// <summary>This object is a lock for the resolver.</summary>
        static object syncRoot = new object();
        /// <summary>This variable gets the server thread.</summary>
        Thread serverThread;

        /// <summary>Initializes the application to react to unhandled lookups.</summary>
        static App()
        {
            // Registered in the static constructor so it is in place before any embedded assembly
            // is first needed.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveAssembly);
        }

        /// <summary>This method initializes the interprocess communication.</summary>
        protected void ActivateExistingOrInitServer(string localizationDirectory)
        {
            List<string> args = new List<string>(Environment.GetCommandLineArgs());
            // The first entry is the executable path; only the file arguments are passed on.
            args.RemoveAt(0);

            // Check global mutex to see if another process is an active server.
            if (!this.mutexServer.WaitOne(0, false))
            {
                // Create pipe client and connect to server.
                using (NamedPipeClientStream client = new NamedPipeClientStream(".", globalName, PipeDirection.InOut))
                {
                    // If no server answers within 10 seconds Connect throws, and OnStartup shows
                    // the error and shuts down.
                    client.Connect(10000);
                    // Write command line arguments to pipe stream.
                    string text = string.Join(Environment.NewLine, args);
                    // Disposing the writer flushes and closes the pipe, and this is the end of
                    // stream that the server's ReadToEnd waits for.
                    using (StreamWriter requestWriter = new StreamWriter(client))
                    {
                        requestWriter.Write(text);
                    }
                }
                // Exit.
                this.Shutdown();
                // A second instance stops here, before licence set-up and before any window opens.
                return;
            }

            // Only the instance that holds the mutex sets up the licence; OnExit disposes it
            // again.
            LicenseProvider.Instance.Initialize(
                localizationDirectory,
                GetCurrentLanguageName(),
                ProductVersion.ProductNumber,
                ProductVersion.PasswordVersion,
                ProductVersion.DisplayVersion);

            View.MainWindow geoViewWindow = new View.MainWindow();
            this.MainWindow = geoViewWindow;
            // Call a handler.
            this.MainWindow.Show();
            this.MainWindow.Activate();
            this.MainWindow.Focus();
            // Create the interprocess server thread.
            ViewModel.MainWindow geoViewer = (ViewModel.MainWindow)geoViewWindow.DataContext;
            // Each pass makes a fresh pipe instance, serves one client and closes it; a background
            // thread is used so the UI thread is never blocked waiting.
            this.serverThread = new Thread(new ThreadStart(() =>
            {
                // Run until receive a signal.
                while (true)
                {
                    // Create named pipe and wait for client connection or abort signal.
                    // https://msdn.microsoft.com/en-us/library/system.io.pipes.namedpipeserverstream(v=vs.120).aspx
                    using (NamedPipeServerStream server = new NamedPipeServerStream(
                        globalName, PipeDirection.InOut, 10, PipeTransmissionMode.Message, PipeOptions.Asynchronous))
                    {
                        // An asynchronous wait is used so the abort event can be watched at the
                        // same time as incoming connections.
                        IAsyncResult connectResult = server.BeginWaitForConnection(null, null);
                        // WaitAny returns index 0 for serverAbort, which ends the loop without
                        // handling a client.
                        if (WaitHandle.WaitAny(new WaitHandle[] { this.serverAbort, connectResult.AsyncWaitHandle }) == 0)
                        {
                            // Exit.
                            server.Close();
                            break;
                        }
                        server.EndWaitForConnection(connectResult);

                        // Wait for the client to finish. A client that has already written and
                        // closed its end leaves the pipe broken; what it wrote is still read below.
                        try
                        {
                            server.WaitForPipeDrain();
                        }
                        catch (IOException)
                        {
                        }

                        using (StreamReader requestReader = new StreamReader(server))
                        {
                            // Files arrive one per line; empty lines and an empty argument list
                            // give no entries.
                            string[] files = requestReader.ReadToEnd().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                            // Load file in GUI thread (low priority).
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                            {
                                // A file that is already the temporary file of an open window is
                                // reloaded there and then blanked so it is not opened a second
                                // time below.
                                foreach (var window in App.Current.Windows)
                                {
                                    if (window is View.MainWindow)
                                    {
                                        View.MainWindow viewerWindow = window as View.MainWindow;
                                        if (viewerWindow.DataContext is ViewModel.MainWindow)
                                        {
                                            ViewModel.MainWindow viewModel = viewerWindow.DataContext as ViewModel.MainWindow;
                                            for (int n = 0; n < files.Length; n++)
                                            {
                                                string filePath = files[n];
                                                if (filePath == viewModel.TempGeoFilePath)
                                                {
                                                    viewModel.LoadGeoFiles(new string[] { filePath }, true);
                                                    viewerWindow.Activate();
                                                    viewerWindow.Focus();
                                                    files[n] = string.Empty;
                                                }
                                            }
                                        }
                                    }
                                }
                                // When the main window has no temporary file the received files
                                // are loaded with true, as in the reload above; otherwise with
                                // false.
                                if (geoViewer.TempGeoFilePath == string.Empty)
                                {
                                    geoViewer.LoadGeoFiles(files, true);
                                    geoViewWindow.Activate();
                                    geoViewWindow.Focus();
                                    return;
                                }

                                geoViewer.LoadGeoFiles(files, false);
                            }));
                        }
                        server.Close();
                    }
                }
            }));
            this.serverThread.Start();
            // The launch's own files are loaded only after the server thread is running.
            geoViewer.LoadCommand.Execute(args.ToArray());
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                base.OnStartup(e);
                // A relative setting is taken against the executable's folder, not the working
                // directory.
                string localizationDirectory = global::Melradex.Software.Cad.SheetMetal.GeoViewer.Properties.Settings.Default.LocalizationDirectory;
                if (!Path.IsPathRooted(localizationDirectory))
                {
                    string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    localizationDirectory = Path.Combine(directory, localizationDirectory);
                }
                // The catalog name ends in the language code, e.g. "spimsgn.ger" or "spimsgn.eng".
                string messageCatalog = Path.Combine(localizationDirectory, "spimsgn." + GetCurrentLanguageName());
                if (File.Exists(messageCatalog))
                {
                    using (FileStream stream = File.Open(messageCatalog, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        CreateMessageCatalogFromStream(stream);
                    }
                    // Only started once the catalog has loaded, so a missing catalog also stops a
                    // second launch from passing on its files.
                    this.ActivateExistingOrInitServer(localizationDirectory);
                }
                else
                {
                    ViewModel.MainWindow.ShowError(
                        new ApplicationException(string.Format(
                            "Message catalog '{0}' is not available. The application will be closed.", messageCatalog)));
                    this.Shutdown();
                    return;
                }
            }
            catch (Exception ex)
            {
                ViewModel.MainWindow.ShowError(ex);
                this.Shutdown();
            }
        }

        /// <summary>
        /// Stops the server thread first, then releases the mutex, so a new launch cannot become
        /// server while the old pipe is still open.
        /// </summary>
        protected override void OnExit(ExitEventArgs e)
        {
            // Send signal to interprocess server.
            this.serverAbort.Set();
            if (this.serverThread != null)
                this.serverThread.Join();

            // Only the server instance, which started the server thread, owns the mutex; it is
            // released so that a later launch does not find it abandoned.
            if (this.serverThread != null)
                this.mutexServer.ReleaseMutex();
            if (this.mutexServer != null)
                this.mutexServer.Close();

            // Also called when this process was only a client and never set up the licence.
            LicenseProvider.Instance.Dispose();
            base.OnExit(e);
        }

        /// <summary>Loads an assembly from the assemblies of the application or its resources by the name requested.</summary>
        /// <param name="sender">Not used because the sender doesn't matter.</param>
        /// <param name="args">Arguments containing the name and possible assembly requesting it.</param>
        /// <returns>The assembly found or null if not found.</returns>
        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            // The lock keeps two threads from loading the same embedded assembly twice.
            lock (syncRoot)
            {
                Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                var assemblyName = new AssemblyName(args.Name);
                // Matching is by simple name only, so a loaded assembly of any version meets the
                // request.
                var assembly = assemblies.FirstOrDefault(loadedAssembly => string.Equals(loadedAssembly.GetName().Name,
                    assemblyName.Name, StringComparison.Ordinal));
                if (assembly == null)
                {
                    // Embedded assemblies are looked up by simple name under the Externals prefix.
                    var externalAssemblyResourceName = "Melradex.Software.Cad.SheetMetal.GeoViewer.Externals." + assemblyName.Name + ".dll";
                    using (Stream assemblyStream = Assembly.GetExecutingAssembly().
                           GetManifestResourceStream(externalAssemblyResourceName))
                    {
                        if (assemblyStream != null)
                        {
                            var assemblyData = new byte[assemblyStream.Length];
                            // A single Read may in theory return fewer bytes than asked for; the
                            // count it returns is not checked.
                            assemblyStream.Read(assemblyData, 0, assemblyData.Length);
                            return Assembly.Load(assemblyData);
                        }
                    }
                    // Null lets the runtime report its usual load failure.
                    return null;
                }
                return assembly;
            }
        }

        /// <summary>Initializes the message catalog (translation of the GUI) from the embedded resource of the executable.</summary>
        private static void CreateMessageCatalogFromStream(Stream stream)
        {
            LocalizationProvider.Create(
                new MessagesProvider(MelradexMessageCatalog.GetMessageCatalogFromEncryptedStream(stream)));
        }

        /// <summary>
        /// Get the used language out of the Settings or (if not defined) out of the current culture.
        /// </summary>
        /// <returns>The resulting language</returns>
        private static string GetCurrentLanguageName()
        {
            string languageCode = global::Melradex.Software.Cad.SheetMetal.GeoViewer.Properties.Settings.Default.Language;
            // An empty setting falls back to the current UI culture's language.
            if (languageCode == string.Empty)
            {
                // Language has not been set in the user interface, use culture info instead.
                var code = System.Globalization.CultureInfo.CurrentCulture.Name.Split('-').First().ToLower();

                // Only German is picked up from the culture; any other language gets English.
                switch (code)
                {
                    // German
                    case "de":
                        return "ger";
                    // English
                    default:
                        return "eng";
                }
            }

            // A value set in the settings is returned unchecked, so it must match a catalog file
            // suffix.
            return languageCode;
        }
    }
}
