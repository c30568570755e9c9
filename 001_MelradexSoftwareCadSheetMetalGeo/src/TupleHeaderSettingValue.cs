namespace Melradex.Software.Cad.SheetMetal.GeoViewer
{
    using Melradex.Software.Cad.SheetMetal.GeoViewer.Settings;

    /// <summary>
    /// Class that is used to couple a HeaderSetting and its value from a Geometry.
    /// </summary>
    public class TupleHeaderSettingValue
    {
        #region Fields

        /// <summary>
        /// Setting is holding all information to one Header Property
        /// </summary>
        private HeaderSetting setting;

        /// <summary>
        /// Value is the selected information, for a given geometry
        /// </summary>
        private string value;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public TupleHeaderSettingValue()
        {
            // The default instance gets a fresh HeaderSetting and an empty value, so neither
            // property starts out null.
            this.Setting = new HeaderSetting();
            this.Value = string.Empty;
        }

        /// <summary>
        /// Constructor of the TupleHeaderSettingValue Class, initialize the properties above
        /// </summary>
        /// <param name="set">Setting of the Tuple</param>
        /// <param name="val">Value of the Tuple</param>
        public TupleHeaderSettingValue(HeaderSetting set, string val)
        {
            // Both arguments are stored unchanged, so a null setting or a null value is accepted
            // here.
            this.Setting = set;
            this.Value = val;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the property Setting, holds all information about a header property
        /// </summary>
        public HeaderSetting Setting
        {
            // The Setting and Value properties raise no change notification, so a bound list only
            // refreshes when the whole tuple is replaced.
            get
            {
                return setting;
            }

            set
            {
                this.setting = value;
            }
        }

        /// <summary>
        /// Gets or sets the property Value, holds the selected information about a header property
        /// </summary>
        public string Value
        {
            get
            {
                return this.value;
            }

            set
            {
                this.value = value;
            }
        }

        #endregion Properties
    }
}
