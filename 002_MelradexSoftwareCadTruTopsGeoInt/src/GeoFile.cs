/*
 * Loads, edits and saves a line-based CAD drawing split into marked sections. Create reads the
 * header and the #~31 vertex section, then picks a reader for each peeked marker line: #~36
 * attributes, #~39 contour attributes or #~32 single entities. A #~33 line hands the rest of the
 * input to the contour and bend reader. Entities refer to vertices by id, and the Add methods that
 * place geometry get those vertices from AddNewVertex, which reuses a vertex when coordinates
 * round to the same Header.Accuracy step; contours and bends receive that method as a delegate.
 * Save updates the header from the contours before it writes the sections in a fixed order.
 */
namespace Melradex.Software.Cad.TruTopsGeoInterface {
	using System;
	using System.IO;
	using System.Linq;
	using System.Collections.Generic;
	using System.Windows;
	using Melradex.Software.Cad.TruTopsGeoInterface.Internal;

	public class GeoFile {
		/// <summary>
		/// Vertices by id; entities store only these ids, and SavePoints writes the vertices by
		/// ascending id.
		/// </summary>
		readonly Dictionary<int, GeoVertex> vertices = new Dictionary<int, GeoVertex>();
		/// <summary>
		/// Maps the rounded coordinate key built in AddNewVertex to its vertex; only AddNewVertex
		/// fills it, so vertices read by ReadSection31 are not found by coordinate.
		/// </summary>
		readonly Dictionary<string, GeoVertex> coordinatesToPointMap = new Dictionary<string, GeoVertex>();
		/// <summary>
		/// Every ATT record of #~36; AddNewToolAttribute counts its keys when picking new ids but
		/// adds only to toolAttributes.
		/// </summary>
		readonly Dictionary<int, GeoAttribute> attributes = new Dictionary<int, GeoAttribute>();
		readonly Dictionary<int, GeoToolAttribute> toolAttributes = new Dictionary<int, GeoToolAttribute>();
		readonly Dictionary<int, GeoContourAttribute> contourAttributes = new Dictionary<int, GeoContourAttribute>();
		readonly Dictionary<int, GeoContour> contours = new Dictionary<int, GeoContour>();
		readonly List<GeoEntity> singleEntities = new List<GeoEntity>();
		readonly List<GeoBend> bends = new List<GeoBend>();

		readonly List<string> customSpecifications = new List<string>();

		public IDictionary<int, GeoToolAttribute> ToolAttributes => this.toolAttributes;

		public IDictionary<int, GeoContour> Contours => this.contours;

		public IList<GeoEntity> SingleEntities => this.singleEntities;

		public IList<GeoBend> Bends => this.bends;

		public GeoHeader Header { get; set; }

		/// <summary>
		/// PeekLine reads ahead and keeps the line buffered, so the CheckLine at the start of each
		/// section reader consumes the marker line the loop has just peeked. Disposing the
		/// PeekableTextReader also disposes the given reader.
		/// </summary>
		public static GeoFile Create(TextReader reader) {
			var geoFile = new GeoFile();
			using (var peekableReader = new PeekableTextReader(reader)) {
				geoFile.ReadHeader(peekableReader);
				geoFile.ReadSection31(peekableReader);
				var isEof = false;
				// Sections #~36, #~39 and #~32 may come in any order and may repeat; input that
				// ends before #~33 peeks null, which reaches the default case and throws.
				while (!isEof) {
					var currentLine = peekableReader.PeekLine();
					switch (currentLine) {
						case "#~36":
							geoFile.ReadSection36(peekableReader);
							break;
						case "#~39":
							geoFile.ReadSection39(peekableReader);
							break;
						case "#~32":
							geoFile.ReadSection32(peekableReader);
							break;
						case "#~33":
							geoFile.ReadSection33_37(peekableReader);
							isEof = true;
							break;
						default:
							throw new InvalidOperationException(string.Format("Unexpexted line {0}", currentLine));
					}
				}
				return geoFile;
			}
		}

		/// <summary>
		/// Windows-1252 matches the encoding Save writes; disposing the StreamReader also disposes
		/// the stream.
		/// </summary>
		public static GeoFile Create(MemoryStream stream) {
			using (var reader = new StreamReader(stream, System.Text.Encoding.GetEncoding("Windows-1252"))) {
				return Create(reader);
			}
		}

		public static GeoFile Create(string fullFileName) {
			using (var reader = new StreamReader(fullFileName, System.Text.Encoding.GetEncoding("Windows-1252"))) {
				return Create(reader);
			}
		}

