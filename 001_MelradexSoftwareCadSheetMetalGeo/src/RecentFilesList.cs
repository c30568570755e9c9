/*
 * Keeps the recent files as an observable collection of PathTuple entries and saves and loads it
 * as XML. Each entry is handed to an XmlSerializer for PathTuple, which calls that type's own
 * ReadXml and WriteXml.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer
{
  [Serializable]
  public class RecentFilesList : ObservableCollection<PathTuple>, IXmlSerializable
  {
    //IXmlSerializable

    #region IXmlSerializable implementation

    public RecentFilesList() : base()
    {
    }

    public System.Xml.Schema.XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(XmlReader reader)
    {
      var ser = new XmlSerializer(typeof(PathTuple));
      // An empty list may be saved as a self-closing element, which has no end element to read.
      var isEmptyElement = reader.IsEmptyElement;
      reader.ReadStartElement("RecentFilesList");
      if (isEmptyElement)
      {
        return;
      }
      // Each pass deserializes one entry and adds it, until the closing tag of the list is
      // reached.
      while (reader.NodeType != XmlNodeType.EndElement)
      {
        Add((PathTuple)ser.Deserialize(reader));
      }
      reader.ReadEndElement();
    }

    public void WriteXml(XmlWriter writer)
    {
      var ser = new XmlSerializer(typeof(PathTuple));
      // Enumerates a copied array and skips null entries.
      foreach (var cur in this.ToArray())
      {
        if (cur != null)
        {
          ser.Serialize(writer, cur);
        }
      }
    }
    #endregion IXmlSerializable
  }
}
