namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Settings
{
    /// <summary>
    /// Class to describe a Setting for a ToolLine to parse and display
    /// </summary>
    public partial class ToolSetting : ConfigurableSetting
    {
    }
}
