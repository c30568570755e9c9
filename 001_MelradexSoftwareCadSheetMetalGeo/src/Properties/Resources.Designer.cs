namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Properties {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The strongly typed class of Resources.resx: the English display text that the code passes
    /// as fallback to the message catalog.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources() {
        }

        /// <summary>
        /// Gets the cached ResourceManager instance used by this class.
        /// </summary>
        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager("Melradex.Software.Cad.SheetMetal.GeoViewer.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Gets or sets the culture used for the lookups of this class.
        /// </summary>
        internal static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string Accuracy {
            get {
                return ResourceManager.GetString("Accuracy", resourceCulture);
            }
        }
        internal static string AirBending {
            get {
                return ResourceManager.GetString("AirBending", resourceCulture);
            }
        }
        internal static string Alignment {
            get {
                return ResourceManager.GetString("Alignment", resourceCulture);
            }
        }
        internal static string AllFiles {
            get {
                return ResourceManager.GetString("AllFiles", resourceCulture);
            }
        }
        internal static string ANSI_CODEPAGE {
            get {
                return ResourceManager.GetString("ANSI_CODEPAGE", resourceCulture);
            }
        }
        internal static string AUFTR {
            get {
                return ResourceManager.GetString("AUFTR", resourceCulture);
            }
        }
        internal static string BEARB {
            get {
                return ResourceManager.GetString("BEARB", resourceCulture);
            }
        }
        internal static string BendAngle {
            get {
                return ResourceManager.GetString("BendAngle", resourceCulture);
            }
        }
        internal static string BendInHem {
            get {
                return ResourceManager.GetString("BendInHem", resourceCulture);
            }
        }
        internal static string BendRadius {
            get {
                return ResourceManager.GetString("BendRadius", resourceCulture);
            }
        }
        internal static string BendType {
            get {
                return ResourceManager.GetString("BendType", resourceCulture);
            }
        }
        internal static string BEZCH {
            get {
                return ResourceManager.GetString("BEZCH", resourceCulture);
            }
        }
        internal static string BlockSwitch {
            get {
                return ResourceManager.GetString("BlockSwitch", resourceCulture);
            }
        }
        internal static string Coating {
            get {
                return ResourceManager.GetString("Coating", resourceCulture);
            }
        }
        internal static string Coining {
            get {
                return ResourceManager.GetString("Coining", resourceCulture);
            }
        }
        internal static string Contract {
            get {
                return ResourceManager.GetString("Contract", resourceCulture);
            }
        }
        internal static string Creator {
            get {
                return ResourceManager.GetString("Creator", resourceCulture);
            }
        }
        internal static string Customer {
            get {
                return ResourceManager.GetString("Customer", resourceCulture);
            }
        }
        internal static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        internal static string DieTool {
            get {
                return ResourceManager.GetString("DieTool", resourceCulture);
            }
        }
        internal static string DisposalType {
            get {
                return ResourceManager.GetString("DisposalType", resourceCulture);
            }
        }
        internal static string DrawingDescription {
            get {
                return ResourceManager.GetString("DrawingDescription", resourceCulture);
            }
        }
        internal static string DrawingNumber {
            get {
                return ResourceManager.GetString("DrawingNumber", resourceCulture);
            }
        }
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        internal static string False {
            get {
                return ResourceManager.GetString("False", resourceCulture);
            }
        }
        internal static string FlatBend {
            get {
                return ResourceManager.GetString("FlatBend", resourceCulture);
            }
        }
        internal static string Flattening {
            get {
                return ResourceManager.GetString("Flattening", resourceCulture);
            }
        }
        internal static string FoilType {
            get {
                return ResourceManager.GetString("FoilType", resourceCulture);
            }
        }
        internal static string FoldedSeamWithGap {
            get {
                return ResourceManager.GetString("FoldedSeamWithGap", resourceCulture);
            }
        }
        internal static string Forming {
            get {
                return ResourceManager.GetString("Forming", resourceCulture);
            }
        }
        internal static string GeoFiles {
            get {
                return ResourceManager.GetString("GeoFiles", resourceCulture);
            }
        }
        internal static string HemBend {
            get {
                return ResourceManager.GetString("HemBend", resourceCulture);
            }
        }
        internal static string IDENT {
            get {
                return ResourceManager.GetString("IDENT", resourceCulture);
            }
        }
        internal static string Imprinting {
            get {
                return ResourceManager.GetString("Imprinting", resourceCulture);
            }
        }
        internal static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        internal static string Is2D {
            get {
                return ResourceManager.GetString("Is2D", resourceCulture);
            }
        }
        internal static string IsLaserPart {
            get {
                return ResourceManager.GetString("IsLaserPart", resourceCulture);
            }
        }
        internal static string IsMirrored {
            get {
                return ResourceManager.GetString("IsMirrored", resourceCulture);
            }
        }
        internal static string IsMM {
            get {
                return ResourceManager.GetString("IsMM", resourceCulture);
            }
        }
        internal static string IsPartOfMiniNest {
            get {
                return ResourceManager.GetString("IsPartOfMiniNest", resourceCulture);
            }
        }
        internal static string JoggleBend {
            get {
                return ResourceManager.GetString("JoggleBend", resourceCulture);
            }
        }
        internal static string Joining {
            get {
                return ResourceManager.GetString("Joining", resourceCulture);
            }
        }
        internal static string MachineName {
            get {
                return ResourceManager.GetString("MachineName", resourceCulture);
            }
        }
        internal static string MASCH {
            get {
                return ResourceManager.GetString("MASCH", resourceCulture);
            }
        }
        internal static string MAT {
            get {
                return ResourceManager.GetString("MAT", resourceCulture);
            }
        }
        internal static string Method {
            get {
                return ResourceManager.GetString("Method", resourceCulture);
            }
        }
        internal static string MiniNestName {
            get {
                return ResourceManager.GetString("MiniNestName", resourceCulture);
            }
        }
        internal static string MiniNestSwitch {
            get {
                return ResourceManager.GetString("MiniNestSwitch", resourceCulture);
            }
        }
        internal static string MirrorIndex {
            get {
                return ResourceManager.GetString("MirrorIndex", resourceCulture);
            }
        }
        internal static string NcName {
            get {
                return ResourceManager.GetString("NcName", resourceCulture);
            }
        }
        internal static string NotSupportedGeoError {
            get {
                return ResourceManager.GetString("NotSupportedGeoError", resourceCulture);
            }
        }
        internal static string NumberOfContours {
            get {
                return ResourceManager.GetString("NumberOfContours", resourceCulture);
            }
        }
        internal static string NumberOfPartCopies {
            get {
                return ResourceManager.GetString("NumberOfPartCopies", resourceCulture);
            }
        }
        internal static string NumberOfParts {
            get {
                return ResourceManager.GetString("NumberOfParts", resourceCulture);
            }
        }
        internal static string NumberOfSubParts {
            get {
                return ResourceManager.GetString("NumberOfSubParts", resourceCulture);
            }
        }
        internal static string PartInformation {
            get {
                return ResourceManager.GetString("PartInformation", resourceCulture);
            }
        }
        internal static string PartName {
            get {
                return ResourceManager.GetString("PartName", resourceCulture);
            }
        }
        internal static string PistonTool {
            get {
                return ResourceManager.GetString("PistonTool", resourceCulture);
            }
        }
        internal static string PreBendAngle {
            get {
                return ResourceManager.GetString("PreBendAngle", resourceCulture);
            }
        }
        internal static string PreFinalBending {
            get {
                return ResourceManager.GetString("PreFinalBending", resourceCulture);
            }
        }
        internal static string Punching {
            get {
                return ResourceManager.GetString("Punching", resourceCulture);
            }
        }
        internal static string Revision {
            get {
                return ResourceManager.GetString("Revision", resourceCulture);
            }
        }
        internal static string RGLWK {
            get {
                return ResourceManager.GetString("RGLWK", resourceCulture);
            }
        }
        internal static string ROTALLOWED {
            get {
                return ResourceManager.GetString("ROTALLOWED", resourceCulture);
            }
        }
        internal static string RotationSwitch {
            get {
                return ResourceManager.GetString("RotationSwitch", resourceCulture);
            }
        }
        internal static string ScratchFreeNeeded {
            get {
                return ResourceManager.GetString("ScratchFreeNeeded", resourceCulture);
            }
        }
        internal static string SheetId {
            get {
                return ResourceManager.GetString("SheetId", resourceCulture);
            }
        }
        internal static string Shortening {
            get {
                return ResourceManager.GetString("Shortening", resourceCulture);
            }
        }
        internal static string SingleBending {
            get {
                return ResourceManager.GetString("SingleBending", resourceCulture);
            }
        }
        internal static string StandardBend {
            get {
                return ResourceManager.GetString("StandardBend", resourceCulture);
            }
        }
        internal static string StartRadius {
            get {
                return ResourceManager.GetString("StartRadius", resourceCulture);
            }
        }
        internal static string SwingFolding {
            get {
                return ResourceManager.GetString("SwingFolding", resourceCulture);
            }
        }
        internal static string TableName {
            get {
                return ResourceManager.GetString("TableName", resourceCulture);
            }
        }
        internal static string TABS {
            get {
                return ResourceManager.GetString("TABS", resourceCulture);
            }
        }
        internal static string Technique {
            get {
                return ResourceManager.GetString("Technique", resourceCulture);
            }
        }
        internal static string Thickness {
            get {
                return ResourceManager.GetString("Thickness", resourceCulture);
            }
        }
        internal static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        internal static string TKUND {
            get {
                return ResourceManager.GetString("TKUND", resourceCulture);
            }
        }
        internal static string ToolId {
            get {
                return ResourceManager.GetString("ToolId", resourceCulture);
            }
        }
        internal static string ToolType {
            get {
                return ResourceManager.GetString("ToolType", resourceCulture);
            }
        }
        internal static string True {
            get {
                return ResourceManager.GetString("True", resourceCulture);
            }
        }
        internal static string TwinLineSwitch {
            get {
                return ResourceManager.GetString("TwinLineSwitch", resourceCulture);
            }
        }
        internal static string TwinLineX {
            get {
                return ResourceManager.GetString("TwinLineX", resourceCulture);
            }
        }
        internal static string TwinLineY {
            get {
                return ResourceManager.GetString("TwinLineY", resourceCulture);
            }
        }
        internal static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        internal static string WaveBend {
            get {
                return ResourceManager.GetString("WaveBend", resourceCulture);
            }
        }
        internal static string WERKSTOFF {
            get {
                return ResourceManager.GetString("WERKSTOFF", resourceCulture);
            }
        }
        internal static string WrongExtensionError {
            get {
                return ResourceManager.GetString("WrongExtensionError", resourceCulture);
            }
        }
        internal static string X {
            get {
                return ResourceManager.GetString("X", resourceCulture);
            }
        }
        internal static string Y {
            get {
                return ResourceManager.GetString("Y", resourceCulture);
            }
        }
        internal static string Z {
            get {
                return ResourceManager.GetString("Z", resourceCulture);
            }
        }
    }
}
