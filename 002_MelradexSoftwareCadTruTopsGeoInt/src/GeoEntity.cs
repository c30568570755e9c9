namespace Melradex.Software.Cad.TruTopsGeoInterface
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// This is the base class for all geo entities.
    /// </summary>
    public abstract class GeoEntity
    {
        /// <summary>
        /// Possible values of the entity colors in a <see cref="GeoFile"/>.
        /// </summary>
        public enum GeoColor
        {
            /// <summary>
            /// Black colored element.
            /// </summary>
            Black = 0,

            /// <summary>
            /// White colored element (for <see cref="GeoContour"/> and <see cref="GeoContourEntity"/>).
            /// </summary>
            White,

            /// <summary>
            /// Red colored element.
            /// </summary>
            Red,

            /// <summary>
            /// Yellow colored element (for <see cref="GeoText"/> and <see cref="GeoContourEntity"/>).
            /// </summary>
            Yellow,

            /// <summary>
            /// Green colored element (for <see cref="GeoContourEntity"/> and <see cref="GeoBend"/>).
            /// </summary>
            Green,

            /// <summary>
            /// Cyan colored element.
            /// </summary>
            Cyan,

            /// <summary>
            /// Blue colored element.
            /// </summary>
            Blue,

            /// <summary>
            /// Magenta colored element.
            /// </summary>
            Magenta
        }

        /// <summary>
        /// Holds ids only; the attributes themselves are stored elsewhere in the file, so nothing
        /// here checks that an id refers to an existing attribute.
        /// </summary>
        private List<int> attributeIds = new List<int>();

        /// <summary>
        /// Gets or sets the color of the entity.
        /// </summary>
        /// <value>
        /// The color of the entity.
        /// </value>
        public GeoColor Color { get; set; }

        /// <summary>
        /// Gets the attribute ids of this entity.
        /// </summary>
        /// <value>
        /// The attribute ids.
        /// </value>
        public IList<int> AttributeIds
        {
            get { return this.attributeIds; }
        }

        internal abstract void Save(TextWriter writer);

        /// <summary>
        /// Reads the attributes from the <see cref="GeoFile"/>.
        /// </summary>
        /// <param name="reader">A text reader.</param>
        protected virtual void ReadAttributes(TextReader reader)
        {
            // Cleared first so reading into an instance that already has ids does not append to
            // them.
            this.AttributeIds.Clear();

            string line = reader.ReadLine();
            // A "|~" right away means the entity has no attributes and the terminator has already
            // been consumed; otherwise the line is a count followed by that many id lines and then
            // "|~". A null line at end of input makes this call throw.
            if (!line.Equals("|~", StringComparison.InvariantCulture))
            {
                int numberOfAttributes = int.Parse(line);
                for (int i = 0; i < numberOfAttributes; i++)
                {
                    line = reader.ReadLine();
                    this.AttributeIds.Add(int.Parse(line));
                }

                GeoFile.CheckLine(reader, "|~");
            }
        }

        /// <summary>
        /// Writes the attributes to the <see cref="GeoFile"/>.
        /// </summary>
        /// <param name="writer">A text writer.</param>
        protected virtual void WriteAttributes(TextWriter writer)
        {
            // With no ids nothing is written, so the next line is "|~", which ReadAttributes takes
            // as the empty case. A count of 0 is therefore never written.
            if (this.AttributeIds.Count > 0)
            {
                writer.WriteLine(this.AttributeIds.Count);
                foreach (int id in this.AttributeIds)
                {
                    writer.WriteLine(id);
                }
            }
        }

        /// <summary>
        /// Writes the end line '|~'.
        /// </summary>
        /// <param name="writer">A text writer.</param>
        protected virtual void WriteEndEntity(TextWriter writer)
        {
            writer.WriteLine("|~");
        }
    }
}
