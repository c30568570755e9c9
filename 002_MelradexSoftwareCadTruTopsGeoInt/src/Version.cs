using System;
using System.Reflection;

namespace Melradex.Software.Cad.TruTopsGeoInterface {
	
	/// <summary>
	/// API Version information
	/// </summary>
	public class Version {

        /// <summary>
        /// The major version
        /// </summary>
        public static int Major => Assembly.GetExecutingAssembly().GetName().Version.Major;

        /// <summary>
        /// The minor version
        /// </summary>
        public static int Minor => Assembly.GetExecutingAssembly().GetName().Version.Minor;

        /// <summary>
        /// The revision number
        /// </summary>
        public const int REVISION = 3053;

        /// <summary>
        /// The revision number in string
        /// </summary>
        public const string REVISIONSTR = "3053";

        /// <summary>
        /// build version in string
        /// </summary>
        public static string VersionString => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// The automatic version
        /// </summary>
        public const string AUTOVERSION = "1.30.53";

        /// <summary>
        /// The SVN version
        /// </summary>
        public const string SVNVERSION = "r3053-dev";

        /// <summary>
        /// The assembly build date
        /// </summary>
        public const string DATE = "29.6.2016";

        /// <summary>
        /// The assembly build daynumber
        /// </summary>
        public const string DAYNUMBER = "16181";

        /// <summary>
        /// The year date of the creation of the assembli
        /// </summary>
        public const string YEAR = "2016";

        /// <summary>
        /// The modification state of revisioned source
        /// </summary>
        public const int MODIFIED = 0;
	}
}
