namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Settings
{
    /// <summary>
    /// The part of a setting that the user settings store: whether it is shown, and the name of the
    /// value it maps to.
    /// </summary>
    public class SerializableSetting : BaseSetting
    {
        private bool isVisible;

        /// <summary>
        /// Gets or sets whether the value is shown.
        /// </summary>
        public bool IsVisible
        {
            get { return this.isVisible; }
            set
            {
                if (this.isVisible != value)
                {
                    this.isVisible = value;
                    this.OnPropertyChanged("IsVisible");
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the property, or of the custom specification, that gives the
        /// value.
        /// </summary>
        public string ParseMappingName { get; set; }
    }
}
