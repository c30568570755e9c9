namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Settings
{
    using System.Collections.Generic;

    /// <summary>
    /// The dictionary that maps a value read from a file to its display text.
    /// </summary>
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
