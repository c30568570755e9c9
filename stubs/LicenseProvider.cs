// Stand-in for the licence client Lcc.Cli, which talks to a licence server that is not part of
// this project. It always refuses: no licence is granted and the wizard activates none.
namespace Lcc.Cli
{
    using System;

    /// <summary>
    /// The licence client as the viewer calls it.
    /// </summary>
    public sealed class LicenseProvider : IDisposable
    {
        private static readonly LicenseProvider instance = new LicenseProvider();

        private LicenseProvider()
        {
        }

        /// <summary>
        /// Gets the one client of the process.
        /// </summary>
        public static LicenseProvider Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Prepares the client for the product; no server is contacted.
        /// </summary>
        public void Initialize(string localizationDirectory, string language, int productNumber, int passwordVersion, string displayVersion)
        {
        }

        /// <summary>
        /// Asks for a licence seat. There is no licence server, so none is ever granted.
        /// </summary>
        public bool RequestForLicense()
        {
            return false;
        }

        /// <summary>
        /// Would let the user activate a licence. There is no licence server, so none is activated.
        /// </summary>
        public bool ShowLicenseWizard(IntPtr owner)
        {
            return false;
        }

        /// <summary>
        /// Releases the client.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
