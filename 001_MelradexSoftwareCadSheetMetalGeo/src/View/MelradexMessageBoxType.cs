namespace Melradex.Software.Cad.SheetMetal.GeoViewer.View
{
    /// <summary>
    /// The kinds of <see cref="MelradexMessageBox"/>.
    /// </summary>
    public enum MelradexMessageBoxType
    {
        Error,
        Information
    }
}