		/// <summary>
		/// Needs at least one contour and exactly one outer contour, otherwise Contours.Min or
		/// SetContourParents throws before the file is opened. The header is written after the box,
		/// the contour count and the parents are set, so it carries those values.
		/// </summary>
		public void Save(string fullFileName) {
			this.UpdateBoundingBoxWithContours();
			this.Header.NumberOfContours = this.Contours.Count;
			this.SetContourParents();

			using (var writer = new StreamWriter(fullFileName, false, System.Text.Encoding.GetEncoding("Windows-1252"))) {
				this.Header.Save(writer);
				this.SavePoints(writer);
				this.SaveSingleElements(writer);
				this.SaveContours(writer);
				this.SaveBends(writer);
				writer.WriteLine("#~END");
				writer.WriteLine("#~EOF");
			}
		}

		/// <summary>
		/// Only widens the header box: each bound becomes the more extreme of its current value and
		/// the contours' bound, so a box min X of 0 and a contour min X of -5 give -5.
		/// </summary>
		void UpdateBoundingBoxWithContours() {
			this.Header.BoundingBox.Min.X = Math.Min(this.Header.BoundingBox.Min.X, this.Contours.Min(delegate(KeyValuePair<int, GeoContour> contour) {return contour.Value.Min.X;}));
			this.Header.BoundingBox.Min.Y = Math.Min(this.Header.BoundingBox.Min.Y, this.Contours.Min(delegate(KeyValuePair<int, GeoContour> contour) {return contour.Value.Min.Y;}));
			this.Header.BoundingBox.Min.Z = Math.Min(this.Header.BoundingBox.Min.Z, this.Contours.Min(delegate(KeyValuePair<int, GeoContour> contour) {return contour.Value.Min.Z;}));
			this.Header.BoundingBox.Max.X = Math.Max(this.Header.BoundingBox.Max.X, this.Contours.Max(delegate(KeyValuePair<int, GeoContour> contour) {return contour.Value.Max.X;}));
			this.Header.BoundingBox.Max.Y = Math.Max(this.Header.BoundingBox.Max.Y, this.Contours.Max(delegate(KeyValuePair<int, GeoContour> contour) {return contour.Value.Max.Y;}));
			this.Header.BoundingBox.Max.Z = Math.Max(this.Header.BoundingBox.Max.Z, this.Contours.Max(delegate(KeyValuePair<int, GeoContour> contour) {return contour.Value.Max.Z;}));
		}

		/// <summary>
		/// Flattens nesting to one level: the outer contour gets father id 0 and the number of all
		/// other contours, and each other contour gets the outer id as father and zero inner
		/// contours. With three contours and outer id 2, contour 2 gets 0 and 2, and the others get
		/// 2 and 0.
		/// </summary>
		void SetContourParents() {
			var outerContours = this.Contours.Where(delegate(KeyValuePair<int, GeoContour> contourPair) {return contourPair.Value.IsOuterContour;});
			if (outerContours.Count() == 1) {
				var contour = outerContours.First().Value;
				var innerContours = this.Contours.Where(delegate(KeyValuePair<int, GeoContour> contourPair) {return !contourPair.Value.IsOuterContour;});
				contour.FatherContourId = 0;
				contour.NumberOfInnerContours = innerContours.Count();

				foreach (var innerContour in innerContours) {
					innerContour.Value.FatherContourId = contour.Id;
					innerContour.Value.NumberOfInnerContours = 0;
				}
			} else {
				throw new InvalidOperationException("Exact 1 outer contour expected.");
			}
		}

		void SavePoints(TextWriter writer) {
			var sortedVertices = this.vertices.Values.ToList();
			sortedVertices = sortedVertices.OrderBy(point => point.Id).ToList();
			writer.WriteLine("#~31");
			foreach (var vertice in sortedVertices) {
				vertice.Save(writer);
			}
			writer.WriteLine("##~~");
		}

		void SaveSingleElements(TextWriter writer) {
			writer.WriteLine("#~32");
			foreach (var element in this.SingleEntities) {
				element.Save(writer);
			}
			writer.WriteLine("##~~");
		}

		void ReadHeader(PeekableTextReader reader) {
			this.Header = GeoHeader.CreateFromFile(reader);
		}

		void SaveContours(TextWriter writer) {
			foreach (var contour in this.Contours.Values) {
				contour.Save(writer);
			}
		}

		void SaveBends(TextWriter writer) {
			foreach (var bend in this.Bends) {
				bend.Save(writer);
			}
		}

