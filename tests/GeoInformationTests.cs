/*
 * Checks GeoInformation, which turns a parsed GeoFile into pairs of a display setting and its
 * formatted value, using the settings held by a SettingsDialogModel. The constructor sets up
 * localization from the shipped message catalog, then fills one GeoInformation from the
 * GeoFileTests sample. The tests cover header, bend and tool values, numbers rounded to the header
 * accuracy, and the header list staying in step with changes to the model's settings collection.
 */
namespace Melradex.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Melradex.Software.Cad.SheetMetal.GeoViewer;
    using Melradex.Software.Cad.SheetMetal.GeoViewer.Settings;
    using Melradex.Software.Cad.TruTopsGeoInterface;
    using Melradex.Software.Shared.Cad.Common.Localization;
    using Xunit;

    public class GeoInformationTests
    {
        private readonly SettingsDialogModel model;

        private readonly GeoInformation information;

        public GeoInformationTests()
        {
            // As App.OnStartup does with the catalog shipped beside the viewer.
            var catalog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Externals", "spimsgn.ger");
            using (var stream = File.OpenRead(catalog))
            {
                // The localization provider must exist before the model and GeoInformation are
                // created, because display texts such as "Standard bend" and "Yes" come from it.
                LocalizationProvider.Create(new MessagesProvider(MelradexMessageCatalog.GetMessageCatalogFromEncryptedStream(stream)));
            }

            this.model = new SettingsDialogModel();
            this.information = new GeoInformation(this.model);
            this.information.AddInformationsFromGeoFile(GeoFile.Create(GeoFileTests.SamplePath));
        }

        [Fact]
        public void ListsTheHeaderBendAndToolValuesOfAFile()
        {
            // The thickness 2.5004 is shown rounded to the header accuracy 0.001, giving 2.500 and
            // then "2.5".
            Assert.Equal("2.5", this.HeaderValue("Thickness"));
            Assert.Equal("0.001", this.HeaderValue("Accuracy"));
            Assert.Equal("Müller", this.HeaderValue("Customer"));
            Assert.Equal("Yes", this.HeaderValue("IsMM"));
            Assert.Equal("2", this.HeaderValue("NumberOfContours"));
            Assert.Equal("St37", this.HeaderValue("MAT"));
            Assert.Equal("4711", this.HeaderValue("AUFTR"));
            // A specification the file lacks stays empty.
            Assert.Equal(string.Empty, this.HeaderValue("BEZCH"));
            // The header pairs follow the model's HeaderSettings one for one and in the same
            // order.
            Assert.Equal(this.model.HeaderSettings, this.information.HeaderSettingAndInformation.Select(tuple => tuple.Setting));

            // Bends are looked up by index, 0 being the sample's single bend, while tools below
            // are looked up by tool id 1.
            var bend = this.information.GenerateObservableBendCollection(0).ToDictionary(tuple => tuple.Setting.ParseMappingName, tuple => tuple.Value);
            Assert.Equal("Standard bend", bend["Type"]);
            Assert.Equal("Air bending", bend["Method"]);
            Assert.Equal("Single bending", bend["Technique"]);
            Assert.Equal("0.5", bend["Shortening"]);
            Assert.Equal("PUNCH1", bend["PistonTool"]);

            var tool = this.information.GenerateObservableToolCollection(1).ToDictionary(tuple => tuple.Setting.ParseMappingName, tuple => tuple.Value);
            // Tool values come in the order of the model's ToolSettings.
            Assert.Equal(new[] { "T-100", "50", "25", "0", "90", "RND" }, this.model.ToolSettings.Select(setting => tool[setting.ParseMappingName]));
        }

        [Fact]
        public void HeaderValuesFollowTheSettingsAsTheyMoveGoAndComeBack()
        {
            var settings = this.model.HeaderSettings;
            var thickness = settings.Single(setting => setting.ParseMappingName == "Thickness");

            // Each step edits the model's collection directly, and the pairs must update without
            // any new call to AddInformationsFromGeoFile.
            settings.Move(settings.IndexOf(thickness), 0);
            Assert.Same(thickness, this.information.HeaderSettingAndInformation[0].Setting);
            Assert.Equal("2.5", this.information.HeaderSettingAndInformation[0].Value);

            settings.Remove(thickness);
            Assert.DoesNotContain(this.information.HeaderSettingAndInformation, tuple => tuple.Setting == thickness);

            settings.Add(thickness);
            Assert.Equal("2.5", this.information.HeaderSettingAndInformation.Last().Value);

            var replacement = new HeaderSetting { ParseMappingName = "Customer" };
            // Replacing an entry swaps in the new setting together with a value looked up for its
            // ParseMappingName.
            settings[settings.Count - 1] = replacement;
            Assert.Same(replacement, this.information.HeaderSettingAndInformation.Last().Setting);
            Assert.Equal("Müller", this.information.HeaderSettingAndInformation.Last().Value);
            Assert.Equal(settings, this.information.HeaderSettingAndInformation.Select(tuple => tuple.Setting));

            settings.Clear();
            Assert.Empty(this.information.HeaderSettingAndInformation);
        }

        [Fact]
        public void AHeaderAccuracyOfZeroShowsValuesUnrounded()
        {
            // The replacement sets the header accuracy line from 0.001 to 0.
            var file = GeoFile.Create(new StringReader(GeoFileTests.SampleWith("1\r\n0.001\r\n0\r\n1\r\n##~~", "1\r\n0\r\n0\r\n1\r\n##~~")));
            var information = new GeoInformation(this.model);

            // The five-second limit makes the test fail rather than hang if formatting with a zero
            // accuracy never finishes.
            Assert.True(Task.Run(() => information.AddInformationsFromGeoFile(file)).Wait(5000));
            Assert.Equal("2.5004", information.HeaderSettingAndInformation.Single(tuple => tuple.Setting.ParseMappingName == "Thickness").Value);
        }

        private string HeaderValue(string parseMappingName)
        {
            return this.information.HeaderSettingAndInformation.Single(tuple => tuple.Setting.ParseMappingName == parseMappingName).Value;
        }
    }
}
