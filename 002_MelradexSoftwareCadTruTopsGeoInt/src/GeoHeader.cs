namespace Melradex.Software.Cad.TruTopsGeoInterface
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    using Internal;

    /// <summary>
    /// Contains the Geo header data.
    /// </summary>
    public class GeoHeader
    {
        /// <summary>
        /// The GEO file version.
        /// </summary>
        private const string ConstVersion = "1.03";

        /// <summary>
        /// Determines whether coordinates are in millimeter.
        /// </summary>
        private const bool ConstIsMM = true;

        /// <summary>
        /// The default laser accuracy.
        /// </summary>
        private const double ConstAccuracy = 0.001;

        /// <summary>
        /// Determines whether the part is 2D or 3D.
        /// </summary>
        private const bool ConstIs2D = true;

        /// <summary>
        /// The Geo file supports only number of parts equal one.
        /// </summary>
        private const string ConstNumberOfParts = "1";

        /// <summary>
        /// The Geo file support only the value 1 for the switch BLOCK.
        /// </summary>
        private const string ConstBlockSwitch = "1";

        /// <summary>
        /// The Geo file supports only a number of part copies equal zero.
        /// </summary>
        private const string ConstNumberOfPartCopies = "0";

        /// <summary>
        /// The Geo file supports only a number of sub parts equal zero.
        /// </summary>
        private const string ConstNumberOfSubParts = "0";

        /// <summary>
        /// Determines the only supported part is is not mirrored.
        /// </summary>
        private const string ConstIsMirrored = "0";

        /// <summary>
        /// GEO files support only mirror index zero.
        /// </summary>
        private const string ConstMirrorIndex = "0";

        /// <summary>
        /// Contains the part normal vector.
        /// </summary>
        private static readonly IReadOnlyList<double> ConstNormalVector = new List<double>()
        {
            0,
            0,
            1
        }.AsReadOnly();

        /// <summary>
        /// Contains the transformation matrix.
        /// </summary>
        private static readonly IReadOnlyList<IReadOnlyList<double>> ConstTransformationMatrix = new List<IReadOnlyList<double>>()
        {
            new List<double>()
            {
                1,
                0,
                0,
                0
            }.AsReadOnly(),
            new List<double>()
            {
                0,
                1,
                0,
                0
            }.AsReadOnly(),
            new List<double>()
            {
                0,
                0,
                1,
                0
            }.AsReadOnly(),
            new List<double>()
            {
                0,
                0,
                0,
                1
            }.AsReadOnly(),
        }.AsReadOnly();

        /// <summary>
        /// The internal list of the supported custom specifications.
        /// </summary>
        private IList<string> customSpecifications = new List<string>() { "ANSI_CODEPAGE@1252", "PART_VERSION@3" };

        /// <summary>
        /// Initializes a new instance of the <see cref="GeoHeader"/> class.
        /// </summary>
        public GeoHeader()
        {
            // Every field gets a value that Save can write, so a new header can be saved without
            // reading a file first. Fields the format fixes take the class constants.
            this.Version = ConstVersion;
            this.Revision = "1";
            // The date uses the same day, month and four-digit year layout with dots that the file
            // stores.
            this.Date = DateTime.Now.ToString("dd.MM.yyyy");
            this.Area = 0;
            this.IsMM = ConstIsMM;
            this.Accuracy = ConstAccuracy;
            this.Is2D = ConstIs2D;
            this.NumberOfParts = ConstNumberOfParts;
            this.DrawingNumber = string.Empty;
            this.DrawingDescription = string.Empty;
            this.Customer = string.Empty;
            this.Creator = "MELRADEX GmbH";
            this.Contract = string.Empty;
            this.SheetId = string.Empty;
            this.Thickness = 0;
            this.NcName = string.Empty;
            this.TableName = string.Empty;
            this.MachineName = string.Empty;
            this.RotationSwitch = "0";
            this.MiniNestSwitch = "0";
            this.DisposalType = "0";
            this.TwinLineSwitch = "0";
            this.BlockSwitch = ConstBlockSwitch;
            this.TwinLineX = "0";
            this.TwinLineY = "0";
            this.IsLaserPart = "0";
            this.IsPartOfMiniNest = "0";
            this.MiniNestName = string.Empty;
            this.PartName = string.Empty;
            this.PartInformation = string.Empty;
            // ToArray gives each header its own copy, so editing NormalVector never changes the
            // shared constant.
            this.NormalVector = ConstNormalVector.ToArray();
            // Each row is copied on its own. Copying only the outer array would leave every header
            // sharing the constant rows.
            this.Matrix = new[] 
            { 
                ConstTransformationMatrix[0].ToArray(), 
                ConstTransformationMatrix[1].ToArray(), 
                ConstTransformationMatrix[2].ToArray(), 
                ConstTransformationMatrix[3].ToArray() 
            };
            this.BoundingBox = new BoundingBox();
            this.Center = new GeoVector();
            this.NumberOfContours = 0;
            this.NumberOfPartCopies = ConstNumberOfPartCopies;
            this.NumberOfSubParts = ConstNumberOfSubParts;
            this.IsMirrored = ConstIsMirrored;
            this.MirrorIndex = ConstMirrorIndex;
        }

        /// <summary>
        /// Gets the GEO file version.  
        /// </summary>
        public string Version { get; private set; }

        /// <summary>
        /// Gets or sets the revision, e.g. 42.
        /// </summary>
        public string Revision { get; set; }

        /// <summary>
        /// Gets or sets the date in form 'dd.MM.yyyy', e.g. '01.01.2016'.
        /// </summary>
        public string Date { get; set; }

        /// <summary>
        /// Gets a value whether the units are millimeter or not.
        /// </summary>
        public bool IsMM { get; private set; }

        /// <summary>
        /// Gets or sets the laser accuracy.
        /// </summary>
        public double Accuracy { get; set; }

        /// <summary>
        /// Gets a value whether the part is a 2D part or a 3D part.
        /// </summary>
        public bool Is2D { get; private set; }

        /// <summary>
        /// Gets the number of parts.
        /// </summary>
        public string NumberOfParts { get; private set; }

        /// <summary>
        /// Gets or sets the drawing number.
        /// </summary>
        public string DrawingNumber { get; set; }

        /// <summary>
        /// Gets or sets the drawing description.
        /// </summary>
        public string DrawingDescription { get; set; }

        /// <summary>
        /// Gets or sets the customor. 
        /// </summary>
        public string Customer { get; set; }

        /// <summary>
        /// Gets or sets the creator.
        /// </summary>
        public string Creator { get; set; }

        /// <summary>
        /// Gets or sets the contract.
        /// </summary>
        public string Contract { get; set; }

        /// <summary>
        /// Gets or sets the sheet identifier.
        /// </summary>
        public string SheetId { get; set; }

        /// <summary>
        /// Gets or sets the thickness.
        /// </summary>
        public double Thickness { get; set; }

        /// <summary>
        /// Gets or sets the NC name (part file name)
        /// </summary>
        public string NcName { get; set; }

        /// <summary>
        /// Gets or sets the name of the table.
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Gets or sets the name of the machine.
        /// </summary>
        public string MachineName { get; set; }

        /// <summary>
        /// Gets or sets the rotation switch. The switch determines whether the part is rotatable or not.
        /// </summary>
        public string RotationSwitch { get; set; }

        /// <summary>
        /// Gets or sets the mini nest switch.
        /// </summary>
        public string MiniNestSwitch { get; set; }

        /// <summary>
        /// Gets or sets the type of the disposal.
        /// </summary>
        public string DisposalType { get; set; }

        /// <summary>
        /// Gets or sets the twin line switch.
        /// </summary>
        public string TwinLineSwitch { get; set; }

        /// <summary>
        /// Gets the block switch. Geo file support only the value 1.
        /// </summary>
        public string BlockSwitch { get; private set; }

        /// <summary>
        /// Gets or sets the twin line x.
        /// </summary>
        public string TwinLineX { get; set; }

        /// <summary>
        /// Gets or sets the twin line y.
        /// </summary>
        public string TwinLineY { get; set; }

        /// <summary>
        /// Gets or sets whether the part is a laser part or not.
        /// </summary>
        public string IsLaserPart { get; set; }

        /// <summary>
        /// Gets or sets whether the part is a part of a mini-net or not.
        /// </summary>
        public string IsPartOfMiniNest { get; set; }

        /// <summary>
        /// Gets or sets the name of the minin net.
        /// </summary>
        public string MiniNestName { get; set; }

        /// <summary>
        /// Gets or sets the name of the part.
        /// </summary>
        public string PartName { get; set; }

        /// <summary>
        /// Gets or sets a part information.
        /// </summary>
        public string PartInformation { get; set; }

        /// <summary>
        /// Gets the normal vector.
        /// </summary>
        public double[] NormalVector { get; private set; }

        /// <summary>
        /// Gets the transformation matrix.
        /// </summary>
        public double[][] Matrix { get; private set; }

        /// <summary>
        /// Gets the number of contours.
        /// </summary>
        public int NumberOfContours { get; internal set; }

        /// <summary>
        /// Gets the number of part copies. Geo files support only number of part copies equal zero.
        /// </summary>
        public string NumberOfPartCopies { get; private set; }

        /// <summary>
        /// Gets the number of sub parts. Geo files support only number of sub parts equal zero.
        /// </summary>
        public string NumberOfSubParts { get; private set; }

        /// <summary>
        /// Gets a value whether the part is mirrored. Geo files support only non mirrored parts.
        /// </summary>
        public string IsMirrored { get; private set; }

        /// <summary>
        /// Gets a value that defines the mirror nr for the mirrored part.
        /// </summary>
        public string MirrorIndex { get; private set; }

        /// <summary>
        /// Gets the custom specifications.
        /// </summary>
        public IList<string> CustomSpecifications
        {
            get
            {
                // This is the live list, not a copy. Callers edit exactly what Save writes, and
                // CreateFromFile clears it before filling it.
                return this.customSpecifications;
            }
        }

        /// <summary>
        /// Gets or sets the bounding box.
        /// </summary>
        internal BoundingBox BoundingBox { get; set; }

        /// <summary>
        /// Gets or sets the contour area.
        /// </summary>
        internal double Area { get; set; }

        /// <summary>
        /// Gets or sets the center of the part.
        /// </summary>
        internal GeoVector Center { get; set; }

        /// <summary>
        /// Reads the Geo header data from a Geo file.
        /// </summary>
        /// <param name="reader">The <see cref="TextReader"/> that points to the Geo file.</param>
        /// <returns>An instance of <see cref="GeoHeader"/> that contains intialized data.</returns>
        internal static GeoHeader CreateFromFile(TextReader reader)
        {
            // Lines are read strictly in file order and each ReadLine consumes one line. Adding or
            // dropping a read shifts every later field, and Save must keep the same order.
            GeoHeader geoHeader = new GeoHeader();

            // Each section starts with a marker line, which CheckLine compares against the
            // expected text.
            GeoFile.CheckLine(reader, "#~1");

            geoHeader.Version = reader.ReadLine();
            // The version is compared as text, so only the exact spelling "1.03" matches.
            if (!geoHeader.Version.Equals(ConstVersion, StringComparison.InvariantCulture))
            {
                throw new NotSupportedException(string.Format("File version is '{0}'. Only '{1}' is supported.", geoHeader.Version, ConstVersion));
            }

            geoHeader.Revision = reader.ReadLine();
            geoHeader.Date = reader.ReadLine();
            // This is the bounding box of section #~1. The copy in section #~3 is read later but
            // not stored.
            geoHeader.BoundingBox.Min = GeoVector.Create(reader.ReadLine());
            geoHeader.BoundingBox.Max = GeoVector.Create(reader.ReadLine());

            var area = reader.ReadLine();
            // The invariant culture makes a decimal point parse the same under any machine locale.
            geoHeader.Area = double.Parse(area, CultureInfo.InvariantCulture);

            var isMM = reader.ReadLine();
            // Millimetres are marked by "1". Any other text, including "1.0", gives IsMM false.
            geoHeader.IsMM = isMM.Equals("1", StringComparison.InvariantCulture);
            if (!geoHeader.IsMM)
            {
                throw new NotSupportedException("Only millimeter parts are supported.");
            }

            var accuracy = reader.ReadLine();
            geoHeader.Accuracy = double.Parse(accuracy, CultureInfo.InvariantCulture);

            var is2D = reader.ReadLine();
            // A 2D part is marked by "0", the reverse of the millimetre flag. Save writes "0" to
            // match.
            geoHeader.Is2D = is2D.Equals("0", StringComparison.InvariantCulture);
            if (!geoHeader.Is2D)
            {
                throw new NotSupportedException("Only 2D parts are supported.");
            }

            // The part count is kept as text and compared as text with "1".
            geoHeader.NumberOfParts = reader.ReadLine();
            if (!geoHeader.NumberOfParts.Equals(ConstNumberOfParts, StringComparison.InvariantCulture))
            {
                throw new NotSupportedException(string.Format("File number of parts is '{0}'. Only '{1}' is supported.", geoHeader.NumberOfParts, ConstNumberOfParts));
            }

            // Skip new format line.
            GeoFile.CheckLine(reader, "##~~");

            // Section #~11 holds the order and sheet data. Save writes these fields in the same
            // order.
            GeoFile.CheckLine(reader, "#~11");
            geoHeader.DrawingNumber = reader.ReadLine();
            geoHeader.DrawingDescription = reader.ReadLine();
            geoHeader.Customer = reader.ReadLine();
            geoHeader.Creator = reader.ReadLine();
            geoHeader.Contract = reader.ReadLine();
            geoHeader.SheetId = reader.ReadLine();

            var thickness = reader.ReadLine();
            // Thickness parses with the invariant culture, like Area and Accuracy.
            geoHeader.Thickness = double.Parse(thickness, CultureInfo.InvariantCulture);

            geoHeader.NcName = reader.ReadLine();
            geoHeader.TableName = reader.ReadLine();
            geoHeader.MachineName = reader.ReadLine();
            geoHeader.RotationSwitch = reader.ReadLine();
            geoHeader.MiniNestSwitch = reader.ReadLine();
            geoHeader.DisposalType = reader.ReadLine();
            geoHeader.TwinLineSwitch = reader.ReadLine();

            // The block switch takes whatever the file holds, replacing the constant default.
            geoHeader.BlockSwitch = reader.ReadLine();

            geoHeader.TwinLineX = reader.ReadLine();
            geoHeader.TwinLineY = reader.ReadLine();
            geoHeader.IsLaserPart = reader.ReadLine();
            geoHeader.IsPartOfMiniNest = reader.ReadLine();
            geoHeader.MiniNestName = reader.ReadLine();

            // Skip new format line.
            GeoFile.CheckLine(reader, "##~~");

            GeoFile.CheckLine(reader, "#~END");

            // Section #~3 holds the part geometry summary.
            GeoFile.CheckLine(reader, "#~3");
            geoHeader.PartName = reader.ReadLine();
            geoHeader.PartInformation = reader.ReadLine();

            // The NC name here repeats the one in #~11. This read only advances the reader and the
            // #~11 value is kept. Save writes NcName in both places.
            var ncName = reader.ReadLine();

            var normalVectorLine = reader.ReadLine();
            CheckNormalVector(normalVectorLine);
            // The check lets only (0, 0, 1) pass, so NormalVector takes the constant.
            geoHeader.NormalVector = ConstNormalVector.ToArray();

            var matrixLine1 = reader.ReadLine();
            var matrixLine2 = reader.ReadLine();
            var matrixLine3 = reader.ReadLine();
            var matrixLine4 = reader.ReadLine();
            CheckTransformationMatrix(matrixLine1, matrixLine2, matrixLine3, matrixLine4);
            // Likewise, the check lets only the identity pass, so Matrix takes the constant rows.
            geoHeader.Matrix = new[] 
            { 
                ConstTransformationMatrix[0].ToArray(), 
                ConstTransformationMatrix[1].ToArray(), 
                ConstTransformationMatrix[2].ToArray(), 
                ConstTransformationMatrix[3].ToArray() 
            };

            // The second bounding box only advances the reader. BoundingBox keeps the values from
            // #~1.
            var boundingBoxMin = GeoVector.Create(reader.ReadLine());
            var boundingBoxMax = GeoVector.Create(reader.ReadLine());

            geoHeader.Center = GeoVector.Create(reader.ReadLine());

            // The second area is read into the same local and discarded. Area keeps the value from
            // #~1.
            area = reader.ReadLine();

            // int.Parse uses the current culture, and a non-integer line throws FormatException.
            geoHeader.NumberOfContours = int.Parse(reader.ReadLine());

            geoHeader.NumberOfPartCopies = reader.ReadLine();
            if (!geoHeader.NumberOfPartCopies.Equals(ConstNumberOfPartCopies, StringComparison.InvariantCulture))
            {
                throw new NotSupportedException(string.Format("File number of part copies is '{0}'. Only '{1}' is supported.", geoHeader.NumberOfPartCopies, ConstNumberOfPartCopies));
            }

            geoHeader.NumberOfSubParts = reader.ReadLine();
            if (!geoHeader.NumberOfSubParts.Equals(ConstNumberOfSubParts, StringComparison.InvariantCulture))
            {
                throw new NotSupportedException(string.Format("File number of sub parts is '{0}'. Only '{1}' is supported.", geoHeader.NumberOfSubParts, ConstNumberOfSubParts));
            }

            // Optional:
            // Things will fail if we have new format and no mirrored part. Skip part version '#~9'...
            var tmp = reader.ReadLine();
            // After the sub-part count, the file holds either the mirror switch and index followed
            // by "##~~", or "##~~" directly. When the marker comes first, the part counts as
            // unmirrored with index "0" and no further line is consumed.
            if (string.Equals(tmp, "##~~", StringComparison.Ordinal))
            {
                geoHeader.IsMirrored = ConstIsMirrored;
                geoHeader.MirrorIndex = ConstMirrorIndex;
            }
            else
            {
                geoHeader.IsMirrored = tmp;
                if (!geoHeader.IsMirrored.Equals(ConstIsMirrored, StringComparison.InvariantCulture))
                {
                    throw new NotSupportedException(string.Format("File mirror switch is '{0}'. Only '{1}' is supported.", geoHeader.IsMirrored, ConstIsMirrored));
                }

                // The mirror index is only present when a mirror switch line came first.
                geoHeader.MirrorIndex = reader.ReadLine();
                if (!geoHeader.MirrorIndex.Equals(ConstMirrorIndex, StringComparison.InvariantCulture))
                {
                    throw new NotSupportedException(string.Format("File mirror index is '{0}'. Only '{1}' is supported.", geoHeader.MirrorIndex, ConstMirrorIndex));
                }

                // Skip new format line.
                GeoFile.CheckLine(reader, "##~~");
            }

            GeoFile.CheckLine(reader, "#~30");
            // The list is cleared first so the defaults "ANSI_CODEPAGE@1252" and "PART_VERSION@3"
            // do not mix with the file's own entries.
            geoHeader.CustomSpecifications.Clear();
            // Every line up to "#~TTINFO_END" is kept verbatim, empty lines included. If the
            // stream ends before that marker, ReadLine returns null and the Equals call throws
            // NullReferenceException.
            for (var line = reader.ReadLine(); !line.Equals("#~TTINFO_END", StringComparison.InvariantCulture); line = reader.ReadLine())
            {
                geoHeader.CustomSpecifications.Add(line);
            }

            return geoHeader;
        }

        /// <summary>
        /// Saves the Geo header data into a Geo file.
        /// </summary>
        /// <param name="writer">The <see cref="TextWriter"/> that points to the Geo file.</param>
        internal void Save(TextWriter writer)
        {
            // Save writes the lines in the same order CreateFromFile reads them, so both must
            // change together.
            writer.WriteLine("#~1");

            // The constant is written rather than the Version property.
            writer.WriteLine(ConstVersion);
            writer.WriteLine(this.Revision);
            writer.WriteLine(this.Date);

            // The bounding box is written through ToString and appears again in section #~3.
            writer.WriteLine(this.BoundingBox.Min);
            writer.WriteLine(this.BoundingBox.Max);
            writer.WriteLine(GeoFile.DoubleToString(this.Area));

            // Support millimeter parts.
            writer.WriteLine("1");

            // Accuracy goes through DoubleToString, as Thickness does.
            writer.WriteLine(GeoFile.DoubleToString(this.Accuracy));

            // Support 2D parts.
            writer.WriteLine("0");

            // One part.
            writer.WriteLine(ConstNumberOfParts);

            // Skip new format line.
            writer.WriteLine("##~~");

            writer.WriteLine("#~11");
            writer.WriteLine(this.DrawingNumber);
            writer.WriteLine(this.DrawingDescription);
            writer.WriteLine(this.Customer);
            writer.WriteLine(this.Creator);
            writer.WriteLine(this.Contract);
            writer.WriteLine(this.SheetId);

            writer.WriteLine(GeoFile.DoubleToString(this.Thickness));

            writer.WriteLine(this.NcName);
            writer.WriteLine(this.TableName);
            writer.WriteLine(this.MachineName);
            writer.WriteLine(this.RotationSwitch);
            writer.WriteLine(this.MiniNestSwitch);
            writer.WriteLine(this.DisposalType);
            writer.WriteLine(this.TwinLineSwitch);

            writer.WriteLine(this.BlockSwitch);

            writer.WriteLine(this.TwinLineX);
            writer.WriteLine(this.TwinLineY);
            writer.WriteLine(this.IsLaserPart);
            writer.WriteLine(this.IsPartOfMiniNest);
            writer.WriteLine(this.MiniNestName);

            // Skip new format line.
            writer.WriteLine("##~~");

            writer.WriteLine("#~END");

            // This starts section #~3. Its layout mirrors the reads in CreateFromFile line for
            // line.
            writer.WriteLine("#~3");

            writer.WriteLine(this.PartName);

            writer.WriteLine(this.PartInformation);
            // NcName is written a second time here because the reader expects a repeat of the #~11
            // value.
            writer.WriteLine(this.NcName);

            // The constant normal vector is always written, never the NormalVector property, as
            // three values separated by spaces.
            writer.WriteLine(string.Format("{0} {1} {2}", GeoFile.DoubleToString(ConstNormalVector[0]), GeoFile.DoubleToString(ConstNormalVector[1]), GeoFile.DoubleToString(ConstNormalVector[2])));

            // The constant identity rows are always written, four values per line.
            for (int i = 0; i < 4; i++)
            {
                writer.WriteLine(string.Format("{0} {1} {2} {3}", GeoFile.DoubleToString(ConstTransformationMatrix[i][0]), GeoFile.DoubleToString(ConstTransformationMatrix[i][1]), GeoFile.DoubleToString(ConstTransformationMatrix[i][2]), GeoFile.DoubleToString(ConstTransformationMatrix[i][3])));    
            }

            // The first-section bounding box is repeated here because the reader expects it again
            // in #~3.
            writer.WriteLine(this.BoundingBox.Min);
            writer.WriteLine(this.BoundingBox.Max);
            writer.WriteLine(this.Center);

            writer.WriteLine(GeoFile.DoubleToString(this.Area));

            // The contour count is the only value in this block that comes from a property the
            // library sets internally.
            writer.WriteLine(this.NumberOfContours);

            // The constants are written, not the properties, so the file always states zero copies
            // and zero sub-parts.
            writer.WriteLine(ConstNumberOfPartCopies);
            writer.WriteLine(ConstNumberOfSubParts);

            // Optional:
            // Things will fail if we have new format and no mirrored part. Skip part version '#~9'...
            writer.WriteLine(ConstIsMirrored);
            // The mirror pair is always written, so files saved here take the longer branch when
            // read back.
            writer.WriteLine(ConstMirrorIndex);

            // Skip new format line.
            writer.WriteLine("##~~");

            writer.WriteLine("#~30");
            // Specifications are written one per line. An entry equal to "#~TTINFO_END" would end
            // the list early when the file is read back.
            foreach (string line in this.CustomSpecifications)
            {
                writer.WriteLine(line);
            }

            writer.WriteLine("#~TTINFO_END");
        }

        /// <summary>
        /// Makes sure the normal vector is according to specification.
        /// </summary>
        /// <param name="normalVectorLine">The normal vector string extracted from the geo file.</param>
        private static void CheckNormalVector(string normalVectorLine)
        {
            // The values are split on single spaces, so two spaces in a row produce an empty token
            // and double.Parse throws FormatException. Fewer than three tokens throws
            // IndexOutOfRangeException.
            var normalVector = normalVectorLine.Split(' ');
            for (int i = 0; i < 3; i++)
            {
                // Compare as double since 0 != 0.0 in string comparison.
                if (ConstNormalVector[i] != double.Parse(normalVector[i], CultureInfo.InvariantCulture))
                {
                    throw new NotSupportedException(string.Format("File normal vector is ({0}; {1}; {2}). Only ({3}; {4}; {5}) is supported.", normalVector[0], normalVector[1], normalVector[2], ConstNormalVector[0], ConstNormalVector[1], ConstNormalVector[2]));
                }
            }
        }

        /// <summary>
        /// Makes sure the transformation matrix is according to specification.
        /// </summary>
        /// <param name="matrixLine1">The matrix first line string extracted from the geo file.</param>
        /// <param name="matrixLine2">The matrix second line string extracted from the geo file.</param>
        /// <param name="matrixLine3">The matrix third line string extracted from the geo file.</param>
        /// <param name="matrixLine4">The matrix fourth line string extracted from the geo file.</param>
        private static void CheckTransformationMatrix(string matrixLine1, string matrixLine2, string matrixLine3, string matrixLine4)
        {
            var matrix = new string[4][];
            matrix[0] = matrixLine1.Split(' ');
            matrix[1] = matrixLine2.Split(' ');
            matrix[2] = matrixLine3.Split(' ');
            matrix[3] = matrixLine4.Split(' ');

            // All four values of each row are compared, so each row needs four space-separated
            // tokens.
            for (int matrixLineIndex = 0; matrixLineIndex < 4; matrixLineIndex++)
            {
                var matrixLine = matrix[matrixLineIndex];
                for (int valueIndex = 0; valueIndex < 4; valueIndex++)
                {
                    // Compare as double since 0 != 0.0 in string comparison.
                    if (ConstTransformationMatrix[matrixLineIndex][valueIndex] != double.Parse(matrixLine[valueIndex], CultureInfo.InvariantCulture))
                    {
                        throw new NotSupportedException(string.Format(
                            "File matrix line is ({0}; {1}; {2}; {3}). Only ({4}; {5}; {6}; {7}) is supported.",
                            matrixLine[0],
                            matrixLine[1],
                            matrixLine[2],
                            matrixLine[3],
                            ConstTransformationMatrix[matrixLineIndex][0],
                            ConstTransformationMatrix[matrixLineIndex][1],
                            ConstTransformationMatrix[matrixLineIndex][2],
                            ConstTransformationMatrix[matrixLineIndex][3]));
                    }
                }
            }
        }
    }
}
