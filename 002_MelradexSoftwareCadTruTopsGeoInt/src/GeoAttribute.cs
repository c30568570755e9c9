namespace Melradex.Software.Cad.TruTopsGeoInterface
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// The class <see cref="GeoAttribute"/> provides the properties of a generic attribute element for a <see cref="GeoFile"/>.
    /// </summary>
    public class GeoAttribute
    {
        /// <summary>
        /// The slots of a tool attribute's values, in the order of its value lines in the file.
        /// </summary>
        public enum Index
        {
            ToolId = 0,
            ToolType,
            Param1,
            Param2,
            Param3,
            Param4,
            Param5,
            Param6,
            Coordinates,
            Alignment,
            Unknown
        }

        /// <summary>
        /// Gets or sets the id of the attribute.
        /// </summary>
        /// <value>
        /// The id of the attribute.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the type of the attribute.
        /// </summary>
        /// <value>
        /// The type of the attribute.
        /// </value>
        public int Type { get; set; }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <value>
        /// The values.
        /// </value>
        public string[] Values { get; protected set; }

        /// <summary>
        /// Reads one attribute block: the "ATT" tag, an id line, a type line, then value lines up
        /// to the "|~" terminator, which is consumed and not stored.
        /// </summary>
        internal static GeoAttribute CreateFromFile(TextReader reader)
        {
            GeoFile.CheckLine(reader, "ATT");

            GeoAttribute att;

            string line = reader.ReadLine();
            int id = int.Parse(line);

            line = reader.ReadLine();
            int type = int.Parse(line);

            line = reader.ReadLine();
            List<string> values = new List<string>();
            while (line != "|~" && line != null)
            {
                values.Add(line);
                line = reader.ReadLine();
            }

            // Type 2 builds a GeoToolAttribute, whose Values array has a fixed length; any other
            // count of value lines throws instead of padding or truncating.
            if (type == 2)
            {
                att = new GeoToolAttribute();
                if (values.Count == att.Values.Length)
                {
                    values.CopyTo(att.Values);
                }
                else
                {
                    throw new InvalidOperationException(string.Format("The number of values for tool attributes has to be '{0}' and not '{1}'", att.Values.Length, values.Count));
                }
            }
            else
            {
                att = new GeoAttribute();
                // Any other type keeps every value line as read, including none when the id and
                // type are followed directly by "|~".
                att.Values = values.ToArray();
            }

            att.Id = id;
            att.Type = type;

            // This check runs after the object is built, so a file that ends before "|~" still
            // fails rather than returning a partial attribute.
            if (line == null)
            {
                throw new InvalidOperationException(string.Format("Line is '{0}' and not '|~'", line));
            }

            return att;
        }
    }
}
