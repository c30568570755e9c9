/*
 * Backs the settings dialog by keeping three ordered lists of header, bend and tool settings, each
 * entry with a show/hide flag. The user can reorder the lists with buttons or drag and drop, and
 * the lists are stored in the application's Properties.Settings store. The model supplies the
 * default entries. On construction the stored lists are checked and replaced by the defaults when
 * any is missing or empty, then applied to the in-memory lists by Load. Save stores only each
 * entry's name and visibility, in current order. Load matches stored entries by name to reorder
 * and toggle the existing entries, and never creates new ones.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Melradex.Software.Cad.SheetMetal.GeoViewer.Properties;
using Melradex.Software.Cad.SheetMetal.GeoViewer.Settings;
using WPF.JoshSmith.ServiceProviders.UI;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.ViewModel
{
    public class SettingsDialog : ViewModelBase<SettingsDialogModel>
    {
        public SettingsDialog() : this(new SettingsDialogModel())
        {
        }

        /// <summary>
        /// Order matters: Reset and Save run first so that Load, which enumerates the stored lists,
        /// finds three non-null lists. On a first run Load then reapplies the defaults that were
        /// just saved.
        /// </summary>
        public SettingsDialog(SettingsDialogModel model) : base(model)
        {
            if (!HasSynchronizedSettings())
            {
                // We save the settings, to avoid error messages on load.
                Reset();
                Save();
            }

            Load();
        }

        private RelayCommand bendValueInformationDownCommand = null;

        public RelayCommand BendValueInformationDownCommand
        {
            get
            {
                // Each command is built on first access and reused afterwards. The parameter must
                // be the BendSetting to move, or the cast throws.
                return this.bendValueInformationDownCommand ??
                       (this.bendValueInformationDownCommand =
                           new RelayCommand(p => MoveDown(Model.BendSettings, (BendSetting)p)));
            }
        }

        private RelayCommand bendValueInformationUpCommand = null;

        public RelayCommand BendValueInformationUpCommand
        {
            get
            {
                return this.bendValueInformationUpCommand ??
                       (this.bendValueInformationUpCommand =
                           new RelayCommand(p => MoveUp(Model.BendSettings, (BendSetting)p)));
            }
        }

        private RelayCommand headerValueInformationUpCommand = null;

        public RelayCommand HeaderValueInformationDownCommand
        {
            get
            {
                // The Up field is declared above the Down property here, but each property reads
                // and fills its own matching field.
                return this.headerValueInformationDownCommand ??
                       (this.headerValueInformationDownCommand =
                           new RelayCommand(p => MoveDown(Model.HeaderSettings, (HeaderSetting)p)));
            }
        }

        private RelayCommand headerValueInformationDownCommand = null;

        public RelayCommand HeaderValueInformationUpCommand
        {
            get
            {
                return this.headerValueInformationUpCommand ??
                       (this.headerValueInformationUpCommand =
                           new RelayCommand(p => MoveUp(Model.HeaderSettings, (HeaderSetting)p)));
            }
        }

        private RelayCommand toolValueInformationUpCommand = null;

        public RelayCommand ToolValueInformationDownCommand
        {
            get
            {
                return this.toolValueInformationDownCommand ??
                       (this.toolValueInformationDownCommand =
                           new RelayCommand(p => MoveDown(Model.ToolSettings, (ToolSetting)p)));
            }
        }

        private RelayCommand toolValueInformationDownCommand = null;

        public RelayCommand ToolValueInformationUpCommand
        {
            get
            {
                return this.toolValueInformationUpCommand ??
                       (this.toolValueInformationUpCommand =
                           new RelayCommand(p => MoveUp(Model.ToolSettings, (ToolSetting)p)));
            }
        }

        private RelayCommand saveCommand = null;

        public RelayCommand SaveCommand
        {
            get
            {
                return this.saveCommand ??
                       (this.saveCommand = new RelayCommand(p =>
                       {
                           // Saves first, then closes the dialog only when the view has supplied a
                           // CloseAction. Without one the dialog stays open after saving.
                           Save();

                           if (CloseAction != null)
                               CloseAction();
                       }));
            }
        }

        private RelayCommand initDragDropCommand = null;

        public RelayCommand InitDragDropCommand
        {
            get
            {
                return this.initDragDropCommand ??
                       (this.initDragDropCommand = new RelayCommand(p =>
                       {
                           // The parameter must be the ListView itself. The item type comes from
                           // the first item, so an empty list gets no drag-and-drop setup, and a
                           // list of any other item type is left alone.
                           var listView = (ListView)p;

                           if (!listView.Items.IsEmpty)
                           {
                               Type itemType = listView.Items[0].GetType();

                               if (itemType == typeof(HeaderSetting))
                                   InitDragDrop<HeaderSetting>(listView);
                               else if (itemType == typeof(BendSetting))
                                   InitDragDrop<BendSetting>(listView);
                               else if (itemType == typeof(ToolSetting))
                                   InitDragDrop<ToolSetting>(listView);
                           }
                       }));
            }
        }

        private RelayCommand resetCommand = null;

        public RelayCommand ResetCommand
        {
            get
            {
                return this.resetCommand ??
                       (this.resetCommand = new RelayCommand(p => { Reset(); }));
            }
        }

        public Action CloseAction { get; set; }

        public ObservableCollection<BendSetting> BendSettings => Model.BendSettings;

        public ObservableCollection<HeaderSetting> HeaderSettings => Model.HeaderSettings;

        public ObservableCollection<ToolSetting> ToolSettings => Model.ToolSettings;

        public void Save()
        {
            // To avoid error messages like "Unknown error while parsing xml settings files, see protocol file for details." we clear the saved settings before we save them.
            Properties.Settings.Default.XmlHeaderSettings = new List<SerializableSetting>();
            Properties.Settings.Default.XmlBendSettings = new List<SerializableSetting>();
            Properties.Settings.Default.XmlToolSettings = new List<SerializableSetting>();

            // ToList<SerializableSetting> upcasts each entry, and SaveTo appends new copies of
            // them. The stored order is therefore the lists' current order.
            SaveTo(Properties.Settings.Default.XmlHeaderSettings, Model.HeaderSettings.ToList<SerializableSetting>());
            SaveTo(Properties.Settings.Default.XmlBendSettings, Model.BendSettings.ToList<SerializableSetting>());
            SaveTo(Properties.Settings.Default.XmlToolSettings, Model.ToolSettings.ToList<SerializableSetting>());

            // The three assignments above exist only in memory until this call writes the settings
            // store.
            Properties.Settings.Default.Save();
        }

        public void Reset()
        {
            // A new model is built only to obtain default entries. Those entries are copied into
            // the existing collections, so bindings to the collection objects see the change
            // through their own notifications.
            SettingsDialogModel defaultSettings = new SettingsDialogModel();

            ResetObservableCollection(HeaderSettings, defaultSettings.HeaderSettings);
            ResetObservableCollection(BendSettings, defaultSettings.BendSettings);
            ResetObservableCollection(ToolSettings, defaultSettings.ToolSettings);

            OnPropertyChanged(nameof(HeaderSettings));
            OnPropertyChanged(nameof(BendSettings));
            OnPropertyChanged(nameof(ToolSettings));
        }

        public void Load()
        {
            // Assumes each list already holds every known entry, from the model or a prior Reset.
            // OfType drops null entries from the stored lists.
            DeserializeAndAppend(HeaderSettings, Properties.Settings.Default.XmlHeaderSettings.OfType<SerializableSetting>());
            DeserializeAndAppend(BendSettings, Properties.Settings.Default.XmlBendSettings.OfType<SerializableSetting>());
            DeserializeAndAppend(ToolSettings, Properties.Settings.Default.XmlToolSettings.OfType<SerializableSetting>());

            OnPropertyChanged(nameof(HeaderSettings));
            OnPropertyChanged(nameof(BendSettings));
            OnPropertyChanged(nameof(ToolSettings));
        }

        /// <summary>
        /// T must match the ListView's item type. InitDragDropCommand picks it from the first item.
        /// </summary>
        public void InitDragDrop<T>(ListView view) where T : ConfigurableSetting
        {
            new ListViewDragDropManager<T>(view);
        }

        public void MoveUp<TSettings>(ObservableCollection<TSettings> setList, TSettings setting) where TSettings : BaseSetting
        {
            // The setting must be in the list: IndexOf gives -1 otherwise and Move throws. The
            // first entry wraps to the end: with [A, B, C], moving A up calls Move(0, 2) and gives
            // [B, C, A].
            var currentIndex = setList.IndexOf(setting);
            var destinationIndex = currentIndex - 1;

            if (destinationIndex < 0)
                destinationIndex = setList.Count - 1;

            setList.Move(currentIndex, destinationIndex);
        }

        public void MoveDown<TSettings>(ObservableCollection<TSettings> setList, TSettings setting) where TSettings : BaseSetting
        {
            // Mirrors MoveUp, so the last entry wraps to the front. With [A, B, C], moving C down
            // calls Move(2, 0) and gives [C, A, B].
            var currentIndex = setList.IndexOf(setting);
            var destinationIndex = currentIndex + 1;

            if (destinationIndex >= setList.Count)
                destinationIndex = 0;

            setList.Move(currentIndex, destinationIndex);
        }

        private bool HasSynchronizedSettings()
        {
            var settings = Properties.Settings.Default;

            // Any one list being null or empty counts as unsynchronized, and the constructor then
            // overwrites all three with the defaults.
            if (settings.XmlBendSettings == null || settings.XmlHeaderSettings == null ||
                settings.XmlToolSettings == null)
                return false;

            if (settings.XmlBendSettings.Count == 0 ||
                settings.XmlHeaderSettings.Count == 0 ||
                settings.XmlToolSettings.Count == 0)
                return false;

            return true;
        }

        private void ResetObservableCollection<TCollectionType>(
            ObservableCollection<TCollectionType> collectionToReset,
            ObservableCollection<TCollectionType> collectionWithNewValues)
        {
            // Clears and refills in place instead of replacing the collection, because the
            // properties above return these same model collections.
            collectionToReset.Clear();

            foreach (var newValue in collectionWithNewValues)
                collectionToReset.Add(newValue);
        }

        private void SaveTo(IList<SerializableSetting> toSaveTo, IEnumerable<SerializableSetting> toSaveFrom)
        {
            foreach (var setting in toSaveFrom)
            {
                // Copies are stored rather than the entries themselves, so the stored lists hold
                // plain SerializableSetting objects with only these two fields.
                toSaveTo.Add(new SerializableSetting
                {
                    IsVisible = setting.IsVisible,
                    ParseMappingName = setting.ParseMappingName
                });
            }
        }

        private void DeserializeAndAppend<TCollectionType>(ObservableCollection<TCollectionType> collectionToLoadTo, IEnumerable<SerializableSetting> settingsList) where TCollectionType : SerializableSetting
        {
            int settingPositionInProperList = 0;

            // Saved entries are walked in stored order; the n-th one found is moved to index n,
            // so after the loop the collection's first entries follow the saved order and
            // any entry not saved keeps its relative place after them. Example: saved [C, A] over
            // current [A, B, C] gives [C, A, B].
            foreach (var setting in settingsList)
            {
                // A saved name unknown to the current defaults, e.g. after an update, gives null and
                // is skipped.
                var currentSetting = collectionToLoadTo.SingleOrDefault(p => p.ParseMappingName == setting.ParseMappingName);

                // Names must be unique within a list: SingleOrDefault above throws when two
                // entries share a ParseMappingName.
                if (currentSetting != null)
                {
                    // Move shifts every entry between the two indexes by one place. The check
                    // skips the call when the entry already sits at its target.
                    if (collectionToLoadTo.IndexOf(currentSetting) != settingPositionInProperList)
                        collectionToLoadTo.Move(collectionToLoadTo.IndexOf(currentSetting),
                            settingPositionInProperList);

                    // Only visibility is taken from the stored entry. The entry's other properties
                    // keep their default values.
                    currentSetting.IsVisible = setting.IsVisible;

                    // The position advances for every saved entry that is found, so it never
                    // passes the end of the collection.
                    settingPositionInProperList++;
                }
            }
        }
    }
}
