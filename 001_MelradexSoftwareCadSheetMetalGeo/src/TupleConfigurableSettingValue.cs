/*
 * Pairs a ConfigurableSetting with one string value through plain get/set properties that raise no
 * change notification.
 */
using Melradex.Software.Cad.SheetMetal.GeoViewer.Settings;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer
{
    public class TupleConfigurableSettingValue
    {
        private ConfigurableSetting setting;
        public ConfigurableSetting Setting
        {
          get{ return setting; }
          set{ setting = value; }
        }

        private string value;
        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Leaves neither property null by starting with a new ConfigurableSetting and an empty
        /// string.
        /// </summary>
        public TupleConfigurableSettingValue()
        {
            Setting = new ConfigurableSetting();
            Value = string.Empty;
        }
        /// <summary>
        /// Stores both arguments as given, with no null check.
        /// </summary>
        public TupleConfigurableSettingValue(ConfigurableSetting set, string val)
        {
            Setting = set;
            Value = val;
        }
    }
}
