namespace Melradex.Software.Cad.SheetMetal.GeoViewer.View
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Ribbon;
    using Melradex.Software.Cad.SheetMetal.GeoViewer.ViewModel;
    using Melradex.Software.Cad.TruTopsGeoInterface;
    using Lcc.Cli;
    using Melradex.Software.Shared.Cad.Common;
    using Melradex.Software.Shared.Cad.Common.Localization;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RibbonWindow
    {

        #region Fields

        /// <summary>
        /// Determines if the Window on activating is firstly opened
        /// </summary>
        private bool firstActivating = true;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Each window creates its own view model of the same name, and it becomes the binding
        /// source for the whole element tree.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            this.DataContext = new Melradex.Software.Cad.SheetMetal.GeoViewer.ViewModel.MainWindow();
            this.Drop += ((ViewModel.MainWindow)this.DataContext).DropEvent;
            this.Closed += ((ViewModel.MainWindow)this.DataContext).Close;
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Launches the license check if the Window is activated for the first time
        /// </summary>
        /// <param name="sender">Control of which has the Event</param>
        /// <param name="e">Event Details</param>
        private void RibbonWindow_Activated(object sender, EventArgs e)
        {
            // Activated fires on every return of focus. The flag limits the licence check to the
            // first activation and is cleared before any dialog opens, because closing a dialog
            // reactivates this window.
            if (this.firstActivating)
            {
                this.firstActivating = false;

                if (!LicenseProvider.Instance.RequestForLicense())
                {
                    // IntPtr.Zero passes no owner window handle to the wizard.
                    bool result = LicenseProvider.Instance.ShowLicenseWizard(IntPtr.Zero);

                    if (!result)
                    {
                        MelradexMessageBox messagebox = new MelradexMessageBox(MelradexMessageBoxType.Information, LocalizationProvider.Current.GetLocalizedMelradexMessage(38301, "No license available. Application will be closed"));
                        messagebox.ShowDialog();
                        // Shutdown returns to this handler, so the return stops the rest of it
                        // from running.
                        Application.Current.Shutdown();
                        return;                       
                    }
                    else
                    {
                        // If a license seat was successfully activated then get that license seat.
                        if (!LicenseProvider.Instance.RequestForLicense())
                        {
                            // Get a new license seat from the license wizard.
                            LicenseProvider.Instance.ShowLicenseWizard(IntPtr.Zero);

                            // If there is still no license seat then an error occurred while activating a license seat or the use was canceled.
                            // In both cases the application must be closed.
                            if (!LicenseProvider.Instance.RequestForLicense())
                            {
                                MelradexMessageBox messagebox = new MelradexMessageBox(MelradexMessageBoxType.Error, LocalizationProvider.Current.GetLocalizedMelradexMessage(38301, "No license available. Application will be closed"));
                                messagebox.ShowDialog();
                                Application.Current.Shutdown();
                            }
                        }
                    }

                }
            }
        }
        #endregion Methods
    }
}