		/// <summary>
		/// Each record whose first line is P is one vertex; a missing #~31 or ##~~ makes CheckLine
		/// throw, and a repeated vertex id makes Dictionary.Add throw.
		/// </summary>
		void ReadSection31(PeekableTextReader reader) {
			CheckLine(reader, "#~31");
			while (reader.PeekLine().Equals("P", StringComparison.InvariantCulture)) {
				var point = GeoVertex.CreateFromFile(reader);
				this.vertices.Add(point.Id, point);
			}
			CheckLine(reader, "##~~");
		}

		void ReadSection36(PeekableTextReader reader) {
			CheckLine(reader, "#~36");
			while (reader.PeekLine().Equals("ATT", StringComparison.InvariantCulture)) {
				var att = GeoAttribute.CreateFromFile(reader);
				this.attributes.Add(att.Id, att);
				// Tool attributes go into both maps, so after loading toolAttributes is a subset
				// of attributes.
				var toolAttr = att as GeoToolAttribute;
				if (toolAttr != null) {
					this.toolAttributes.Add(toolAttr.Id, toolAttr);
				}
			}
			CheckLine(reader, "#~ATTRIBUTE_END");
		}

		void ReadSection39(PeekableTextReader reader) {
			CheckLine(reader, "#~39");
			while (reader.PeekLine().Equals("CATT", StringComparison.InvariantCulture)) {
				var att = GeoContourAttribute.CreateFromFile(reader);
				this.contourAttributes.Add(att.Id, att);
			}
			CheckLine(reader, "#~CONTOUR_ATTRIBUTE_END");
		}

		// #~32 sectiom, all single point or elements not part of a contour
		void ReadSection32(PeekableTextReader reader) {
			CheckLine(reader, "#~32");
			string currentLine;
			// Loops until a peeked ##~~; the tag picks the entity reader, and any other tag
			// throws.
			while(!(currentLine = reader.PeekLine()).Equals("##~~", StringComparison.InvariantCulture)) {
				GeoPoint point;
				switch (currentLine) {
				// Points leave the switch through break and are added below it; the other tags add
				// and continue, so each pass appends one entity.
				case "PKT":
						point = GeoPoint.CreateFromFile(reader);
					break;
				case "LIN":
					this.singleEntities.Add(GeoLine.CreateFromFile(reader));
					continue;
				case "ARC":
					this.singleEntities.Add(GeoArc.CreateFromFile(reader));
					continue;
				case "CIR":
					this.singleEntities.Add(GeoCircle.CreateFromFile(reader));
					continue;
				case "TXT":
					this.singleEntities.Add(GeoText.CreateFromFile(reader));
					continue;
				default:
					throw new InvalidOperationException(string.Format("'{0}' unsupported element type", currentLine));
				}
				this.singleEntities.Add(point);
			}
			CheckLine(reader, "##~~");
		}

		// #~33 elements of sections 33 and 37, the complete contour stuff
		void ReadSection33_37(PeekableTextReader reader) {
			// Create has already peeked the #~33 line into the buffer. Peeking again would return
			// the line after it, because PeekLine always reads a new line from the underlying
			// reader, so the first pass uses the known value and only later passes peek.
			string currentLine = "#~33";
			bool isFirstLine = true;
			// Contours and bends may alternate; the loop stops at a peeked #~END, which stays
			// unread.
			while (isFirstLine || !(currentLine = reader.PeekLine()).Equals("#~END", StringComparison.InvariantCulture)) {
				isFirstLine = false;
				switch (currentLine) {
				case "#~33":
					GeoContour contour = GeoContour.CreateFromFile(reader);
					this.contours.Add(contour.Id, contour);
					break;
				case "#~37":
					GeoBend bend = GeoBend.CreateFromFile(reader);
					this.bends.Add(bend);
					break;
				default:
					throw new InvalidOperationException(string.Format("'{0}' unsupported element type", currentLine));
				}
			}
		}						

		/// <summary>
		/// Consumes one line and throws when it differs from expectedValue; at end of input
		/// ReadLine returns null and the Equals call throws NullReferenceException instead.
		/// </summary>
		internal static void CheckLine(TextReader reader, string expectedValue) {
			var nextLine = reader.ReadLine();
			if (!nextLine.Equals(expectedValue, System.StringComparison.InvariantCulture)) {
				throw new InvalidOperationException(string.Format("Line is '{0}' and not '{1}'", nextLine, expectedValue));
			}
		}

