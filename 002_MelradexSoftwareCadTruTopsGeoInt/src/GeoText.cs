namespace Melradex.Software.Cad.TruTopsGeoInterface
{
    using System;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// The class <see cref="GeoText"/> provides the properties of a text element for a <see cref="GeoFile"/>.
    /// </summary>
    /// <seealso cref="Melradex.Software.Cad.TruTopsGeoInterface.GeoEntity" />
    public class GeoText : GeoEntity
    {
        /// <summary>
        /// Possible values of the text fonts in a <see cref="GeoFile"/>.
        /// </summary>
        public enum TextFont
        {
            /// <summary>
            /// Monospacend font: 'OCR-A'
            /// </summary>
            Iso = 1,

            /// <summary>
            /// Proportional font: 'Swiss721 BT Roman'
            /// </summary>
            IsoProp = 130,

            /// <summary> 
            /// Proportional Bold font: 'Swiss Bold'
            /// </summary>
            Bold = 131
        }

        /// <summary>
        /// Possible values of the text alignements in a <see cref="GeoFile"/>.
        /// </summary>
        public enum TextAlignment
        {
            /// <summary>
            /// The text is aligned to the left and bottom.
            /// </summary>
            LowerLeft = 9,

            /// <summary>
            /// The text is aligned left and center.
            /// </summary>
            MiddleLeft = 10,

            /// <summary>
            /// The text is aligned to the left and top.
            /// </summary>
            UpperLeft = 12,

            /// <summary>
            /// The text is aligned to bottom and ist centered horizontally.
            /// </summary>
            LowerCenter = 17,

            /// <summary>
            /// The text is centered horizontally and vertically.
            /// </summary>
            MiddleCenter = 18,

            /// <summary>
            /// The text is aligned to the top and centered horizontally.
            /// </summary>
            UpperCenter = 20,

            /// <summary>
            /// The text is aligned to the right and bottom.
            /// </summary>
            LowerRight = 33,

            /// <summary>
            /// The text is aligned to the right and center.
            /// </summary>
            MiddleRight = 34,

            /// <summary>
            /// The text is aligned to the right and top.
            /// </summary>
            UpperRight = 36
        }

        /// <summary>
        /// Possible values of the text flow directions in a <see cref="GeoFile"/>.
        /// </summary>
        public enum TextFlowDirection
        {
            /// <summary>
            /// Text is read from Left to Right.
            /// </summary>
            FromLeftToRight = 1,

            /// <summary>
            /// Text is read from top to bottom.
            /// </summary>
            FromUpToDown = 4
        }

        /// <summary>
        /// A text always occupies at least one line after the layout line; further rows add to this
        /// count.
        /// </summary>
        private const int ConstNumberOfRows = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="GeoText"/> class.
        /// </summary>
        public GeoText()
        {
            this.NumberOfRows = ConstNumberOfRows;
        }

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        /// <value>
        /// The font.
        /// </value>
        public TextFont Font { get; set; }

        /// <summary>
        /// Gets or sets the reference point id.
        /// </summary>
        /// <value>
        /// The reference point id.
        /// </value>
        public int RefPointId { get; set; }
        
        /// <summary>
        /// Gets or sets the height of the character.
        /// </summary>
        /// <value>
        /// The height of the character.
        /// </value>
        public double CharacterHeight { get; set; }
        
        /// <summary>
        /// Gets or sets the text angle.
        /// </summary>
        /// <value>
        /// The text angle.
        /// </value>
        public double TextAngle { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the character ratio.
        /// </summary>
        /// <value>
        /// The character ratio.
        /// </value>
        public double CharacterRatio { get; set; }
        
        /// <summary>
        /// Gets or sets the character angle.
        /// </summary>
        /// <value>
        /// The character angle.
        /// </value>
        public double CharacterAngle { get; set; }

        /// <summary>
        /// Gets or sets the line spacing.
        /// </summary>
        /// <value>
        /// The line spacing.
        /// </value>
        public double LineSpacing { get; set; }
        
        /// <summary>
        /// Gets or sets the alignment.
        /// </summary>
        /// <value>
        /// The alignment.
        /// </value>
        public TextAlignment Alignment { get; set; }
        
        /// <summary>
        /// Gets or sets the flow direction.
        /// </summary>
        /// <value>
        /// The flow direction.
        /// </value>
        public TextFlowDirection FlowDirection { get; set; }
        
        /// <summary>
        /// Gets or sets the number of rows.
        /// </summary>
        /// <value>
        /// The number of rows.
        /// </value>
        private int NumberOfRows { get; set; }

        /// <summary>
        /// Creates a new instance of type <see cref="GeoText"/> (text element) and initializes it from a file <see cref="GeoFile"/>.
        /// </summary>
        /// <param name="reader">A text reader.</param>
        /// <returns>
        /// The initialized instance of type <see cref="GeoText"/> (text element).
        /// </returns>
        internal static GeoText CreateFromFile(TextReader reader)
        {
            GeoText text = new GeoText();

            GeoFile.CheckLine(reader, "TXT");

            string line = reader.ReadLine();
            string[] values = line.Split(' ');
            text.Color = (GeoColor)Enum.Parse(typeof(GeoColor), values[0]);
            text.Font = (TextFont)Enum.Parse(typeof(TextFont), values[1]);

            line = reader.ReadLine();
            text.RefPointId = int.Parse(line);

            line = reader.ReadLine();
            values = line.Split(' ');
            text.CharacterHeight = double.Parse(values[0], CultureInfo.InvariantCulture);
            text.CharacterRatio = double.Parse(values[1], CultureInfo.InvariantCulture);
            text.CharacterAngle = double.Parse(values[2], CultureInfo.InvariantCulture);

            line = reader.ReadLine();
            values = line.Split(' ');
            text.LineSpacing = double.Parse(values[0], CultureInfo.InvariantCulture);
            text.TextAngle = double.Parse(values[1], CultureInfo.InvariantCulture);

            line = reader.ReadLine();
            values = line.Split(' ');
            text.Alignment = (TextAlignment)Enum.Parse(typeof(TextAlignment), values[0]);
            text.FlowDirection = (TextFlowDirection)Enum.Parse(typeof(TextFlowDirection), values[1]);
            text.NumberOfRows = int.Parse(values[2]);

            text.Text = reader.ReadLine();
            // The loop starts at 1 because the first row is already read; with NumberOfRows 3 it
            // reads two more lines and joins all three with Environment.NewLine.
            for (int i = ConstNumberOfRows; i < text.NumberOfRows; i++)
            {
                text.Text += Environment.NewLine + reader.ReadLine();
            }

            text.ReadAttributes(reader);

            return text;
        }

        /// <summary>
        /// The field order and the space separators must match CreateFromFile exactly, since
        /// reading goes by line position and not by key.
        /// </summary>
        internal override void Save(TextWriter writer)
        {
            writer.WriteLine("TXT");
            // Enums are written as their numeric values because the reader parses them with
            // Enum.Parse, which accepts numeric strings.
            writer.WriteLine(string.Format("{0} {1}", (int)this.Color, (int)this.Font));
            writer.WriteLine(this.RefPointId);
            writer.WriteLine(string.Format("{0} {1} {2}", GeoFile.DoubleToString(this.CharacterHeight), GeoFile.DoubleToString(this.CharacterRatio), GeoFile.DoubleToString(this.CharacterAngle)));
            writer.WriteLine(string.Format("{0} {1}", GeoFile.DoubleToString(this.LineSpacing), GeoFile.DoubleToString(this.TextAngle)));
            // NumberOfRows is worked out from Text, so a Text with embedded line breaks, written
            // over more lines, is read back whole.
            this.NumberOfRows = (this.Text ?? string.Empty).Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None).Length;
            writer.WriteLine(string.Format("{0} {1} {2}", (int)this.Alignment, (int)this.FlowDirection, this.NumberOfRows));
            writer.WriteLine(this.Text);

            this.WriteAttributes(writer);
            this.WriteEndEntity(writer);
        }
    }
}
