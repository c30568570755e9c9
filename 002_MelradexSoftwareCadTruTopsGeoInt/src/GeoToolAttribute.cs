namespace Melradex.Software.Cad.TruTopsGeoInterface
{
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Provides access to the GEO tool attribute data.
    /// </summary>
    public class GeoToolAttribute : GeoAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GeoToolAttribute"/> class.
        /// </summary>
        public GeoToolAttribute()
        {
            // There are eleven slots, addressed by GeoAttribute.Index. Only Coordinates gets a
            // default, so the X, Y and Z setters always find three parts to split. Any other slot
            // stays null until set, so the double getters throw ArgumentNullException when read
            // first.
            this.Values = new string[11];
            this.Values[(int)GeoAttribute.Index.Coordinates] = "0.0 0.0 0.0";
        }

        /// <summary>
        /// Gets or sets the tool id.
        /// </summary>
        public string ToolId
        {
            get
            {
                return this.Values[(int)GeoAttribute.Index.ToolId];
            }

            set
            {
                this.Values[(int)GeoAttribute.Index.ToolId] = value;
            }
        }

        /// <summary>
        /// Gets or sets the tool type.
        /// </summary>
        public string ToolType
        {
            get
            {
                return this.Values[(int)GeoAttribute.Index.ToolType];
            }

            set
            {
                this.Values[(int)GeoAttribute.Index.ToolType] = value;
            }
        }

        /// <summary>
        /// Gets or sets the param 1.
        /// </summary>
        public double Param1
        {
            get
            {
                // The values are stored as text and parsed on every get with the invariant
                // culture, so text read from a file is written back unchanged until a setter
                // replaces it.
                return double.Parse(this.Values[(int)GeoAttribute.Index.Param1], CultureInfo.InvariantCulture);
            }

            set
            {
                // The setters store text through DoubleToString, so a setter followed by a getter
                // round-trips through string form.
                this.Values[(int)GeoAttribute.Index.Param1] = GeoFile.DoubleToString(value);
            }
        }

        /// <summary>
        /// Gets or sets the param 2.
        /// </summary>
        public double Param2
        {
            get
            {
                return double.Parse(this.Values[(int)GeoAttribute.Index.Param2], CultureInfo.InvariantCulture);
            }

            set
            {
                this.Values[(int)GeoAttribute.Index.Param2] = GeoFile.DoubleToString(value);
            }
        }

        /// <summary>
        /// Gets or sets the param 3.
        /// </summary>
        public double Param3
        {
            get
            {
                return double.Parse(this.Values[(int)GeoAttribute.Index.Param3], CultureInfo.InvariantCulture);
            }

            set
            {
                this.Values[(int)GeoAttribute.Index.Param3] = GeoFile.DoubleToString(value);
            }
        }

        /// <summary>
        /// Gets or sets the param 4.
        /// </summary>
        public double Param4
        {
            get
            {
                return double.Parse(this.Values[(int)GeoAttribute.Index.Param4], CultureInfo.InvariantCulture);
            }

            set
            {
                this.Values[(int)GeoAttribute.Index.Param4] = GeoFile.DoubleToString(value);
            }
        }

        /// <summary>
        /// Gets or sets the param 5.
        /// </summary>
        public double Param5
        {
            get
            {
                return double.Parse(this.Values[(int)GeoAttribute.Index.Param5], CultureInfo.InvariantCulture);
            }

            set
            {
                this.Values[(int)GeoAttribute.Index.Param5] = GeoFile.DoubleToString(value);
            }
        }

        /// <summary>
        /// Gets or sets the param 6.
        /// </summary>
        public double Param6
        {
            get
            {
                return double.Parse(this.Values[(int)GeoAttribute.Index.Param6], CultureInfo.InvariantCulture);
            }

            set
            {
                this.Values[(int)GeoAttribute.Index.Param6] = GeoFile.DoubleToString(value);
            }
        }

        /// <summary>
        /// Gets or sets the X coordinate.
        /// </summary>
        public double X
        {
            get
            {
                return double.Parse(this.Values[(int)GeoAttribute.Index.Coordinates].Split(' ')[0], CultureInfo.InvariantCulture);
            }

            set
            {
                // The slot must hold three values separated by single spaces. Setting one
                // coordinate rebuilds the whole string, keeping the other two as they were. For
                // example, setting X to 5 on "0.0 0.0 0.0" keeps both "0.0" parts unchanged.
                var coords = this.Values[(int)GeoAttribute.Index.Coordinates].Split(' ');
                coords[0] = GeoFile.DoubleToString(value);
                this.Values[(int)GeoAttribute.Index.Coordinates] = string.Format("{0} {1} {2}", coords[0], coords[1], coords[2]);
            }
        }

        /// <summary>
        /// Gets or sets the Y coordinate.
        /// </summary>
        public double Y
        {
            get
            {
                return double.Parse(this.Values[(int)GeoAttribute.Index.Coordinates].Split(' ')[1], CultureInfo.InvariantCulture);
            }

            set
            {
                var coords = this.Values[(int)GeoAttribute.Index.Coordinates].Split(' ');
                coords[1] = GeoFile.DoubleToString(value);
                this.Values[(int)GeoAttribute.Index.Coordinates] = string.Format("{0} {1} {2}", coords[0], coords[1], coords[2]);
            }
        }

        /// <summary>
        /// Gets or sets the Z coordinate.
        /// </summary>
        public double Z
        {
            get
            {
                return double.Parse(this.Values[(int)GeoAttribute.Index.Coordinates].Split(' ')[2], CultureInfo.InvariantCulture);
            }

            set
            {
                var coords = this.Values[(int)GeoAttribute.Index.Coordinates].Split(' ');
                coords[2] = GeoFile.DoubleToString(value);
                this.Values[(int)GeoAttribute.Index.Coordinates] = string.Format("{0} {1} {2}", coords[0], coords[1], coords[2]);
            }
        }

        /// <summary>
        /// Gets or sets the alignment.
        /// </summary>
        public double Alignment
        {
            get
            {
                return double.Parse(this.Values[(int)GeoAttribute.Index.Alignment], CultureInfo.InvariantCulture);
            }

            set
            {
                this.Values[(int)GeoAttribute.Index.Alignment] = GeoFile.DoubleToString(value);
            }
        }

        /// <summary>
        /// Gets or sets unknown data.
        /// </summary>
        public string Unknown
        {
            get
            {
                return this.Values[(int)GeoAttribute.Index.Unknown];
            }

            set
            {
                this.Values[(int)GeoAttribute.Index.Unknown] = value;
            }
        }

        /// <summary>
        /// Reads the tool attribute data from a Geo file.
        /// </summary>
        /// <param name="reader">The <see cref="TextReader"/> that points to the Geo file.</param>
        /// <param name="id">The identifier of the attribute.</param>
        /// <returns>An instance of <see cref="GeoToolAttribute"/> that contains intialized data.</returns>
        internal static GeoToolAttribute CreateFromFile(TextReader reader, int id)
        {
            // The Id comes from the caller. Each following line maps to one slot in a fixed order:
            // tool id, tool type, six parameters, coordinates, alignment, the last value, then
            // "|~".
            GeoToolAttribute geoAttr = new GeoToolAttribute();

            geoAttr.Id = id;

            // The tool id and tool type are kept as text and never parsed.
            geoAttr.ToolId = reader.ReadLine();

            geoAttr.ToolType = reader.ReadLine();

            geoAttr.Param1 = double.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);

            geoAttr.Param2 = double.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);

            geoAttr.Param3 = double.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);

            geoAttr.Param4 = double.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);

            geoAttr.Param5 = double.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);

            geoAttr.Param6 = double.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);

            var coords = reader.ReadLine().Split(' ');
            // Each setter rewrites the coordinate string, so X, Y and Z are set one after another
            // on the default "0.0 0.0 0.0".
            geoAttr.X = double.Parse(coords[0], CultureInfo.InvariantCulture);
            geoAttr.Y = double.Parse(coords[1], CultureInfo.InvariantCulture);
            geoAttr.Z = double.Parse(coords[2], CultureInfo.InvariantCulture);

            geoAttr.Alignment = double.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);

            // The last line is stored verbatim, so it round-trips without being parsed.
            geoAttr.Unknown = reader.ReadLine();

            // The attribute ends with the same "|~" marker that closes a vertex.
            GeoFile.CheckLine(reader, "|~");

            return geoAttr;
        }
    }
}
