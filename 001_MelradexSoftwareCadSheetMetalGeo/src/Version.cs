using System;
using System.Linq;
using System.Reflection;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer
{
    /// <summary>
    /// The constants are fixed when built, while Major, Minor and VersionString are read from the
    /// assembly at run time, so the two can disagree.
    /// </summary>
    public class Version
    {
        /// <summary>Revision number within major version automatically computed from the changelog.</summary>
        public const int REVISION = 3059;

        /// <summary>The revision number in string representation.</summary>
        public const string REVISIONSTR = "3059";

        /// <summary>
        /// Version number in mmn scheme where m is the major number, n the minor number.
        /// The third part is the revision number as given in the changelog file.
        /// </summary>
        public const string AUTOVERSION = "1.30.59";

        /// <summary>
        /// The SVN version contains the branch determination and is provided for application messages.
        /// </summary>
        public const string SVNVERSION = "r3059-dev";

        /// <summary>The date of last update of the software.</summary>
        public const string DATE = "7.7.2016";

        /// <summary>The number of days since 1.1.2000</summary>
        public const string DAYNUMBER = "16189";

        /// <summary>The year cadcell share directory is to be used.</summary>
        public const string YEAR = "2016";

        /// <summary>Number of modified files in working copy when building complete distribution.</summary>
        public const int MODIFIED = 0;

        /// <summary>Gets the major version from the assembly version info.</summary>
        public static int Major
        {
            get
            {
                // Read again on each call through reflection; nothing is cached.
                return Assembly.GetExecutingAssembly().GetName().Version.Major;
            }
        }

        /// <summary>Gets the minor version from the assembly version info.</summary>
        public static int Minor
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.Minor;
            }
        }

        /// <summary>Gets the complete version string from the assembly version info.</summary>
        public static string VersionString
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

    }
}
