/*
 * Checks GeoFile, which reads and writes the line-based geo drawing format, against a sample file
 * in the test output's data folder and against drawings built through its Add methods. Reading is
 * compared across a path, a TextReader and a Stream, and writing is checked by saving to a
 * temporary file and reading it back. Build constructs one shared drawing. SaveAndReadLines
 * returns the saved text line by line. SampleWith patches the sample to make malformed inputs.
 * Describe reduces a drawing to a string so two GeoFile instances can be compared as a whole.
 */
namespace Melradex.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Melradex.Software.Cad.TruTopsGeoInterface;
    using Xunit;

    public class GeoFileTests
    {
        /// <summary>
        /// Internal so that GeoInformationTests loads the same sample file.
        /// </summary>
        internal static readonly string SamplePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "sample.geo");

        /// <summary>
        /// The sample and every saved file are read with this code page, so that non-ASCII text
        /// such as the ü in the customer name comes through intact.
        /// </summary>
        static readonly Encoding Windows1252 = Encoding.GetEncoding("Windows-1252");

        [Fact]
        public void CreateReadsEverySectionFromPathReaderAndStream()
        {
            var file = GeoFile.Create(SamplePath);

            Assert.Equal("Müller", file.Header.Customer);
            Assert.Equal("7", file.Header.Revision);
            // Accuracy and thickness are kept as read, unrounded; rounding for display happens
            // only in GeoInformation.
            Assert.Equal(0.001, file.Header.Accuracy);
            Assert.Equal(2.5004, file.Header.Thickness);
            Assert.Equal(2, file.Header.NumberOfContours);
            Assert.Equal(new[] { "ANSI_CODEPAGE@1252", "MAT@St37", "AUFTR@4711" }, file.Header.CustomSpecifications);
            // Vertex ids index the file's shared vertex table; id 16 is a vertex of the sample
            // whose Y is 25.
            Assert.Equal(25, file.GetVertex(16).Y);

            var tool = Assert.Single(file.ToolAttributes).Value;
            // Unknown holds the tool block's trailing "x" line; the malformed-file theory removes
            // that line and expects the read to fail.
            Assert.Equal(new object[] { 1, "T-100", "RND", 10.0, 50.0, 25.0, 90.0, "x" },
                new object[] { tool.Id, tool.ToolId, tool.ToolType, tool.Param1, tool.X, tool.Y, tool.Alignment, tool.Unknown });

            // Single entities keep the order in which the file lists them.
            Assert.Equal(new[] { "GeoPoint", "GeoLine", "GeoArc", "GeoCircle", "GeoText" }, file.SingleEntities.Select(e => e.GetType().Name));
            var point = (GeoPoint)file.SingleEntities[0];
            Assert.Equal(GeoPoint.Symbol.Star, point.MarkerSymbol);
            Assert.Equal(new[] { 1 }, point.AttributeIds);
            Assert.True(((GeoArc)file.SingleEntities[2]).IsClockwise);
            Assert.Equal(3.0, ((GeoCircle)file.SingleEntities[3]).Radius);
            Assert.Equal("First row" + Environment.NewLine + "Second row", ((GeoText)file.SingleEntities[4]).Text);

            Assert.True(file.Contours[1].IsOuterContour && file.Contours[1].IsClosed);
            Assert.Equal(6, file.Contours[1].Elements.Count);
            Assert.False(file.Contours[2].IsOuterContour);
            Assert.True(file.Contours[2].IsClockwise);
            Assert.Equal(new[] { 1 }, file.Contours[2].Elements[0].AttributeIds);

            var bend = Assert.Single(file.Bends);
            Assert.Equal(new object[] { 90.0, 2.0, "PUNCH1", "DIE1" }, new object[] { bend.BendAngle, bend.BendRadius, bend.PistonTool, bend.DieTool });
            Assert.Equal(GeoContourEntity.GeoLineType.Dashed, Assert.Single(bend.BendLines).LineType);

            // The description of the path-read file is the reference for the reader-based and
            // stream-based reads below.
            var expected = Describe(file);
            using (var reader = new StreamReader(SamplePath, Windows1252))
            {
                Assert.Equal(expected, Describe(GeoFile.Create(reader)));
            }

            Assert.Equal(expected, Describe(GeoFile.Create(new MemoryStream(File.ReadAllBytes(SamplePath)))));
        }

        [Fact]
        public void AddMethodsBuildADrawingWithSharedVertices()
        {
            var file = Build();

            var outer = file.Contours[1];
            Assert.Equal(new[] { 1, 2 }, file.Contours.Keys);
            Assert.Equal(new[] { "GeoLine", "GeoLine", "GeoArc", "GeoLine" }, outer.Elements.Select(e => e.GetType().Name));
            // The closing line ends where the first starts, within the accuracy.
            Assert.Equal(((GeoLine)outer.Elements[0]).StartPointId, ((GeoLine)outer.Elements[3]).EndPointId);
            // The shared vertex keeps the coordinates added first (0, 0), not the later (0.0004,
            // 0.0003).
            Assert.Equal(0.0, file.GetVertex(((GeoLine)outer.Elements[3]).EndPointId).X);
            Assert.Equal(5, ((GeoCircle)file.Contours[2].Elements.Single()).Radius);

            // AddNewBend with no line style given gives its bend line a solid line and the colour
            // green.
            var bendLine = file.Bends.Single().BendLines.Single();
            Assert.Equal(GeoContourEntity.GeoLineType.Solid, bendLine.LineType);
            Assert.Equal(GeoEntity.GeoColor.Green, bendLine.Color);

            var tool = file.ToolAttributes[1];
            Assert.Equal(new object[] { "T1", 3.0, 70.0, 20.0, 45.0 }, new object[] { tool.ToolId, tool.Param3, tool.X, tool.Y, tool.Alignment });
            // AddNewToolAttribute also adds a red star point at the tool's X and Y (70, 20),
            // tagged with the new attribute id 1. This is the second GeoPoint in the order
            // asserted below.
            var star = file.SingleEntities.OfType<GeoPoint>().Single(p => p.Color == GeoEntity.GeoColor.Red);
            Assert.Equal(GeoPoint.Symbol.Star, star.MarkerSymbol);
            Assert.Equal(new[] { 1 }, star.AttributeIds);
            Assert.Equal(20.0, file.GetVertex(star.RefPointId).Y);

            Assert.Equal(new[] { "GeoPoint", "GeoText", "GeoPoint", "GeoLine", "GeoArc", "GeoCircle" }, file.SingleEntities.Select(e => e.GetType().Name));
            Assert.Equal("Hi", file.SingleEntities.OfType<GeoText>().Single().Text);
        }

        [Fact]
        public void SaveWritesWhatCreateReadsBack()
        {
            var file = Build();
            // Appending a second row checks that multi-line text survives a save and a read.
            file.SingleEntities.OfType<GeoText>().Single().Text += Environment.NewLine + "there";
            // The temporary file is deleted in finally, so a failed assertion leaves no file
            // behind.
            var path = Path.GetTempFileName();
            try
            {
                file.Save(path);
                var read = GeoFile.Create(path);

                // Comparing descriptions rather than vertex ids lets the read file number its
                // vertices differently and still pass.
                Assert.Equal(Describe(file), Describe(read));
                Assert.Equal(2, read.Header.NumberOfContours);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void SaveWritesTheAreaWithAPointUnderACommaCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            // Under de-DE the decimal separator is a comma, so these assertions show that Save
            // formats numbers with a point whatever the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var lines = SaveAndReadLines(GeoFile.Create(SamplePath));

                // The area is written with ten decimals, once in the header and again twelve lines
                // after the "#~3" marker.
                Assert.Equal("4921.4600000000", lines[6]);
                Assert.Equal("4921.4600000000", lines[lines.IndexOf("#~3") + 12]);
            }
            finally
            {
                // The culture is restored in finally so later tests in the same thread are
                // unaffected.
                CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Each case replaces one snippet of the sample text and expects the read to fail with the
        /// given exception type. Structural mismatches throw InvalidOperationException; values the
        /// reader does not accept throw NotSupportedException.
        /// </summary>
        [Theory]
        [InlineData("#~36\r\nATT", "#~38\r\nATT", typeof(InvalidOperationException))]
        [InlineData("CIR\r\n6 0", "ELL\r\n6 0", typeof(InvalidOperationException))]
        [InlineData("#~331\r\nLIN", "#~331\r\nSPL", typeof(NotSupportedException))]
        [InlineData("#~37\r\n0 0 0", "#~38\r\n0 0 0", typeof(InvalidOperationException))]
        [InlineData("90.0\r\nx\r\n|~", "90.0\r\n|~", typeof(InvalidOperationException))]
        [InlineData("|~\r\n##~~\r\n#~36", "|~\r\n#~36", typeof(InvalidOperationException))]
        [InlineData("|~\r\n##~~\r\n#~33", "|~\r\n#~33", typeof(InvalidOperationException))]
        [InlineData("#~1\r\n1.03\r\n", "#~1\r\n1.02\r\n", typeof(NotSupportedException))]
        [InlineData("4921.46\r\n1\r\n0.001", "4921.46\r\n0\r\n0.001", typeof(NotSupportedException))]
        [InlineData("0.001\r\n0\r\n1\r\n##~~", "0.001\r\n1\r\n1\r\n##~~", typeof(NotSupportedException))]
        [InlineData("0.001\r\n0\r\n1\r\n##~~", "0.001\r\n0\r\n2\r\n##~~", typeof(NotSupportedException))]
        [InlineData("BRACKET01\r\n0.0000000000 0.0000000000 1.0000000000", "BRACKET01\r\n0.0000000000 0.0000000000 -1.0000000000", typeof(NotSupportedException))]
        [InlineData("1.0000000000 0.0000000000 0.0000000000 0.0000000000", "1.0000000000 0.0000000000 0.0000000000 5.0000000000", typeof(NotSupportedException))]
        [InlineData("4921.46\r\n2\r\n0\r\n0\r\n0\r\n0", "4921.46\r\n2\r\n1\r\n0\r\n0\r\n0", typeof(NotSupportedException))]
        [InlineData("4921.46\r\n2\r\n0\r\n0\r\n0\r\n0", "4921.46\r\n2\r\n0\r\n1\r\n0\r\n0", typeof(NotSupportedException))]
        [InlineData("4921.46\r\n2\r\n0\r\n0\r\n0\r\n0", "4921.46\r\n2\r\n0\r\n0\r\n1\r\n0", typeof(NotSupportedException))]
        [InlineData("4921.46\r\n2\r\n0\r\n0\r\n0\r\n0", "4921.46\r\n2\r\n0\r\n0\r\n0\r\n2", typeof(NotSupportedException))]
        public void CreateRejectsMalformedFiles(string find, string replacement, Type expected)
        {
            // A StringReader feeds the patched text to the TextReader overload without writing a
            // file.
            Assert.Throws(expected, () => GeoFile.Create(new StringReader(SampleWith(find, replacement))));
        }

        /// <summary>
        /// The first case replaces the text with itself, and the second drops the two lines before
        /// "##~~". Both must read mirror values of "0", the three custom specifications and both
        /// contours.
        /// </summary>
        [Theory]
        [InlineData("0\r\n0\r\n##~~\r\n#~30", "0", "0")]
        [InlineData("##~~\r\n#~30", "0", "0")]
        public void HeaderReadsWithAndWithoutMirrorLines(string tail, string mirrored, string mirrorIndex)
        {
            var file = GeoFile.Create(new StringReader(SampleWith("0\r\n0\r\n##~~\r\n#~30", tail)));

            Assert.Equal(mirrored, file.Header.IsMirrored);
            Assert.Equal(mirrorIndex, file.Header.MirrorIndex);
            Assert.Equal(3, file.Header.CustomSpecifications.Count);
            Assert.Equal(2, file.Contours.Count);
        }

        /// <summary>
        /// Covers no contours, two contours with no outer one, and two outer contours; Save must
        /// reject each.
        /// </summary>
        [Theory]
        [InlineData(0, 0)]
        [InlineData(2, 0)]
        [InlineData(2, 2)]
        public void SaveNeedsExactlyOneOuterContour(int contours, int outerContours)
        {
            var file = new GeoFile { Header = new GeoHeader() };
            for (int i = 0; i < contours; i++)
            {
                var contour = file.AddNewContour();
                contour.IsOuterContour = i < outerContours;
                contour.AddLine(0, 0, 0, 10, 10, 0);
            }

            // A fresh name in the temp folder, not GetTempFileName, so the file does not exist
            // beforehand and the final assertion shows Save wrote nothing before throwing.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".geo");
            Assert.Throws<InvalidOperationException>(() => file.Save(path));
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void SaveMakesEveryInnerContourAChildOfTheOuterOne()
        {
            var file = GeoFile.Create(SamplePath);
            var extra = file.AddNewContour();
            extra.AddCircle(60, 25, 0, 2);

            var lines = SaveAndReadLines(file);

            // Per contour block: the "#~33" line, information, id line, inner count, ..., father id.
            var blocks = lines.Select((line, index) => new { line, index }).Where(l => l.line == "#~33")
                .Select(l => lines[l.index + 2].Split(' ')[0] + ":" + lines[l.index + 3] + ":" + lines[l.index + 9]);
            // Contour 3 was added without being marked inner, yet it is saved as a child of the
            // outer contour 1, which now counts two inner contours; the outer contour's father is
            // 0.
            Assert.Equal(new[] { "1:2:0", "2:0:1", "3:0:1" }, blocks);
            // Ten lines before the "#~TTINFO_END" marker Save writes 3, the contour count after
            // the extra circle was added.
            Assert.Equal("3", lines[lines.IndexOf("#~TTINFO_END") - 10]);
        }

        /// <summary>
        /// The arc lies on a circle of radius 10 about (100, 100). From 45° to 135°
        /// counterclockwise it passes 90°, so max Y is 110 and max X is the endpoint value 100 +
        /// 10·cos 45° ≈ 107.0711. Clockwise from 45° it runs the long way through 0°, so max X
        /// becomes 110 instead. From 50° to 40° counterclockwise it passes both 90° and 0°.
        /// </summary>
        [Theory]
        [InlineData(45, 135, false, 107.0711, 110)]
        [InlineData(135, 45, true, 107.0711, 110)]
        [InlineData(45, 135, true, 110, 107.0711)]
        [InlineData(50, 40, false, 110, 110)]
        public void SaveWidensTheHeaderBoxByTheContours(double startDegrees, double endDegrees, bool isClockwise, double maxX, double maxY)
        {
            var file = new GeoFile { Header = new GeoHeader() };
            var contour = file.AddNewContour();
            contour.IsOuterContour = true;
            Func<double, double> x = degrees => 100 + 10 * Math.Cos(degrees * Math.PI / 180);
            Func<double, double> y = degrees => 100 + 10 * Math.Sin(degrees * Math.PI / 180);
            contour.AddArc(x(startDegrees), y(startDegrees), 0, x(endDegrees), y(endDegrees), 0, 100, 100, 0, isClockwise);

            // The sixth saved line holds the box's maximum corner as space-separated invariant
            // numbers.
            var max = SaveAndReadLines(file)[5].Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();

            // Compared to four decimal places, because the endpoint values are rounded.
            Assert.Equal(maxX, max[0], 4);
            Assert.Equal(maxY, max[1], 4);
        }

        static GeoFile Build()
        {
            var file = new GeoFile { Header = new GeoHeader() };
            var outer = file.AddNewContour();
            outer.IsOuterContour = true;
            outer.IsClosed = true;
            outer.AddLine(0, 0, 0, 100, 0, 0);
            outer.AddLine(100, 0, 0, 100, 50, 0);
            outer.AddArc(100, 50, 0, 0, 50, 0, 50, 50, 0, false);
            // The end point is within the header accuracy of (0, 0), so it must reuse the start
            // point's vertex rather than add a new one.
            outer.AddLine(0, 50, 0, 0.0004, 0.0003, 0);
            file.AddNewContour().AddCircle(30, 25, 0, 5);
            // Adds one bend with a single bend line across the middle of the outer rectangle.
            file.AddNewBend(90, 1, 0.5, "P1", "D1", 0, 2, GeoBend.BendingMethod.AirBending, GeoBend.BendingTechnique.SingleBending, GeoBend.BendingType.StandardBend)
                .AddLine(50, 0, 0, 50, 50, 0);
            file.AddNewPoint(10, 10);
            file.AddNewText("Hi", 5, 45);
            // Besides the tool attribute, this adds a marker point, which shows up in
            // SingleEntities.
            file.AddNewToolAttribute("T1", "RND", 1, 2, 3, 4, 5, 6, 70, 20, 0, 45);
            // File-level Add methods put loose geometry into SingleEntities, separate from any
            // contour.
            file.AddLine(-10, 0, 0, -10, 50, 0, GeoEntity.GeoColor.Yellow, GeoContourEntity.GeoLineType.Dotted, new List<int> { 1 });
            file.AddArc(-10, 50, 0, -20, 40, 0, -20, 50, 0, true);
            file.AddCircle(-30, 10, 0, 4, lineType: GeoContourEntity.GeoLineType.DashDot);
            return file;
        }

        static List<string> SaveAndReadLines(GeoFile file)
        {
            var path = Path.GetTempFileName();
            try
            {
                file.Save(path);
                return File.ReadAllLines(path, Windows1252).ToList();
            }
            finally
            {
                File.Delete(path);
            }
        }

        internal static string SampleWith(string find, string replacement)
        {
            var text = File.ReadAllText(SamplePath, Windows1252);
            // Failing here when the snippet is missing stops a changed sample from turning a
            // malformed-file case into a read of the unchanged file.
            Assert.Contains(find, text);
            return text.Replace(find, replacement);
        }

        /// <summary>
        /// Lists contours, elements, bends, points and texts with their vertices resolved, so two
        /// files compare equal when they hold the same drawing.
        /// </summary>
        static string Describe(GeoFile file)
        {
            // Invariant culture keeps the description the same under any current culture,
            // including the comma culture used above.
            Func<int, string> v = id => string.Format(CultureInfo.InvariantCulture, "({0} {1})", file.GetVertex(id).X, file.GetVertex(id).Y);
            Func<GeoEntity, string> entity = e =>
            {
                var text = e.GetType().Name + " " + e.Color + " " + string.Join(",", e.AttributeIds);
                var line = e as GeoLine;
                var arc = e as GeoArc;
                var circle = e as GeoCircle;
                var point = e as GeoPoint;
                var geoText = e as GeoText;
                if (line != null) return text + line.LineType + v(line.StartPointId) + v(line.EndPointId);
                if (arc != null) return text + arc.LineType + v(arc.StartPointId) + v(arc.EndPointId) + v(arc.CenterPointId) + arc.IsClockwise;
                if (circle != null) return text + circle.LineType + v(circle.CenterPointId) + circle.Radius;
                if (point != null) return text + point.MarkerSymbol + v(point.RefPointId);
                // Anything that is not a line, arc, circle or point is taken to be GeoText.
                return text + geoText.Font + geoText.Alignment + v(geoText.RefPointId) + geoText.CharacterHeight + geoText.Text;
            };
            // Contours are listed in dictionary order, then bends and single entities in list
            // order, so any change in element order also changes the description.
            var parts = file.Contours.Values.Select(c => "C" + c.Id + c.IsOuterContour + c.IsClosed + c.IsClockwise + ":" + string.Join(";", c.Elements.Select(entity)))
                .Concat(file.Bends.Select(b => "B" + b.Type + b.Method + b.Technique + b.BendAngle + b.BendRadius + b.Shortening + b.PistonTool + b.DieTool + ":" + string.Join(";", b.BendLines.Select(entity))))
                .Concat(file.SingleEntities.Select(entity));
            return string.Join(Environment.NewLine, parts);
        }
    }
}
