namespace Melradex.Software.Cad.TruTopsGeoInterface
{
    using System.IO;

    /// <summary>
    /// This is the base class for all geo entities that can be part of a geo "contour". (<see cref="GeoContour"/>)
    /// </summary>
    /// <seealso cref="Melradex.Software.Cad.TruTopsGeoInterface.GeoEntity" />
    public abstract class GeoContourEntity : GeoEntity
    {
        /// <summary>
        /// Possible values of the line types of a <see cref="GeoContourEntity"/> in a <see cref="GeoFile"/>.
        /// </summary>
        public enum GeoLineType
        {
            /// <summary>
            /// Solid
            /// </summary>
            Solid = 0,

            /// <summary>
            /// Dashed
            /// </summary>
            Dashed = 1,

            /// <summary>
            /// Dotted
            /// </summary>
            Dotted = 2,

            /// <summary>
            /// Dash Dot
            /// </summary>
            DashDot = 3
        }

        /// <summary>
        /// Gets or sets the line type of the element.
        /// </summary>
        /// <value>
        /// The line type of the element.
        /// </value>
        public GeoLineType LineType { get; set; }

        /// <summary>
        /// Reads the color and line type from the <see cref="GeoFile"/>.
        /// </summary>
        /// <param name="sr">A text reader.</param>
        protected virtual void ReadColorAndLineType(TextReader sr)
        {
            // One line holding colour and line type separated by a single space. Enum.Parse
            // accepts numeric strings, including numbers outside the enum, so these values are not
            // range checked.
            string[] values = sr.ReadLine().Split(' ');
            this.Color = (GeoColor)System.Enum.Parse(typeof(GeoColor), values[0]);
            this.LineType = (GeoLineType)System.Enum.Parse(typeof(GeoLineType), values[1]);
        }

        /// <summary>
        /// Writes the color and line type to the <see cref="GeoFile"/>.
        /// </summary>
        /// <param name="writer">A text writer.</param>
        protected virtual void WriteColorAndLineType(TextWriter writer)
        {
            // Writes the numeric values in the same order, so the line reads back the same.
            writer.WriteLine(string.Format("{0} {1}", (int)this.Color, (int)this.LineType));
        }
    }
}
