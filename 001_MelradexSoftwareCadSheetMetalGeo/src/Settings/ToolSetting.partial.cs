using System.Windows.Controls;
using System.Xml.Serialization;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Settings
{
    /// <summary>
    /// Adds no members; name notices and the value map come from ConfigurableSetting.
    /// </summary>
    public partial class ToolSetting : ConfigurableSetting
    {
    }
}
