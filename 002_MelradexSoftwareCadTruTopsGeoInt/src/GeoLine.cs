namespace Melradex.Software.Cad.TruTopsGeoInterface
{
    using System.IO;

    /// <summary>
    /// Provides access to the GEO line data.
    /// </summary>
    public class GeoLine : GeoContourEntity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GeoLine"/> class.
        /// </summary>
        public GeoLine()
        {
        }

        /// <summary>
        /// Gets or sets the identifier of the start <see cref="GeoPoint"/>.
        /// </summary>
        public int StartPointId { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the end <see cref="GeoPoint"/>.
        /// </summary>
        public int EndPointId { get; set; }

        /// <summary>
        /// Reads the Geo line data from a Geo file.
        /// </summary>
        /// <param name="reader">The <see cref="TextReader"/> that points to the Geo file.</param>
        /// <returns>An instance of <see cref="GeoLine"/> that contains intialized data.</returns>
        internal static GeoLine CreateFromFile(TextReader reader)
        {
            // The layout is the marker "LIN", the color and line type, one line with the start and
            // end point ids separated by a space, then the attributes.
            GeoLine geoLine = new GeoLine();

            GeoFile.CheckLine(reader, "LIN");
            geoLine.ReadColorAndLineType(reader);

            var pointIds = reader.ReadLine().Split(' ');
            // int.Parse uses the current culture. A line with fewer than two tokens throws
            // IndexOutOfRangeException.
            geoLine.StartPointId = int.Parse(pointIds[0]);
            geoLine.EndPointId = int.Parse(pointIds[1]);

            geoLine.ReadAttributes(reader);

            return geoLine;
        }

        /// <summary>
        /// Saves the Geo line data into a Geo file.
        /// </summary>
        /// <param name="writer">The <see cref="TextWriter"/> that points to the Geo file.</param>
        internal override void Save(TextWriter writer)
        {
            writer.WriteLine("LIN");
            this.WriteColorAndLineType(writer);

            // The ids are written on one line separated by a single space, which is what
            // CreateFromFile splits on.
            writer.WriteLine(string.Format("{0} {1}", this.StartPointId, this.EndPointId));

            this.WriteAttributes(writer);

            this.WriteEndEntity(writer);
        }
    }
}
