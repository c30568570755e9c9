namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Settings
{
    /// <summary>
    /// Base for all setting classes.
    /// </summary>
    public abstract class BaseSetting : Melradex.Software.Cad.SheetMetal.GeoViewer.ViewModel.ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseSetting"/> class.
        /// </summary>
        protected BaseSetting()
        {
        }
    }
}
