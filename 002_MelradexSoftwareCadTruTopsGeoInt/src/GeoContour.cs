namespace Melradex.Software.Cad.TruTopsGeoInterface
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using Melradex.Software.Cad.TruTopsGeoInterface.Internal;

    /// <summary>
    /// The class <see cref="GeoContour"/> provides the properties of a cad-element for <see cref="GeoFile"/>.
    /// </summary>
    public class GeoContour
    {
        /// <summary>
        /// Gives the owning file the job of allocating vertices and their ids; each Add method goes
        /// through it.
        /// </summary>
        internal delegate GeoVertex AddNewVertexDelegate(double x, double y, double z);

        private List<GeoContourEntity> elements = new List<GeoContourEntity>();

        /// <summary>
        /// The box is only updated by the Add methods; after reading, Min and Max come from the
        /// file and are not recomputed from the elements.
        /// </summary>
        private BoundingBox boundingBox = new BoundingBox();

        /// <summary>
        /// Initializes a new instance of the <see cref="GeoContour"/> class.
        /// </summary>
        public GeoContour()
        {
            this.Center = new GeoVector();

            // The default throws so that the Add methods cannot be used before the owner wires in
            // the vertex factory.
            this.AddNewVertex = (x, y, z) => { throw new InvalidOperationException("AddNewVertex is not set."); };
        }

        /// <summary>
        /// Gets or sets the information about an element in AutoDesk.
        /// </summary>
        public string Information { get; set; }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is closed.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is closed; otherwise, <c>false</c>.
        /// </value>
        public bool IsClosed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is outer contour.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is outer contour; otherwise, <c>false</c>.
        /// </value>
        public bool IsOuterContour { get; set; }

        /// <summary>
        /// Gets or sets the area.
        /// </summary>
        public double Area { get; set; }

        /// <summary>
        /// Gets the minimum vector of the bounding box.
        /// </summary>
        internal GeoVector Min
        {
            get { return this.boundingBox.Min; }
        }

        /// <summary>
        /// Gets the maximum vector of the bounding box.
        /// </summary>
        internal GeoVector Max
        {
            get { return this.boundingBox.Max; }
        }

        /// <summary>
        /// Gets or sets the center vector.
        /// </summary>
        internal GeoVector Center { get; set; }

        /// <summary>
        /// Gets the elements (line, arcs, etc.) of the <see cref="GeoContour"/>.
        /// </summary>
        /// <value>
        /// The elements.
        /// </value>
        public IList<GeoContourEntity> Elements
        {
            get { return this.elements; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is clockwise.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is clockwise; otherwise, <c>false</c>.
        /// </value>
        public bool IsClockwise { get; set; }

        /// <summary>
        /// Gets or sets the number of inner contours.
        /// </summary>
        internal int NumberOfInnerContours { get; set; }

        internal int FatherContourId { get; set; }

        internal AddNewVertexDelegate AddNewVertex { get; set; }

        /// <summary>
        /// Adds a line to the current instance.
        /// </summary>
        /// <param name="startX">The start x coordinate.</param>
        /// <param name="startY">The start y coordinate.</param>
        /// <param name="startZ">The start z coordinate.</param>
        /// <param name="endX">The end x coordinate.</param>
        /// <param name="endY">The end y coordinate.</param>
        /// <param name="endZ">The end z coordinate.</param>
        /// <param name="color">The color of the arc.</param>
        /// <param name="lineType">Type of the line.</param>
        /// <param name="attributes">The attributes.</param>
        /// <remarks>
        /// The attributes are stored as element ids in the line. The corresponding attributes must be added using <see cref="GeoFile.AddAttribute"/>.
        /// </remarks>
        public void AddLine(double startX, double startY, double startZ, double endX, double endY, double endZ, GeoEntity.GeoColor color = GeoEntity.GeoColor.White, GeoContourEntity.GeoLineType lineType = GeoContourEntity.GeoLineType.Solid, IList<int> attributes = null)
        {
            GeoVertex start = this.AddNewVertex(startX, startY, startZ);
            GeoVertex end = this.AddNewVertex(endX, endY, endZ);
            attributes = attributes ?? new List<int>();

            GeoLine line = new GeoLine()
            {
                StartPointId = start.Id,
                EndPointId = end.Id,
                LineType = lineType,
                Color = color
            };

            foreach (var att in attributes)
            {
                line.AttributeIds.Add(att);
            }

            this.Elements.Add(line);

            // add x/y to bounding box
            this.boundingBox.UpdateForLine(start, end);
        }

        /// <summary>
        /// Adds a arc the the current instance.
        /// </summary>
        /// <param name="startX">The start x coordinate.</param>
        /// <param name="startY">The start y coordinate.</param>
        /// <param name="startZ">The start z coordinate.</param>
        /// <param name="endX">The end x coordinate.</param>
        /// <param name="endY">The end y coordinate.</param>
        /// <param name="endZ">The end z coordinate.</param>
        /// <param name="centerX">The center x coordinate.</param>
        /// <param name="centerY">The center y coordinate.</param>
        /// <param name="centerZ">The center z coordinate.</param>
        /// <param name="isClockwise">if set to <c>true</c> [is clockwise].</param>
        /// <param name="color">The color of the arc.</param>
        /// <param name="lineType">Type of the line.</param>
        /// <param name="attributes">The attributes.</param>
        /// <remarks>
        /// The attributes are stored as element ids in the line. The corresponding attributes must be added using <see cref="GeoFile.AddAttribute"/>.
        /// </remarks>
        public void AddArc(double startX, double startY, double startZ, double endX, double endY, double endZ, double centerX, double centerY, double centerZ, bool isClockwise, GeoEntity.GeoColor color = GeoEntity.GeoColor.White, GeoContourEntity.GeoLineType lineType = GeoContourEntity.GeoLineType.Solid, IList<int> attributes = null)
        {
            GeoVertex start = this.AddNewVertex(startX, startY, startZ);
            GeoVertex end = this.AddNewVertex(endX, endY, endZ);
            // Start, end and center are always added as three new vertices, even when they
            // coincide.
            GeoVertex center = this.AddNewVertex(centerX, centerY, centerZ);
            attributes = attributes ?? new List<int>();

            GeoArc arc = new GeoArc()
            {
                StartPointId = start.Id,
                EndPointId = end.Id,
                CenterPointId = center.Id,
                IsClockwise = isClockwise,
                LineType = lineType,
                Color = color
            };

            foreach (var att in attributes)
            {
                arc.AttributeIds.Add(att);
            }

            this.Elements.Add(arc);

            // add x/y to bounding box
            this.boundingBox.UpdateForArc(start, end, center, isClockwise);
        }

        /// <summary>
        /// Adds a circle the the current instance.
        /// </summary>
        /// <param name="centerX">The center x coordinate.</param>
        /// <param name="centerY">The center y coordinate.</param>
        /// <param name="centerZ">The center z coordinate.</param>
        /// <param name="radius">The radius.</param>
        /// <param name="color">The color of the arc.</param>
        /// <param name="lineType">Type of the line.</param>
        /// <param name="attributes">The attributes.</param>
        /// <remarks>
        /// The attributes are stored as element ids in the line. The corresponding attributes must be added using <see cref="GeoFile.AddAttribute"/>.
        /// </remarks>
        public void AddCircle(double centerX, double centerY, double centerZ, double radius, GeoEntity.GeoColor color = GeoEntity.GeoColor.White, GeoContourEntity.GeoLineType lineType = GeoContourEntity.GeoLineType.Solid, IList<int> attributes = null)
        {
            GeoVertex center = this.AddNewVertex(centerX, centerY, centerZ);
            attributes = attributes ?? new List<int>();

            GeoCircle circle = new GeoCircle()
            {
                CenterPointId = center.Id,
                Radius = radius,
                LineType = lineType,
                Color = color
            };

            foreach (var att in attributes)
            {
                circle.AttributeIds.Add(att);
            }

            this.Elements.Add(circle);

            // A circle widens the box by its center plus and minus the radius, not by any stored
            // end points.
            this.boundingBox.UpdateForCircle(center, radius);
        }

        /// <summary>
        /// Reads a contour header with fixed line positions, then either an element section "#~331"
        /// or a direct "#~KONT_END".
        /// </summary>
        internal static GeoContour CreateFromFile(PeekableTextReader reader)
        {
            GeoContour contour = new GeoContour();

            GeoFile.CheckLine(reader, "#~33");

            contour.Information = reader.ReadLine();

            string line = reader.ReadLine();
            string[] values = line.Split(' ');
            contour.Id = int.Parse(values[0]);
            // "24" is the only value that marks a closed contour; Save writes "25" for an open
            // one.
            contour.IsClosed = values[1].Equals("24", StringComparison.InvariantCulture);
            // "0" marks an outer contour and anything else an inner one; Save writes "1" for
            // inner.
            contour.IsOuterContour = values[2].Equals("0", StringComparison.InvariantCulture);

            line = reader.ReadLine();
            // The count is kept as read and written back by Save.
            contour.NumberOfInnerContours = int.Parse(line);

            line = reader.ReadLine();
            // The orientation is a normal vector, and only the exact text "0 0 -1" means
            // clockwise. Different spacing or a form like "-1.0" reads as counter-clockwise.
            contour.IsClockwise = line.Equals("0 0 -1", StringComparison.InvariantCulture);

            contour.boundingBox.Min = GeoVector.Create(reader.ReadLine());
            contour.boundingBox.Max = GeoVector.Create(reader.ReadLine());
            contour.Center = GeoVector.Create(reader.ReadLine());

            line = reader.ReadLine();
            contour.Area = double.Parse(line, CultureInfo.InvariantCulture);

            line = reader.ReadLine();
            contour.FatherContourId = int.Parse(line);

            GeoFile.CheckLine(reader, "##~~");

            line = reader.ReadLine();
            switch (line)
            {
                case "#~331":
                    // Peeking leaves each tag for the element parser, which consumes it. An
                    // unknown tag throws, and an end of input makes Equals fail on null.
                    while (!(line = reader.PeekLine()).Equals("##~~", StringComparison.InvariantCulture))
                    {
                        switch (line)
                        {
                            case "LIN":
                                contour.Elements.Add(GeoLine.CreateFromFile(reader));
                                break;
                            case "ARC":
                                contour.Elements.Add(GeoArc.CreateFromFile(reader));
                                break;
                            case "CIR":
                                contour.Elements.Add(GeoCircle.CreateFromFile(reader));
                                break;
                            default:
                                throw new NotSupportedException(string.Format("'{0}' unsupported element type", line));
                        }
                    }

                    GeoFile.CheckLine(reader, "##~~");

                    // After the element section comes either an optional "#~339" block that is
                    // skipped, or "#~KONT_END".
                    CheckSection339(reader);
                    break;
                case "#~KONT_END":
                    break;
                default:
                    throw new InvalidOperationException(string.Format("Line is '{0}' and not '#~331' or '#~KONT_END'", line));
            }

            return contour;
        }

        internal void Save(TextWriter writer)
        {
            writer.WriteLine("#~33");
            writer.WriteLine(this.Information);
            writer.WriteLine(string.Format("{0} {1} {2}", this.Id, this.IsClosed ? "24" : "25", this.IsOuterContour ? "0" : "1"));
            // The count is the one read from the file, or the one GeoFile.Save set.
            writer.WriteLine(this.NumberOfInnerContours);
            writer.WriteLine(this.IsClockwise ? "0 0 -1" : "0 0 1");

            writer.WriteLine(this.Min.ToString());
            writer.WriteLine(this.Max.ToString());
            writer.WriteLine(this.Center.ToString());
            writer.WriteLine(GeoFile.DoubleToString(this.Area));
            writer.WriteLine(this.FatherContourId);
            writer.WriteLine("##~~");

            // The "#~331" section is always written, even with no elements, and a "#~339" block is
            // never written back.
            writer.WriteLine("#~331");
            foreach (var e in this.Elements)
            {
                e.Save(writer);
            }

            writer.WriteLine("##~~");
            writer.WriteLine("#~KONT_END");
        }

        /// <summary>
        /// Skips the contents of a "#~339" block without parsing them, then expects "#~KONT_END".
        /// </summary>
        private static void CheckSection339(TextReader reader)
        {
            string line = reader.ReadLine();
            switch (line)
            {
                case "#~339":
                    do
                    {
                        line = reader.ReadLine();
                    } 
                    while (line != null && !line.Equals("##~~", StringComparison.InvariantCulture));

                    // End of input inside the block throws, so a truncated contour is not
                    // accepted.
                    if (line == null)
                    {
                        throw new InvalidOperationException("Line is 'null' and not '##~~'");
                    }

                    GeoFile.CheckLine(reader, "#~KONT_END");
                    break;
                case "#~KONT_END":
                    break;
                default:
                    throw new InvalidOperationException(string.Format("Line is '{0}' and not '#~339' or '#~KONT_END'", line));
            }
        }
    }
}
