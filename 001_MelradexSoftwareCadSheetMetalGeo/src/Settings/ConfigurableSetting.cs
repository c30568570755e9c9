/*
 * Extends SerializableSetting with a display name whose setter calls OnPropertyChanged and a
 * string-to-string map whose setter stores the value without any notification.
 */
using System.Windows.Controls;
using System.Xml.Serialization;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Settings
{
    public class ConfigurableSetting : SerializableSetting
    {
        private string localizedName;
        public string LocalizedName
        {
            get { return localizedName; }
            set
            {
                // Only a different value is stored and reported, so assigning the same name again
                // calls nothing.
                if (localizedName != value)
                {
                    localizedName = value;
                    OnPropertyChanged("LocalizedName");
                }
            }
        }

        private SerializableDictionary<string, string> valueMap;
        public SerializableDictionary<string, string> ValueMap
        {
            get { return valueMap; }
            set { valueMap = value; }
        }
    }
}
