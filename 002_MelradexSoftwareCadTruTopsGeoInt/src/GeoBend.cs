namespace Melradex.Software.Cad.TruTopsGeoInterface
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using Melradex.Software.Cad.TruTopsGeoInterface.Internal;

    /// <summary>
    /// The class <see cref="GeoBend"/> provides the properties of a bend element for a <see cref="GeoFile"/>.
    /// </summary>
    public class GeoBend
    {
        /// <summary>
        /// Possible values of the bending types in a <see cref="GeoFile"/>.
        /// </summary>
        public enum BendingType
        {
            /// <summary>
            /// Normal Bend
            /// </summary>
            StandardBend = 0,

            /// <summary>
            /// Hem Bend
            /// </summary>
            HemBend = 1,

            /// <summary>
            /// Wave Bend
            /// </summary>
            WaveBend = 2,

            /// <summary>
            /// Flat Bend
            /// </summary>
            FlatBend = 4,

            /// <summary>
            /// Joggle Bend
            /// </summary>
            JoggleBend = 5,

            /// <summary>
            /// Bend in Hem
            /// </summary>
            BendInHem = 7,

            /// <summary>
            /// Swing Folding
            /// </summary>
            SwingFolding = 8
        }

        /// <summary>
        /// Possible values of the bending methods in a <see cref="GeoFile"/>.
        /// </summary>
        public enum BendingMethod
        {
            /// <summary>
            /// Bending with table.
            /// </summary>
            AirBending = 0,

            Coining = 1,

            FoldedSeamWithGap = 2,

            /// <summary>
            /// Bending with pressure blank holder.
            /// </summary>
            Flattening = 3,

            /// <summary>
            /// swing folding machine
            /// </summary>
            SwingFolding = 4
        }

        /// <summary>
        /// Possible values of the bending techniques in a <see cref="GeoFile"/>.
        /// </summary>
        public enum BendingTechnique
        {
            /// <summary>
            /// single bending
            /// </summary>
            SingleBending = 0,

            /// <summary>
            /// pre-/final bending
            /// </summary>
            PreFinalBending = 1,

            /// <summary>
            /// Imprinting
            /// </summary>
            Imprinting = 10,

            /// <summary>
            /// Joining
            /// </summary>
            Joining = 11,

            /// <summary>
            /// Forming
            /// </summary>
            Forming = 12,

            /// <summary>
            /// Punching
            /// </summary>
            Punching = 13
        }

        /// <summary>
        /// Lets the owner create vertices in its own vertex list and hand back their ids; the bend
        /// itself keeps no coordinates.
        /// </summary>
        internal delegate GeoVertex AddNewVertexDelegate(double x, double y, double z);

        private List<GeoLine> bendLines = new List<GeoLine>();

        /// <summary>
        /// Initializes a new instance of the <see cref="GeoBend"/> class.
        /// </summary>
        public GeoBend()
        {
            // The default throws so that AddLine fails loudly until the owner assigns a real
            // vertex factory.
            this.AddNewVertex = (x, y, z) => { throw new InvalidOperationException("AddNewVertex is not set."); };
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public BendingType Type { get; set; }

        /// <summary>
        /// Gets or sets the method.
        /// </summary>
        /// <value>
        /// The method.
        /// </value>
        public BendingMethod Method { get; set; }

        /// <summary>
        /// Gets or sets the technique.
        /// </summary>
        /// <value>
        /// The technique.
        /// </value>
        public BendingTechnique Technique { get; set; }

        /// <summary>
        /// Gets or sets the bend angle.
        /// </summary>
        /// <value>
        /// The bend angle.
        /// </value>
        public double BendAngle { get; set; }

        /// <summary>
        /// Gets or sets the preangle (compensation angle in [rad]).
        /// </summary>
        /// <value>
        /// The preangle.
        /// </value>
        public double PreBendAngle { get; set; }

        /// <summary>
        /// Gets or sets the start radius.
        /// </summary>
        /// <value>
        /// The start radius.
        /// </value>
        public double StartRadius { get; set; }

        /// <summary>
        /// Gets or sets the bend radius to internal bend radius.
        /// </summary>
        /// <value>
        /// The bend radius.
        /// </value>
        public double BendRadius { get; set; }

        /// <summary>
        /// Gets or sets the shortening [m].
        /// </summary>
        /// <value>
        /// The shortening.
        /// </value>
        public double Shortening { get; set; }

        /// <summary>
        /// Gets or sets the piston tool.
        /// </summary>
        /// <value>
        /// The piston tool.
        /// </value>
        public string PistonTool { get; set; }

        /// <summary>
        /// Gets or sets the die tool.
        /// </summary>
        /// <value>
        /// The die tool.
        /// </value>
        public string DieTool { get; set; }

        /// <summary>
        /// Gets the lines of the bend.
        /// </summary>
        /// <value>
        /// The lines of the bend.
        /// </value>
        public IList<GeoLine> BendLines
        {
            get { return this.bendLines; }
        }

        /// <summary>
        /// Gets or sets the delegate for creating a new vertex.
        /// </summary>
        /// <value>
        /// The delegate on adding a new vertex.
        /// </value>
        internal AddNewVertexDelegate AddNewVertex { get; set; }

        /// <summary>
        /// Adds a line.
        /// </summary>
        /// <param name="startX">The start x coordinate.</param>
        /// <param name="startY">The start y coordinate.</param>
        /// <param name="startZ">The start z coordinate.</param>
        /// <param name="endX">The end x coordinate.</param>
        /// <param name="endY">The end y coordinate.</param>
        /// <param name="endZ">The end z coordinate.</param>
        public void AddLine(double startX, double startY, double startZ, double endX, double endY, double endZ)
        {
            // Two vertices are always created, with no reuse, so equal start and end points get
            // two distinct ids.
            GeoVertex start = this.AddNewVertex(startX, startY, startZ);
            GeoVertex end = this.AddNewVertex(endX, endY, endZ);

            // The line type depends on the sign of BendAngle at the moment of the call: above 0
            // gives Solid, 0 or below gives Dashed. Changing BendAngle later does not update lines
            // already added.
            GeoLine line = new GeoLine()
            {
                StartPointId = start.Id,
                EndPointId = end.Id,
                LineType = this.BendAngle > 0 ? GeoContourEntity.GeoLineType.Solid : GeoContourEntity.GeoLineType.Dashed,
                Color = GeoEntity.GeoColor.Green
            };
            this.BendLines.Add(line);
        }

        /// <summary>
        /// Creates a new instance of type <see cref="GeoBend"/> (a bend element) and initializes it from a file <see cref="GeoFile"/>.
        /// </summary>
        /// <param name="reader">A text reader.</param>
        /// <returns>
        /// The initialized instance of type <see cref="GeoBend"/> (a bend element).
        /// </returns>
        internal static GeoBend CreateFromFile(PeekableTextReader reader)
        {
            // Section order: "#~37" header, type, method and technique line, angles, radii,
            // shortening, two tool lines, "##~~", then "#~371" with the LIN lines, "##~~" and
            // "#~BIEG_END".
            GeoBend bend = new GeoBend();

            GeoFile.CheckLine(reader, "#~37");

            string line = reader.ReadLine();
            string[] values = line.Split(' ');
            bend.Type = (BendingType)Enum.Parse(typeof(BendingType), values[0]);
            bend.Method = (BendingMethod)Enum.Parse(typeof(BendingMethod), values[1]);
            bend.Technique = (BendingTechnique)Enum.Parse(typeof(BendingTechnique), values[2]);

            line = reader.ReadLine();
            values = line.Split(' ');
            bend.BendAngle = double.Parse(values[0], CultureInfo.InvariantCulture);
            bend.PreBendAngle = double.Parse(values[1], CultureInfo.InvariantCulture);

            line = reader.ReadLine();
            values = line.Split(' ');
            bend.StartRadius = double.Parse(values[0], CultureInfo.InvariantCulture);
            bend.BendRadius = double.Parse(values[1], CultureInfo.InvariantCulture);

            line = reader.ReadLine();
            bend.Shortening = double.Parse(line, CultureInfo.InvariantCulture);

            // The tool names are taken as whole lines, so they may contain spaces, and an empty
            // line gives an empty name.
            bend.PistonTool = reader.ReadLine();
            bend.DieTool = reader.ReadLine();

            GeoFile.CheckLine(reader, "##~~");
            GeoFile.CheckLine(reader, "#~371");

            // PeekLine leaves the tag in place for GeoLine.CreateFromFile, which checks it again.
            // An empty line list is valid, and any other tag stops the loop and is then checked as
            // "##~~".
            while ((line = reader.PeekLine()).Equals("LIN", StringComparison.InvariantCulture))
            {
                bend.BendLines.Add(GeoLine.CreateFromFile(reader));
            }

            GeoFile.CheckLine(reader, "##~~");
            GeoFile.CheckLine(reader, "#~BIEG_END");

            return bend;
        }

        /// <summary>
        /// Mirrors CreateFromFile line by line; changing one without the other breaks reading a
        /// file back in.
        /// </summary>
        internal void Save(TextWriter writer)
        {
            writer.WriteLine("#~37");
            writer.WriteLine(string.Format("{0} {1} {2}", (int)this.Type, (int)this.Method, (int)this.Technique));
            writer.WriteLine(string.Format("{0} {1}", GeoFile.DoubleToString(this.BendAngle), GeoFile.DoubleToString(this.PreBendAngle)));
            writer.WriteLine(string.Format("{0} {1}", GeoFile.DoubleToString(this.StartRadius), GeoFile.DoubleToString(this.BendRadius)));
            writer.WriteLine(GeoFile.DoubleToString(this.Shortening));
            writer.WriteLine(this.PistonTool);
            writer.WriteLine(this.DieTool);
            writer.WriteLine("##~~");
            writer.WriteLine("#~371");

            foreach (var line in this.BendLines)
            {
                line.Save(writer);
            }

            writer.WriteLine("##~~");
            writer.WriteLine("#~BIEG_END");
        }
    }
}
