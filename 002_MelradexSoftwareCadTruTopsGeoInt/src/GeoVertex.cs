namespace Melradex.Software.Cad.TruTopsGeoInterface
{
    using System.IO;
    using Internal;

    /// <summary>
    /// Provides access to the GEO vertex data.
    /// </summary>
    public class GeoVertex
    {
        /// <summary>
        /// Contains the GEO vertex coordinates.
        /// </summary>
        private GeoVector coordinates = new GeoVector();

        /// <summary>
        /// Initializes a new instance of the <see cref="GeoVertex"/> class.
        /// </summary>
        public GeoVertex()
        {
        }

        /// <summary>
        /// Gets or sets the id. This is the index of the <see cref="GeoVertex"/>.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the X coordinate.
        /// </summary>
        public double X
        {
            get
            {
                return this.coordinates.X;
            }

            set
            {
                this.coordinates.X = value;
            }
        }

        /// <summary>
        /// Gets or sets the Y coordinate.
        /// </summary>
        public double Y
        {
            get
            {
                return this.coordinates.Y;
            }

            set
            {
                this.coordinates.Y = value;
            }
        }

        /// <summary>
        /// Gets or sets the Z coordinate.
        /// </summary>
        public double Z
        {
            get
            {
                return this.coordinates.Z;
            }

            set
            {
                this.coordinates.Z = value;
            }
        }

        /// <summary>
        /// Reads the Geo vertex data from a Geo file.
        /// </summary>
        /// <param name="reader">The <see cref="TextReader"/> that points to the Geo file.</param>
        /// <returns>An instance of <see cref="GeoVertex"/> that contains intialized data.</returns>
        internal static GeoVertex CreateFromFile(TextReader reader)
        {
            // The layout is "P", an id line, one coordinate line, then the closing "|~".
            GeoVertex geoVertex = new GeoVertex();

            GeoFile.CheckLine(reader, "P");

            geoVertex.Id = int.Parse(reader.ReadLine());

            // This replaces the whole coordinates object, and X, Y and Z read from it afterwards.
            geoVertex.coordinates = GeoVector.Create(reader.ReadLine());

            GeoFile.CheckLine(reader, "|~");

            return geoVertex;
        }

        /// <summary>
        /// Saves the Geo vertex data into a Geo file.
        /// </summary>
        /// <param name="writer">The <see cref="TextWriter"/> that points to the Geo file.</param>
        internal void Save(TextWriter writer)
        {
            writer.WriteLine("P");
            writer.WriteLine(this.Id);
            // The coordinates are written through GeoVector.ToString, which must produce the text
            // that GeoVector.Create parses.
            writer.WriteLine(this.coordinates.ToString());
            writer.WriteLine("|~");
        }
    }
}
