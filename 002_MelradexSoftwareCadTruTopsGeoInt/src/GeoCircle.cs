namespace Melradex.Software.Cad.TruTopsGeoInterface
{
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// The class <see cref="GeoCircle"/> provides the properties of a circle element for a <see cref="GeoFile"/>.
    /// </summary>
    public class GeoCircle : GeoContourEntity
    {
        /// <summary>
        /// Gets or sets the center point id.
        /// </summary>
        /// <value>
        /// The center point id.
        /// </value>
        public int CenterPointId { get; set; }
        
        /// <summary>
        /// Gets or sets the radius.
        /// </summary>
        /// <value>
        /// The radius.
        /// </value>
        public double Radius { get; set; }

        internal static GeoCircle CreateFromFile(TextReader sr)
        {
            GeoCircle cir = new GeoCircle();

            // The tag line is skipped without a check, so a caller must already have peeked "CIR";
            // any other first line is taken without error.
            string line = sr.ReadLine(); // CIR

            cir.ReadColorAndLineType(sr);

            line = sr.ReadLine();
            cir.CenterPointId = int.Parse(line);

            line = sr.ReadLine();
            // The radius is parsed with the invariant culture, matching DoubleToString, so the
            // decimal separator does not depend on the machine's locale.
            cir.Radius = double.Parse(line, CultureInfo.InvariantCulture);

            cir.ReadAttributes(sr);

            return cir;
        }

        /// <summary>
        /// The field order must stay as CreateFromFile expects: tag, colour and line type, center
        /// id, radius, attributes, "|~".
        /// </summary>
        internal override void Save(TextWriter writer)
        {
            writer.WriteLine("CIR");
            this.WriteColorAndLineType(writer);
            writer.WriteLine(this.CenterPointId);
            writer.WriteLine(GeoFile.DoubleToString(this.Radius));

            this.WriteAttributes(writer);
            this.WriteEndEntity(writer);
        }
    }
}
