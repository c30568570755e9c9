namespace Melradex.Software.Cad.SheetMetal.GeoViewer
{
    public static class ProductVersion
    {
        /// <summary>The major version as a string (must be an integer representation).</summary>
        public const string MajorVersion = "1";

        /// <summary>The minor version as a string.</summary>
        public const string MinorVersion = "0";

        /// <summary>The version used for display purposes.</summary>
        public const string DisplayVersion = "2016";

        /// <summary>The unique product number.</summary>
        public const int ProductNumber = 20;

        /// <summary>
        /// Gets the password version.
        /// </summary>
        public static int PasswordVersion
        {
            get
            {
                // MajorVersion "1" and MinorVersion "0" give 1 * 100 + 0 * 10 = 100. A minor above
                // 9 overlaps the next major, and a version string that is not a number throws on
                // parse.
                var shortVersion =
                    int.Parse(ProductVersion.MajorVersion) * 100 +
                    int.Parse(ProductVersion.MinorVersion) * 10;
                return shortVersion;
            }
        }
    }
}
