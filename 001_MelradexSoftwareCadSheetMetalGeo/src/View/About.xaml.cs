/*
 * Defines the About window, which fills its product title text through the localization provider
 * when it is built.
 */
namespace Melradex.Software.Cad.SheetMetal.GeoViewer.View {
    using Shared.Cad.Common.Localization;
    
    /// <summary>
    /// About
    /// </summary>
    public partial class About : System.Windows.Window {
        
        public About() {
            InitializeComponent();
            // Runs after InitializeComponent, which creates the ProductTitle element from XAML;
            // before that call the field is null.
            this.ProductTitle.Text = LocalizationProvider.Current.GetLocalizedMelradexMessage(38251/*MELRADEX GeoViewer*/, Properties.Resources.Title);
        }
    }
}
