namespace Melradex.Software.Cad.SheetMetal.GeoViewer.View
{
    using System.Windows.Controls.Ribbon;

    /// <summary>
    /// Interaction logic for RiBbonToolbar.xaml
    /// </summary>
    public partial class RibbonToolbar : Ribbon
    {
        #region Constructors

        /// <summary>
        /// CTOR of the RibonToolbar Class, load the XAML definition
        /// </summary>
        public RibbonToolbar()
        {
            // Loads the XAML; named elements exist only after this call.
            this.InitializeComponent();
        }

        #endregion Constructors
    }
}
