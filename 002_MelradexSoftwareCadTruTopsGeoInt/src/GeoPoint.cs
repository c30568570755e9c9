namespace Melradex.Software.Cad.TruTopsGeoInterface
{
    using System;
    using System.IO;

    /// <summary>
    /// Provides access to the GEO point data.
    /// </summary>
    public class GeoPoint : GeoEntity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GeoPoint"/> class.
        /// </summary>
        public GeoPoint()
        {
        }

        /// <summary>
        /// Enumerates all marker symbols.
        /// </summary>
        public enum Symbol
        {
            /// <summary>
            /// Save writes these as integers and CreateFromFile parses the integers back, so the
            /// numbers are file codes and must not change.
            /// </summary>
            Point = 0,
            PlusSign = 1,
            Star = 2,
            Circle = 3,
            Cross = 4,
            Triangle = 5,
            Square = 6,
            Diamond = 7
        }

        /// <summary>
        /// Gets or sets the marker symbol.
        /// </summary>
        public GeoPoint.Symbol MarkerSymbol { get; set; }

        /// <summary>
        /// Gets or sets the referenced <see cref="GeoVertex"/>.
        /// </summary>
        public int RefPointId { get; set; }

        /// <summary>
        /// Reads the Geo point data from a Geo file.
        /// </summary>
        /// <param name="reader">The <see cref="TextReader"/> that points to the Geo file.</param>
        /// <returns>An instance of <see cref="GeoPoint"/> that contains intialized data.</returns>
        internal static GeoPoint CreateFromFile(TextReader reader)
        {
            GeoPoint geoPoint = new GeoPoint();

            GeoFile.CheckLine(reader, "PKT");

            // This line holds the color and the marker symbol, separated by a single space.
            var colorAndSymbol = reader.ReadLine().Split(' ');

            // Enum.Parse accepts numeric text, so "3" gives Circle. A number outside the enum is
            // accepted as an undefined value without error.
            geoPoint.Color = (GeoColor)Enum.Parse(typeof(GeoColor), colorAndSymbol[0]);
            geoPoint.MarkerSymbol = (GeoPoint.Symbol)Enum.Parse(typeof(GeoPoint.Symbol), colorAndSymbol[1]);

            var pointRefLine = reader.ReadLine();
            // The reference is a vertex id, parsed with the current culture.
            geoPoint.RefPointId = int.Parse(pointRefLine);

            geoPoint.ReadAttributes(reader);

            return geoPoint;
        }

        /// <summary>
        /// Saves the Geo point data into a Geo file.
        /// </summary>
        /// <param name="writer">The <see cref="TextWriter"/> that points to the Geo file.</param>
        internal override void Save(TextWriter writer)
        {
            writer.WriteLine("PKT");
            // Both values are cast to int so their numeric codes are written, which Enum.Parse
            // reads back.
            writer.WriteLine(string.Format("{0} {1}", (int)this.Color, (int)this.MarkerSymbol));

            writer.WriteLine(this.RefPointId);

            this.WriteAttributes(writer);

            this.WriteEndEntity(writer);
        }
    }
}
