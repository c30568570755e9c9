namespace Melradex.Software.Cad.SheetMetal.GeoViewer.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CoordinateContainer.xaml
    /// </summary>
    public partial class CoordinateContainer : UserControl
    {
        #region Constructors

        /// <summary>
        /// CTOR of the GeoCoord Class, load the XAML definition
        /// </summary>
        public CoordinateContainer()
        {
            // Loads the XAML; named elements exist only after this call.
            this.InitializeComponent();
        }

        #endregion Constructors
    }
}
