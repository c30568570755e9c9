/*
 * Builds default lists of bend, tool and header settings, each held in an ObservableCollection
 * that an instance property initializer fills. Every new SettingsDialogModel therefore gets its
 * own fresh entries rather than sharing them with other instances, and every entry starts with
 * IsVisible true. Each entry pairs a literal ParseMappingName with a LocalizedName taken from
 * LocalizationProvider.Current. The first three bend entries also carry a ValueMap from GeoBend
 * enum member names to localized text. No methods act on the lists here; callers read or replace
 * them through the public properties.
 */
using Melradex.Software.Cad.SheetMetal.GeoViewer.Settings;
using Melradex.Software.Cad.TruTopsGeoInterface;
using Melradex.Software.Shared.Cad.Common.Localization;
using System.Collections.ObjectModel;

using Resources = Melradex.Software.Cad.SheetMetal.GeoViewer.Properties.Resources;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer
{
    /// <summary>
    /// Holds only data: three auto-properties whose initializers run when an instance is
    /// constructed, before any constructor body. All localization lookups therefore happen at that
    /// moment, so the LocalizedName and ValueMap texts reflect whatever
    /// LocalizationProvider.Current returns then, and a new instance repeats the lookups. The class
    /// implements no change notification of its own. Assigning a new collection to a property is
    /// not announced, while adding or removing items in an existing collection raises
    /// ObservableCollection's CollectionChanged event.
    /// </summary>
    public class SettingsDialogModel
    {
        /// <summary>
        /// Ten bend settings, all visible. Only the first three, Type, Method and Technique, get a
        /// ValueMap, holding 7, 5 and 6 pairs. The keys come from ToString() on GeoBend enum
        /// members, which yields the member name: GeoBend.BendingType.HemBend becomes the key
        /// "HemBend", paired with the lookup for id 38001 and Resources.HemBend. SwingFolding
        /// appears both as a BendingType and as a BendingMethod, and both maps call the lookup with
        /// id 38006 and Resources.SwingFolding. They are separate dictionaries, so the shared key
        /// does not collide. The remaining seven entries, BendAngle through DieTool, carry no
        /// ValueMap.
        /// </summary>
        public ObservableCollection<BendSetting> BendSettings { get; set; } = new ObservableCollection<BendSetting>(new[]
            {
                new BendSetting{IsVisible = true,  ParseMappingName = "Type",        LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38051, Resources.BendType),
                    ValueMap = new SerializableDictionary<string, string>
                    {
                        { GeoBend.BendingType.StandardBend.ToString(), LocalizationProvider.Current.GetLocalizedMelradexMessage(38000, Resources.StandardBend) },
                        { GeoBend.BendingType.HemBend.ToString(),      LocalizationProvider.Current.GetLocalizedMelradexMessage(38001, Resources.HemBend) },
                        { GeoBend.BendingType.WaveBend.ToString(),     LocalizationProvider.Current.GetLocalizedMelradexMessage(38002, Resources.WaveBend) },
                        { GeoBend.BendingType.FlatBend.ToString(),     LocalizationProvider.Current.GetLocalizedMelradexMessage(38003, Resources.FlatBend) },
                        { GeoBend.BendingType.JoggleBend.ToString(),   LocalizationProvider.Current.GetLocalizedMelradexMessage(38004, Resources.JoggleBend) },
                        { GeoBend.BendingType.BendInHem.ToString(),    LocalizationProvider.Current.GetLocalizedMelradexMessage(38005, Resources.BendInHem) },
                        { GeoBend.BendingType.SwingFolding.ToString(), LocalizationProvider.Current.GetLocalizedMelradexMessage(38006, Resources.SwingFolding) }
                    } 
                },
                new BendSetting{IsVisible = true, ParseMappingName = "Method",      LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38052, Resources.Method),
                    ValueMap = new SerializableDictionary<string, string>
                    {
                        { GeoBend.BendingMethod.AirBending.ToString(),       LocalizationProvider.Current.GetLocalizedMelradexMessage(38009, Resources.AirBending) },
                        { GeoBend.BendingMethod.Coining.ToString(),          LocalizationProvider.Current.GetLocalizedMelradexMessage(38010, Resources.Coining) },
                        { GeoBend.BendingMethod.Flattening.ToString(),       LocalizationProvider.Current.GetLocalizedMelradexMessage(38011, Resources.Flattening) },
                        { GeoBend.BendingMethod.FoldedSeamWithGap.ToString(),LocalizationProvider.Current.GetLocalizedMelradexMessage(38012, Resources.FoldedSeamWithGap) },
                        { GeoBend.BendingMethod.SwingFolding.ToString(),     LocalizationProvider.Current.GetLocalizedMelradexMessage(38006, Resources.SwingFolding) }
                    }
                },
                new BendSetting{IsVisible = true, ParseMappingName = "Technique",   LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38053, Resources.Technique),
                    ValueMap = new SerializableDictionary<string, string>
                    {
                        { GeoBend.BendingTechnique.SingleBending.ToString(), LocalizationProvider.Current.GetLocalizedMelradexMessage(38016, Resources.SingleBending) },
                        { GeoBend.BendingTechnique.PreFinalBending.ToString(), LocalizationProvider.Current.GetLocalizedMelradexMessage(38017, Resources.PreFinalBending) },
                        { GeoBend.BendingTechnique.Imprinting.ToString(), LocalizationProvider.Current.GetLocalizedMelradexMessage(38018, Resources.Imprinting) },
                        { GeoBend.BendingTechnique.Joining.ToString(), LocalizationProvider.Current.GetLocalizedMelradexMessage(38019, Resources.Joining) },
                        { GeoBend.BendingTechnique.Forming.ToString(), LocalizationProvider.Current.GetLocalizedMelradexMessage(38020, Resources.Forming) },
                        { GeoBend.BendingTechnique.Punching.ToString(), LocalizationProvider.Current.GetLocalizedMelradexMessage(38021, Resources.Punching) }
                    }
    },
                new BendSetting{IsVisible = true, ParseMappingName = "BendAngle",      LocalizedName =LocalizationProvider.Current.GetLocalizedMelradexMessage(38054, Resources.BendAngle)},
                new BendSetting{IsVisible = true, ParseMappingName = "PreBendAngle",   LocalizedName =LocalizationProvider.Current.GetLocalizedMelradexMessage(38055,Resources.PreBendAngle)},
                new BendSetting{IsVisible = true, ParseMappingName = "StartRadius",    LocalizedName =LocalizationProvider.Current.GetLocalizedMelradexMessage(38056,Resources.StartRadius)},
                new BendSetting{IsVisible = true, ParseMappingName = "BendRadius",     LocalizedName =LocalizationProvider.Current.GetLocalizedMelradexMessage(38057,Resources.BendRadius)},
                new BendSetting{IsVisible = true, ParseMappingName = "Shortening",     LocalizedName =LocalizationProvider.Current.GetLocalizedMelradexMessage(38058,Resources.Shortening)},
                new BendSetting{IsVisible = true, ParseMappingName = "PistonTool",     LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38059,Resources.PistonTool)},
                new BendSetting{IsVisible = true, ParseMappingName = "DieTool",        LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38060,Resources.DieTool)},
            });

        /// <summary>
        /// Six tool settings, each visible and without a ValueMap, using lookup ids 38134 through
        /// 38139 in the order written. The ObservableCollection constructor copies the array in
        /// sequence, so this element order is the order seen when enumerating ToolSettings.
        /// ParseMappingName values such as "X" or "ToolType" are plain string literals, so the
        /// compiler does not check their spelling against any member.
        /// </summary>
        public ObservableCollection<ToolSetting> ToolSettings { get; set; } = new ObservableCollection<ToolSetting>(new[]
        {
                new ToolSetting{IsVisible = true,  ParseMappingName = "ToolId",      LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38134,Resources.ToolId)},
                new ToolSetting{IsVisible = true,  ParseMappingName = "X",           LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38135,Resources.X)},
                new ToolSetting{IsVisible = true,  ParseMappingName = "Y",           LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38136,Resources.Y)},
                new ToolSetting{IsVisible = true,  ParseMappingName = "Z",           LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38137,Resources.Z)},
                new ToolSetting{IsVisible = true,  ParseMappingName = "Alignment",   LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38138,Resources.Alignment)},
                new ToolSetting{IsVisible = true,  ParseMappingName = "ToolType",        LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38139,Resources.ToolType)},
            });

        /// <summary>
        /// Header fields are split by IsDynamic. The first 34 entries, Version through MirrorIndex,
        /// have IsDynamic false, and the last 15, AUFTR through ScratchFreeNeeded, have IsDynamic
        /// true; all 49 are visible. The blank lines inside the initializer only group entries
        /// visually and add nothing to the collection. Lookup ids rise in step with position: 38066
        /// to 38099 for the non-dynamic group and 38111 to 38122 for the first twelve dynamic ones.
        /// The last three dynamic entries, Coating, FoilType and ScratchFreeNeeded, use ids 60542
        /// to 60544.
        /// </summary>
        public ObservableCollection<HeaderSetting> HeaderSettings { get; set; } = new ObservableCollection<HeaderSetting>(new[]
            {
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "Version",          LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38066,Resources.Version) },
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "Revision",         LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38067,Resources.Revision)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "Date",             LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38068,Resources.Date)},

                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "IsMM",             LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38069,Resources.IsMM)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "Accuracy",         LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38070,Resources.Accuracy)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "Is2D",             LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38071,Resources.Is2D)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "NumberOfParts",    LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38072,Resources.NumberOfParts)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "DrawingNumber",    LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38073,Resources.DrawingNumber)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "DrawingDescription", LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38074,Resources.DrawingDescription)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "Customer",         LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38075,Resources.Customer)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "Creator",          LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38076,Resources.Creator)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "Contract",         LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38077,Resources.Contract)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "SheetId",          LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38078,Resources.SheetId)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "Thickness",        LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38079,Resources.Thickness)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "NcName",           LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38080,Resources.NcName)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "TableName",        LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38081,Resources.TableName)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "MachineName",      LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38082,Resources.MachineName)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "RotationSwitch",   LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38083,Resources.RotationSwitch)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "MiniNestSwitch",   LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38084,Resources.MiniNestSwitch)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "DisposalType",     LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38085,Resources.DisposalType)},

                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "TwinLineSwitch",   LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38086,Resources.TwinLineSwitch)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "BlockSwitch",      LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38087,Resources.BlockSwitch)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "TwinLineX",        LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38088,Resources.TwinLineX)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "TwinLineY",        LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38089,Resources.TwinLineY)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "IsLaserPart",      LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38090,Resources.IsLaserPart)},
                
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "IsPartOfMiniNest", LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38091,Resources.IsPartOfMiniNest)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "MiniNestName",     LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38092,Resources.MiniNestName)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "PartName",         LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38093,Resources.PartName)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "PartInformation",  LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38094,Resources.PartInformation)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "NumberOfContours",LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38095,Resources.NumberOfContours)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "NumberOfPartCopies",LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38096,Resources.NumberOfPartCopies)},
                
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "NumberOfSubParts", LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38097,Resources.NumberOfSubParts)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "IsMirrored",       LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38098,Resources.IsMirrored)},
                new HeaderSetting{IsVisible = true, IsDynamic = false, ParseMappingName = "MirrorIndex",      LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38099,Resources.MirrorIndex)},

                new HeaderSetting{IsVisible = true, IsDynamic = true,  ParseMappingName = "AUFTR",            LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38111,Resources.AUFTR)},
                new HeaderSetting{IsVisible = true, IsDynamic = true,  ParseMappingName = "BEZCH",            LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38112,Resources.BEZCH)},
                new HeaderSetting{IsVisible = true, IsDynamic = true,  ParseMappingName = "ANSI_CODEPAGE",    LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38113,Resources.ANSI_CODEPAGE)},

                new HeaderSetting{IsVisible = true, IsDynamic = true,  ParseMappingName = "IDENT",            LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38114,Resources.IDENT)},
                new HeaderSetting{IsVisible = true, IsDynamic = true,  ParseMappingName = "MASCH",            LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38115,Resources.MASCH)},
                new HeaderSetting{IsVisible = true, IsDynamic = true,  ParseMappingName = "WERKSTOFF",        LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38116,Resources.WERKSTOFF)},
                new HeaderSetting{IsVisible = true, IsDynamic = true,  ParseMappingName = "MAT",              LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38117,Resources.MAT)},

                new HeaderSetting{IsVisible = true, IsDynamic = true,  ParseMappingName = "ROTALLOWED",       LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38118,Resources.ROTALLOWED)},
                new HeaderSetting{IsVisible = true, IsDynamic = true,  ParseMappingName = "BEARB",            LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38119,Resources.BEARB)},
                new HeaderSetting{IsVisible = true, IsDynamic = true,  ParseMappingName = "TKUND",            LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38120,Resources.TKUND)},
                new HeaderSetting{IsVisible = true, IsDynamic = true,  ParseMappingName = "RGLWK",            LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38121,Resources.RGLWK)},
                new HeaderSetting{IsVisible = true, IsDynamic = true,  ParseMappingName = "TABS",             LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(38122,Resources.TABS)},
                new HeaderSetting{IsVisible = true, IsDynamic = true, ParseMappingName = "Coating",          LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(60542,Resources.Coating)},
                new HeaderSetting{IsVisible = true, IsDynamic = true, ParseMappingName = "FoilType",          LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(60543,Resources.FoilType)},
                new HeaderSetting{IsVisible = true, IsDynamic = true, ParseMappingName = "ScratchFreeNeeded", LocalizedName = LocalizationProvider.Current.GetLocalizedMelradexMessage(60544,Resources.ScratchFreeNeeded)},
            });
    }
}
