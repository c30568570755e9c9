namespace Melradex.Software.Cad.TruTopsGeoInterface
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// The class <see cref="GeoContourAttribute"/> provides the properties of a generic contour attribute element for a <see cref="GeoFile"/>.
    /// </summary>
    public class GeoContourAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GeoContourAttribute"/> class.
        /// </summary>
        public GeoContourAttribute()
        {
            this.Values = new List<string>();
        }

        /// <summary>
        /// Gets or sets the id of the contour attribute.
        /// </summary>
        /// <value>
        /// The id of the contour attribute.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the type of the contour attribute.
        /// </summary>
        /// <value>
        /// The type of the contour attribute.
        /// </value>
        public int Type { get; set; }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <value>
        /// The values.
        /// </value>
        public IList<string> Values { get; private set; }

        /// <summary>
        /// Same layout as GeoAttribute but tagged "CATT": id line, type line, then free value lines
        /// up to "|~"; no type gets special handling here.
        /// </summary>
        internal static GeoContourAttribute CreateFromFile(TextReader reader)
        {
            GeoContourAttribute att = new GeoContourAttribute();

            GeoFile.CheckLine(reader, "CATT");

            string line = reader.ReadLine();
            att.Id = int.Parse(line);

            line = reader.ReadLine();
            att.Type = int.Parse(line);

            line = reader.ReadLine();
            // Every line up to the terminator is kept verbatim, so an empty line becomes an empty
            // value.
            while (line != "|~" && line != null)
            {
                att.Values.Add(line);
                line = reader.ReadLine();
            }

            // Reaching end of input before "|~" throws, so a truncated file never yields an
            // attribute.
            if (line == null)
            {
                throw new InvalidOperationException(string.Format("Line is '{0}' and not '|~'", line));
            }

            return att;
        }
    }
}
