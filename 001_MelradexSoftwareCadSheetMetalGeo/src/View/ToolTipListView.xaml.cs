namespace Melradex.Software.Cad.SheetMetal.GeoViewer.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ToolTipListView.xaml
    /// </summary>
    public partial class ToolTipListView : ListView
    {
        #region Constructors

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public ToolTipListView()
        {
            // Loads the XAML; named elements exist only after this call.
            this.InitializeComponent();
        }

        #endregion Constructors
    }
}
