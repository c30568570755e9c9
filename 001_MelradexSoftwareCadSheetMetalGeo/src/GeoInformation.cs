namespace Melradex.Software.Cad.SheetMetal.GeoViewer
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using Melradex.Software.Cad.SheetMetal.GeoViewer.Settings;
    using Melradex.Software.Cad.TruTopsGeoInterface;
    using Melradex.Software.Shared.Cad.Common.Localization;

    /// <summary>
    /// Class that contains information about a Geometry, with the Settings from the Dialog
    /// </summary>
    public class GeoInformation
    {
        #region Fields

        /// <summary>
        /// Dictionary that has a Key for each BendSetting from the Settings,
        /// each Key has another Dictionary, which has a Key for each Bendingline from the Geometry,
        /// with the Values of each Setting on each Bending Line
        /// </summary>
        private Dictionary<string, Dictionary<int, string>> bendingInformationValuesDictionary =
            new Dictionary<string, Dictionary<int, string>>();

        /// <summary>
        /// Dictionary that has a Key for each ToolSetting from the Settings,
        /// each Key has another Dictionary, which has a Key for each ToolID from the Geometry,
        /// with the Values of each Setting on each Tool
        /// </summary>
        private Dictionary<string, Dictionary<int, string>> toolInformationValuesDictionary =
            new Dictionary<string, Dictionary<int, string>>();

        /// <summary>
        /// Dictionary that has a Key for each HeaderSetting from the Settings,
        /// with the Values of each Setting on the Header
        /// </summary>
        private Dictionary<string, string> headerInformationValueDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Bends wich holds all BendSettings from the Dialog
        /// </summary>
        private ObservableCollection<BendSetting> bends;

        /// <summary>
        /// Tools wich holds all ToolSettings from the Dialog
        /// </summary>
        private ObservableCollection<ToolSetting> tools;

        /// <summary>
        /// Header which holds all HeaderSettings from the Dialog 
        /// </summary>
        private ObservableCollection<HeaderSetting> header;


        /// <summary>
        /// HeaderSettingAndInformation which holds the Tuples of the HeaderSettings and the corresponding Information
        /// </summary>
        private ObservableCollection<TupleHeaderSettingValue> headerSettingAndInformation;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor, which setup all Information Dictionaries and Observable Collections 
        /// </summary>
        /// <param name="model">The Model from the ViewModel, which holds all Settings</param>
        public GeoInformation(SettingsDialogModel model)
        {
            // These are the dialog model's own collection instances, so later edits in the dialog
            // are seen here without rebuilding this object.
            this.bends = model.BendSettings;
            this.tools = model.ToolSettings;
            this.header = model.HeaderSettings;
            // One tuple per header setting, in the same order, with an empty value until a file is
            // loaded. The index of a setting in header must equal the index of its tuple, which
            // the loader and HeaderCollectionChanged rely on.
            List<TupleHeaderSettingValue> heads = this.header.Select(p => new TupleHeaderSettingValue(p, string.Empty)).ToList();
            this.HeaderSettingAndInformation = new ObservableCollection<TupleHeaderSettingValue>(heads);
            // Keeps the tuple list in step with the header settings as the dialog adds, moves,
            // removes or replaces them.
            this.header.CollectionChanged += new NotifyCollectionChangedEventHandler(this.HeaderCollectionChanged);

        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets teh property HeaderSettingAndInformation, which holds the Tuples of Header Settings and the Header Information
        /// </summary>
        public ObservableCollection<TupleHeaderSettingValue> HeaderSettingAndInformation
        {
            get
            {
                return headerSettingAndInformation;
            }

            set
            {
                headerSettingAndInformation = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Methods to add Informations from the Geomerty File to the Dictionaries
        /// </summary>
        /// <param name="file">GeometryFile</param>
        public void AddInformationsFromGeoFile(GeoFile file)
        {
            // The number of decimal places comes from the header accuracy, scaled by ten until its
            // integer part is nonzero. For example, 0.001 gives 0.01, then 0.1, then 1, so acc =
            // 3. An accuracy of 1 or more gives 0, and one of zero gives 15, the most Math.Round
            // takes.
            double accuracy = file.Header.Accuracy;
            int acc = 0;
            while ((int)accuracy == 0 && acc < 15)
            {
                accuracy *= 10;
                acc++;
            }

            // Each custom specification is split at '@' into name and value, e.g. "Coating@Zinc"
            // gives key "Coating" and value "Zinc". Text after a second '@' is dropped. An entry
            // without '@' throws IndexOutOfRangeException, and a repeated name makes ToDictionary
            // throw.
            Dictionary<string, string> dict = file.Header.CustomSpecifications.ToDictionary(x => x.Split('@')[0], x => x.Split('@')[1]);
            
            foreach (HeaderSetting set in header)
            {

                    // Dynamic settings are looked up by name in the custom specifications. If the
                    // file has no such entry, the setting is skipped and keeps its previous value.
                    if (set.IsDynamic)
                    {
                        if (dict.ContainsKey(set.ParseMappingName))
                        {
                            SetInformationValue(set, dict[set.ParseMappingName]);
                            // The stored value is already a string, so FormatValue only returns it
                            // as text without rounding.
                            this.HeaderSettingAndInformation[this.header.IndexOf(set)] = new TupleHeaderSettingValue(set, this.FormatValue(GetInformationValue(set), acc));
                        }
                    }
                    else
                    {
                        // Static settings name a public property of the header, read by
                        // reflection. If ParseMappingName matches no property name exactly,
                        // GetProperty returns null and the call throws. A null property value
                        // throws in FormatValue.
                        object value = file.Header.GetType().GetProperty(set.ParseMappingName).GetValue(file.Header); 
                        SetInformationValue(set, FormatValue(value,acc));
                        // The tuple at the setting's index is replaced rather than edited, so the
                        // collection raises a Replace notification and the bound list refreshes.
                        this.HeaderSettingAndInformation[this.header.IndexOf(set)] = new TupleHeaderSettingValue(set, GetInformationValue(set));
                    }
               
            }

            // Bend values are keyed by position in file.Bends, so 0 is the first bend.
            // GetInformationValue for bends expects that same position as its id.
            foreach (BendSetting set in bends)
            {
                for (int i = 0; i < file.Bends.Count; i++)
                {
                    object value = file.Bends[i].GetType().GetProperty(set.ParseMappingName).GetValue(file.Bends[i]);
                    SetInformationValue(set, i, FormatValue(value,acc));                  
                }
            }

            foreach (ToolSetting set in tools)
            {
                // Tool values are keyed by the tool's Id, not by the dictionary key of
                // ToolAttributes.
                foreach (KeyValuePair<int, GeoToolAttribute> tool in file.ToolAttributes)
                {
                    var toolValue = tool.Value.GetType().GetProperty(set.ParseMappingName).GetValue(tool.Value);
                    SetInformationValue(set, tool.Value.Id, FormatValue(toolValue,acc));
                }
            }
        }
        /// <summary>
        /// Get Method for a HeaderInformations for the corresponding Setting
        /// </summary>
        /// <param name="set">Setting of the Header Information to get</param>
        /// <returns>Corresponding Header Information</returns>
        public string GetInformationValue(HeaderSetting set)
        {
            // Throws KeyNotFoundException when nothing was stored for this setting, e.g. a dynamic
            // setting absent from every loaded file.
            return headerInformationValueDictionary[set.ParseMappingName];
        }

        /// <summary>
        /// Get Method for BendingLine Information for the corresponding Setting and BendingLine
        /// </summary>
        /// <param name="set">Setting of the Bending Information to get</param>
        /// <param name="bendingLineID">Bending Line of the Information to get</param>
        /// <returns>Correspnding Bending Line Information</returns>
        public string GetInformationValue(BendSetting set, int bendingLineID)
        {
            // Throws KeyNotFoundException when the setting or the bend position was never filled.
            return bendingInformationValuesDictionary[set.ParseMappingName][bendingLineID];
        }

        /// <summary>
        /// Get Method for ToolInformation for the corresponding Setting and Tool
        /// </summary>
        /// <param name="set">Setting of the Tool Information to get</param>
        /// <param name="toolID">Tool of the Information to get</param>
        /// <returns>Corresponding Tool Information</returns>
        public string GetInformationValue(ToolSetting set, int toolID)
        {
            return toolInformationValuesDictionary[set.ParseMappingName][toolID];
        }

        /// <summary>
        /// Set Method for HeaderInformation for the corresponding Setting
        /// </summary>
        /// <param name="set">Setting of the Header Information to set</param>
        /// <param name="value">Insertet Header Information</param>
        public void SetInformationValue(HeaderSetting set, string value)
        {
            this.headerInformationValueDictionary[set.ParseMappingName] = LocalizeValue(set, value);
        }

        /// <summary>
        /// Set Method for Bending Information for the corrsponding Setting and the Bending Line
        /// </summary>
        /// <param name="set">Setting of the Bending Information to set</param>
        /// <param name="bendingLineID">Bending Line on with the Information will be set</param>
        /// <param name="value">Inserted Bending Information</param>
        public void SetInformationValue(BendSetting set, int bendingLineID, string value)
        {
            // The inner dictionary is created on first use per setting. Later files overwrite
            // entries by id, and nothing here clears them.
            if (!this.bendingInformationValuesDictionary.ContainsKey(set.ParseMappingName))
            {
                this.bendingInformationValuesDictionary[set.ParseMappingName] = new Dictionary<int, string>();
            }

            this.bendingInformationValuesDictionary[set.ParseMappingName][bendingLineID] = LocalizeValue(set, value);
        }

        /// <summary>
        /// Set Method for Tool Information for the corrsponding Setting and the Tool
        /// </summary>
        /// <param name="set">Setting of the Tool Information to set</param>
        /// <param name="toolID">Tool on with the Information will be set</param>
        /// <param name="value">Inserted Tool Information</param>
        public void SetInformationValue(ToolSetting set, int toolID, string value)
        {
            if (!this.toolInformationValuesDictionary.ContainsKey(set.ParseMappingName))
            {
                this.toolInformationValuesDictionary[set.ParseMappingName] = new Dictionary<int, string>();
            }

            this.toolInformationValuesDictionary[set.ParseMappingName][toolID] = LocalizeValue(set, value);
        }

        /// <summary>
        /// Method to Generate an Observable Collection with BendSetting and Value Tuples to display it,
        /// according to the selected Bending Line ID
        /// </summary>
        /// <param name="id">ID of the Bending Line</param>
        /// <returns>Observable Collection with Tuples of BendSetting and corresponding Value for the selected Bending Line</returns>
        public ObservableCollection<TupleConfigurableSettingValue> GenerateObservableBendCollection(int id)
        {
            // The result follows the order of this.bends. Every bend setting needs a value for id,
            // otherwise GetInformationValue throws.
            List<TupleConfigurableSettingValue> bend = this.bends.Select(p => new TupleConfigurableSettingValue(p, GetInformationValue(p, id))).ToList();
            return new ObservableCollection<TupleConfigurableSettingValue>(bend);
        }

        /// <summary>
        /// Method to Generate an Observable Collection with ToolSetting and Value Tuples to display it,
        /// according to the selected Tool ID
        /// </summary>
        /// <param name="id">ID of the Tool</param>
        /// <returns>Observable Collection with Tuples of ToolSetting and corresponding Value for the selected Tools</returns>
        public ObservableCollection<TupleConfigurableSettingValue> GenerateObservableToolCollection(int id)
        {
            List<TupleConfigurableSettingValue> tool = this.tools.Select(p => new TupleConfigurableSettingValue(p, GetInformationValue(p, id))).ToList();
            return new ObservableCollection<TupleConfigurableSettingValue>(tool);
        }

        /// <summary>
        /// EventHandler for an CollectionChanged Event in the HeaderSetting Collection of the Setting Model.
        /// </summary>
        /// <param name="sender">Sender, should be the Model of the Setting Dialog / the Model of the Viewmodel</param>
        /// <param name="e">Eventargs</param>
        public void HeaderCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            
            string value;

            // Each case mirrors the change on HeaderSettingAndInformation at the same index, so
            // both lists stay aligned. Only the first item of NewItems is used.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // A setting added back shows the value stored under its mapping name from the
                    // last loaded file, or an empty string if there is none.
                    value = this.headerInformationValueDictionary.ContainsKey(((HeaderSetting)e.NewItems[0]).ParseMappingName) ? this.headerInformationValueDictionary[((HeaderSetting)e.NewItems[0]).ParseMappingName] : string.Empty;
                    this.HeaderSettingAndInformation.Add(new TupleHeaderSettingValue((HeaderSetting)e.NewItems[0], value));
                    break;
                case NotifyCollectionChangedAction.Move:
                    this.HeaderSettingAndInformation.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    this.HeaderSettingAndInformation.RemoveAt(e.OldStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    value = this.headerInformationValueDictionary.ContainsKey(((HeaderSetting)e.NewItems[0]).ParseMappingName) ? this.headerInformationValueDictionary[((HeaderSetting)e.NewItems[0]).ParseMappingName] : string.Empty;
                    this.HeaderSettingAndInformation[e.OldStartingIndex] = new TupleHeaderSettingValue((HeaderSetting)e.NewItems[0], value);
                    break;
                // On Reset the tuple list is emptied, while stored values stay in the dictionary
                // for later Add events.
                case NotifyCollectionChangedAction.Reset:                   
                    this.HeaderSettingAndInformation.Clear();
                    break;
            }
        }

        /// <summary>
        /// Localize the value from a GeoFile by a specified map in the selected Setting
        /// </summary>
        /// <param name="setting">Setting to localize</param>
        /// <param name="value">Value to localize</param>
        /// <returns>Returns the localized value</returns>
        private string LocalizeValue(ConfigurableSetting setting, string value)
        {
            // A null map, or a value that is not a key of the map, leaves the value unchanged.
            if (setting.ValueMap != null)
            {
                if (setting.ValueMap.ContainsKey(value))
                {
                    value = setting.ValueMap[value];
                }
            }

            return value;
        }

        /// <summary>
        /// Formats a given Value from the Geometry to the given Accuracy, and returns it as a string
        /// </summary>
        /// <param name="value">Value to Format</param>
        /// <param name="accuracy">Accuracy of the File</param>
        /// <returns>the formatted value as a string</returns>
        private string FormatValue(object value, int accuracy)
        {
            // Doubles are rounded to the file's decimal places, and the format drops trailing
            // zeros. For example, 2.50 with 3 places prints "2.5" and 3.0 prints "3". The current
            // culture's decimal separator is used. Math.Round throws if accuracy is above 15.
            if (value.GetType() == typeof(double))
            {
                return Math.Round((double)value, accuracy).ToString("0.##############################################");
            }
            else if (value.GetType() == typeof(bool))
            {
                // Booleans become localized text, with the resource strings as fallback.
                if ((bool)value)
                {
                    return LocalizationProvider.Current.GetLocalizedMelradexMessage(38302, Melradex.Software.Cad.SheetMetal.GeoViewer.Properties.Resources.True);
                }
                else
                {
                    return LocalizationProvider.Current.GetLocalizedMelradexMessage(38303, Melradex.Software.Cad.SheetMetal.GeoViewer.Properties.Resources.False);
                }
            }
            else
            {
                // All other types use ToString. A null value already throws at GetType above.
                return value.ToString();
            }
        }

        #endregion Methods
    }
}
