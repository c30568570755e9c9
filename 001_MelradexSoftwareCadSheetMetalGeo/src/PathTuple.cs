/*
 * Holds one recent-file entry with its full path, the file name taken from it and an optional
 * preview bitmap. It writes itself to XML as FullPath and FileName elements, plus a Bitmap element
 * with stride, size and Base64 pixels when an image exists. Reading rebuilds that image as a 96
 * dpi Pbgra32 bitmap and drops a Bitmap element that fails to parse.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Serialization;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer
{
  [Serializable]
  public class PathTuple : IXmlSerializable
  {
    /// <summary>
    /// XmlSerializer needs this parameterless constructor to create the object before ReadXml fills
    /// it; both strings start empty rather than null.
    /// </summary>
    public PathTuple()
    {
      FullPath = string.Empty;
      FileName = string.Empty;
    }

    public PathTuple(string fullPath)
    {
      FullPath = fullPath;
      // Only the last path segment is kept, so a path ending in parts\a.geo gives the file name
      // a.geo.
      FileName = Path.GetFileName(FullPath);
    }

    public BitmapSource Image { get; set; }
    public string FileName { get; set; }
    public string FullPath { get; set; }

    //IXmlSerializable

    #region IXmlSerializable implementation

    public System.Xml.Schema.XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(XmlReader reader)
    {
      reader.ReadStartElement();
      FullPath = reader.ReadElementContentAsString();
      FileName = reader.ReadElementContentAsString();
      // This is the depth at the Bitmap element's level, read after both strings; the catch block
      // reads forward until the reader is back at this depth.
      var depth = reader.Depth;
      try
      {
        reader.ReadStartElement();
        var stride = Convert.ToInt32(reader.ReadElementContentAsString());
        var pixelWidth = Convert.ToInt32(reader.ReadElementContentAsString());
        var pixelHeight = Convert.ToInt32(reader.ReadElementContentAsString());
        var bitmapPixels = Convert.FromBase64String(reader.ReadElementContentAsString());
        Image = BitmapSource.Create(pixelWidth, pixelHeight, 96, 96, PixelFormats.Pbgra32, null, bitmapPixels, stride);
        reader.ReadEndElement();
      }
      catch (Exception)
      {
        // The rest of a malformed Bitmap element is skipped, its end tag included.
        while (reader.Depth > depth) reader.Read();
        if (reader.LocalName == "Bitmap") reader.Read();
      }
      reader.ReadEndElement();
    }


    public void WriteXml(XmlWriter writer)
    {
      writer.WriteElementString("FullPath", FullPath);
      writer.WriteElementString("FileName", FileName);
      // The Bitmap element is optional; an entry without a preview image ends here.
      if (Image == null)
      {
        return;
      }
      // Bytes per row: a 100 pixel wide image with 32 bits per pixel gives 100 * (32 / 8) = 400.
      var stride = Image.PixelWidth*(Image.Format.BitsPerPixel/8);
      var bitmapPixels = new byte[stride*Image.PixelHeight];
      Image.CopyPixels(bitmapPixels, stride, 0);
      writer.WriteStartElement("Bitmap");
      writer.WriteElementString("Stride", stride.ToString());
      writer.WriteElementString("PixelWidth", Image.PixelWidth.ToString());
      writer.WriteElementString("PixelHeight", Image.PixelHeight.ToString());
      writer.WriteElementString("BitmapPixels", Convert.ToBase64String(bitmapPixels));
      writer.WriteEndElement();
    }

    #endregion IXmlSerializable
  }
}
