namespace Melradex.Software.Cad.TruTopsGeoInterface
{
    using System;
    using System.IO;

    /// <summary>
    /// The class <see cref="GeoArc"/> provides the properties of an arc element for a <see cref="GeoFile"/>.
    /// </summary>
    public class GeoArc : GeoContourEntity
    {
        /// <summary>
        /// Gets or sets the center point id.
        /// </summary>
        /// <value>
        /// The center point id.
        /// </value>
        public int CenterPointId { get; set; }
        
        /// <summary>
        /// Gets or sets the start point id.
        /// </summary>
        /// <value>
        /// The start point id.
        /// </value>
        public int StartPointId { get; set; }
        
        /// <summary>
        /// Gets or sets the end point id.
        /// </summary>
        /// <value>
        /// The end point id.
        /// </value>
        public int EndPointId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is clockwise.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is clockwise; otherwise, <c>false</c>.
        /// </value>
        public bool IsClockwise { get; set; }

        /// <summary>
        /// Creates a new instance of type <see cref="GeoArc"/> (an arc element) and initializes it from a file <see cref="GeoFile"/>.
        /// </summary>
        /// <param name="reader">A text reader.</param>
        /// <returns>
        /// The initialized instance of type <see cref="GeoArc"/> (an arc element).
        /// </returns>
        internal static GeoArc CreateFromFile(TextReader reader)
        {
            GeoArc arc = new GeoArc();

            GeoFile.CheckLine(reader, "ARC");

            // The colour and line type line must come right after the "ARC" tag, ahead of the
            // point ids.
            arc.ReadColorAndLineType(reader);

            string line = reader.ReadLine();
            string[] values = line.Split(' ');
            arc.CenterPointId = int.Parse(values[0]);
            arc.StartPointId = int.Parse(values[1]);
            arc.EndPointId = int.Parse(values[2]);

            line = reader.ReadLine();
            // Only the exact string "-1" means clockwise; "1" and every other value read as
            // counter-clockwise.
            arc.IsClockwise = line.Equals("-1", StringComparison.InvariantCulture);

            arc.ReadAttributes(reader);

            return arc;
        }

        internal override void Save(TextWriter writer)
        {
            writer.WriteLine("ARC");
            this.WriteColorAndLineType(writer);
            writer.WriteLine(string.Format("{0} {1} {2}", this.CenterPointId, this.StartPointId, this.EndPointId));
            // Written as "-1" or "1" so that a read and a write give back the same direction.
            writer.WriteLine(this.IsClockwise ? "-1" : "1");

            this.WriteAttributes(writer);
            this.WriteEndEntity(writer);
        }
    }
}
