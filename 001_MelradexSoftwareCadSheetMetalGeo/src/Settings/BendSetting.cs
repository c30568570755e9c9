namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Settings
{
    /// <summary>
    /// Class to describe a Setting for a BendingLine to parse and display
    /// </summary>
    public class BendSetting : ConfigurableSetting
    {
    }
}
