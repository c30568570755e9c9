namespace Melradex.Software.Cad.SheetMetal.GeoViewer.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SettingsDialog.xaml
    /// </summary>
    public partial class SettingsDialog : Window
    {
        #region Constructors

        /// <summary>
        /// CTOR of the SettingsDialog Class, load the XAML definition
        /// </summary>
        public SettingsDialog()
        {
            // Loads the XAML; the named tabs, lists and buttons exist only after this call.
            this.InitializeComponent();         
        }

        /// <summary>
        /// Lets the rows of a list be reordered by drag and drop, once, when the list is first
        /// loaded.
        /// </summary>
        private void ListLoaded(object sender, RoutedEventArgs e)
        {
            ((ListView)sender).Loaded -= this.ListLoaded;
            ((ViewModel.SettingsDialog)this.DataContext).InitDragDropCommand.Execute(sender);
        }

        #endregion Constructors
    }
}
