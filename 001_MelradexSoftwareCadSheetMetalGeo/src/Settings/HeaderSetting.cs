namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Settings
{
    /// <summary>
    /// Class to describe a Setting for a header value to parse and display
    /// </summary>
    public class HeaderSetting : ConfigurableSetting
    {
        /// <summary>
        /// Gets or sets whether the value comes from the header's custom specifications (true) or
        /// from a header property (false).
        /// </summary>
        public bool IsDynamic { get; set; }
    }
}