		/// <summary>
		/// Ten fixed decimals with a dot in any culture: 1.5 becomes 1.5000000000.
		/// </summary>
		internal static string DoubleToString(double number) {
			return number.ToString("0.0000000000", System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The id is the largest contour key plus one, or 1 when there are none, so keys 1 and 4
		/// give 5. The contour gets AddNewVertex so its vertices join this file's table.
		/// </summary>
		public GeoContour AddNewContour() {
			// uniqe across all elements of a drawing
			int newId = 1;
			if(this.Contours.Count > 0) {
				newId = this.Contours.Keys.Max() + 1;
			}
			var newElement = new GeoContour() { Id = newId };
			newElement.AddNewVertex = AddNewVertex;
			this.Contours.Add(newElement.Id, newElement);
			return newElement;
		}

		public GeoBend AddNewBend(double bendAngle, double bendRadius, double shortening, string pistonTool, string dieTool,
							double preBendAngle, double startRadius, GeoBend.BendingMethod method,
							GeoBend.BendingTechnique technique, GeoBend.BendingType bendType) {
			var newElement = new GeoBend() {
				BendAngle = bendAngle,
				BendRadius = bendRadius,
				PistonTool = pistonTool,
				DieTool = dieTool,
				Method = method,
				PreBendAngle = preBendAngle,
				Shortening = shortening,
				StartRadius = startRadius,
				Technique = technique,
				Type = bendType
			};
			newElement.AddNewVertex = AddNewVertex;
			this.Bends.Add(newElement);
			return newElement;
		}

		public GeoPoint AddNewPoint(double x, double y, double z = 0, GeoEntity.GeoColor color = GeoEntity.GeoColor.Cyan, GeoPoint.Symbol symbol = GeoPoint.Symbol.Star) {
			var vertex = AddNewVertex(x, y, z);
			var newElement = new GeoPoint() {
				RefPointId = vertex.Id,
				Color = color,
				MarkerSymbol = symbol
			};
			this.SingleEntities.Add(newElement);
			return newElement;
		}

		public GeoText AddNewText(string text, double x, double y, double z = 0, GeoEntity.GeoColor color = GeoEntity.GeoColor.White,
						GeoText.TextFont textFont = GeoText.TextFont.Iso, double characterHeight = 3.75d, double textAngle = 0d,
						double characterRatio = 1d, double characterAngle = 0d, double lineSpacing = 1.2d,
						GeoText.TextAlignment alignment = GeoText.TextAlignment.LowerLeft,
						GeoText.TextFlowDirection flowDirection = GeoText.TextFlowDirection.FromLeftToRight) {
			var vertex = AddNewVertex(x, y, z);
			var newElement = new GeoText() {
				Color = color,
				Font = textFont,
				RefPointId = vertex.Id,
				CharacterHeight = characterHeight,
				CharacterRatio = characterRatio,
				CharacterAngle = characterAngle,
				LineSpacing = lineSpacing,
				TextAngle = textAngle,
				Alignment = alignment,
				FlowDirection = flowDirection,
				Text = text
			};
			this.SingleEntities.Add(newElement);
			return newElement;
		}

		public GeoToolAttribute AddNewToolAttribute(string toolId, string toolType,
						double param1, double param2, double param3, double param4, double param5, double param6,
						double x, double y, double z, double alignment, string unknown = null) {
			// uniqe across all elements of a drawing, so the ids of the other attributes count too
			int newId = 1;
			if(this.ToolAttributes.Count > 0 || this.attributes.Count > 0) {
				// With attribute ids 1, 2 and 5, where 5 is also a tool attribute, the new id is
				// 6.
				newId = this.ToolAttributes.Keys.Concat(this.attributes.Keys).Max() + 1;
			}
			var newElement = new GeoToolAttribute() {
				Id = newId,
				ToolId = toolId,
				ToolType = toolType,
				Param1 = param1,
				Param2 = param2,
				Param3 = param3,
				Param4 = param4,
				Param5 = param5,
				Param6 = param6,
				X = x,
				Y = y,
				Z = z,
				Alignment = alignment,
				Unknown = unknown == null ? string.Empty : unknown
			};
			this.ToolAttributes.Add(newElement.Id, newElement);
			// If the attribute is saved, and not loaded with a #~36 section, it will not be visible in TTS
			// Sorround it with new points
			AddNewPoint(x, y, z, color: GeoEntity.GeoColor.Red, symbol: GeoPoint.Symbol.Star).AttributeIds.Add(newElement.Id);
			return newElement;
		}

		public void AddLine(double startX, double startY, double startZ, double endX, double endY, double endZ,
			GeoEntity.GeoColor color = GeoEntity.GeoColor.White, GeoContourEntity.GeoLineType lineType = GeoContourEntity.GeoLineType.Solid,
			IList<int> attributes = null) {
			var startPoint = AddNewVertex(startX, startY, startZ);
			var endPoint = AddNewVertex(endX, endY, endZ);
			// The ids are copied into the line, so later changes to the caller's list do not reach
			// it; null means no attributes.
			attributes = attributes ?? new List<int>();
			var newElement = new GeoLine() {
				StartPointId = startPoint.Id, EndPointId = endPoint.Id,
				LineType = lineType, Color = color
			};
			foreach (var attr in attributes) {
				newElement.AttributeIds.Add(attr);
			}
			this.SingleEntities.Add(newElement);
			this.Header.BoundingBox.UpdateForLine(startPoint, endPoint);
		}

		public void AddArc(double startX, double startY, double startZ, double endX, double endY, double endZ,
					double centerX, double centerY, double centerZ, bool isClockwise, GeoEntity.GeoColor color = GeoEntity.GeoColor.White,
					GeoContourEntity.GeoLineType lineType = GeoContourEntity.GeoLineType.Solid, IList<int> attributes = null) {
			var startPoint = AddNewVertex(startX, startY, startZ);
			var endPoint = AddNewVertex(endX, endY, endZ);
			var centerPoint = AddNewVertex(centerX, centerY, centerZ);
			attributes = attributes ?? new List<int>();
			var newElement = new GeoArc() {
				StartPointId = startPoint.Id, EndPointId = endPoint.Id,
				CenterPointId = centerPoint.Id,
				IsClockwise = isClockwise,
				LineType = lineType, Color = color
			};
			foreach (var attr in attributes) {
				newElement.AttributeIds.Add(attr);
			}
			this.SingleEntities.Add(newElement);
			// Arcs can bulge past their end points, so this update also takes in the axis extremes
			// the arc sweeps.
			this.Header.BoundingBox.UpdateForArc(startPoint, endPoint, centerPoint, isClockwise);
		}

		public void AddCircle(double centerX, double centerY, double centerZ, double radius, GeoEntity.GeoColor color = GeoEntity.GeoColor.White,
					GeoContourEntity.GeoLineType lineType = GeoContourEntity.GeoLineType.Solid, IList<int> attributes = null) {
			var centerPoint = AddNewVertex(centerX, centerY, centerZ);
			attributes = attributes ?? new List<int>();
			var newElement = new GeoCircle() {
				CenterPointId = centerPoint.Id,
				Radius = radius,
				LineType = lineType, Color = color
			};
			foreach (var attr in attributes) {
				newElement.AttributeIds.Add(attr);
			}
			this.SingleEntities.Add(newElement);
			// X and Y widen by the radius around the center; Z takes only the center.
			this.Header.BoundingBox.UpdateForCircle(centerPoint, radius);
		}

		public GeoVertex GetVertex(int vertexId) {
			return this.vertices[vertexId];
		}

		/// <summary>
		/// Coordinates that round to the same Header.Accuracy step return one vertex, which keeps
		/// the values of the first call. With Accuracy 0.001, x 1.0004 and then x 1.0003 both round
		/// to 1.0, so the second call gets the vertex with X 1.0004.
		/// </summary>
		internal GeoVertex AddNewVertex(double x, double y, double z = 0) {
			GeoVertex vertex;
			// Each part has exactly ten decimals, so joining the parts without a separator keeps
			// the values apart: 1, 2, 0 give 1.00000000002.00000000000.0000000000.
			var coordinatesString = this.DoubleRoundedToString(x) + this.DoubleRoundedToString(y) + this.DoubleRoundedToString(z);
			if (!this.coordinatesToPointMap.TryGetValue(coordinatesString, out vertex)) {
				int newId = 1;
				if(this.vertices.Count > 0) {
					// New ids go above the largest id present, loaded ones included, so they
					// cannot collide.
					newId = this.vertices.Keys.Max() + 1;
				}
				vertex = new GeoVertex() {X = x, Y = y, Z = z, Id = newId};
				this.vertices.Add(vertex.Id, vertex);
				this.coordinatesToPointMap.Add(coordinatesString, vertex);
			}
			return vertex;
		}

		internal string DoubleRoundedToString(double number) {
			// Snaps to the nearest multiple of Accuracy; Math.Round sends exact halves to the even
			// neighbour.
			number = Math.Round(number / this.Header.Accuracy) * this.Header.Accuracy;
			return number.ToString("0.0000000000", System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
