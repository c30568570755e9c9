namespace Melradex.Software.Cad.SheetMetal.GeoViewer.View
{
    using System.Drawing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Melradex.Software.Cad.SheetMetal.GeoViewer.ViewModel;
    using Melradex.Software.Shared.Cad.Common.Localization;

    /// <summary>
    /// Interaction logic for MelradexMessageBox.xaml
    /// </summary>
    public partial class MelradexMessageBox : Window
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MelradexMessageBox"/> class.
        /// CTOR of the MelradexMessageBox
        /// </summary>
        /// <param name="type">The type of the Message Box</param>
        /// <param name="message">Message of the MessageBox</param>
        public MelradexMessageBox(MelradexMessageBoxType type, string message)
        {
            this.InitializeComponent();
            this.MessageBoxType = type;
            // Only Error and Information set the title and icon; for any other type both keep
            // their XAML defaults.
            switch (this.MessageBoxType)
            {
                case MelradexMessageBoxType.Error:
                    this.Title = LocalizationProvider.Current.GetLocalizedMelradexMessage(38205, Properties.Resources.Error);
                    this.MessageBoxImage.Source = MelradexMessageBox.ToImageSource(SystemIcons.Error);
                    break;
                case MelradexMessageBoxType.Information:
                    this.Title = LocalizationProvider.Current.GetLocalizedMelradexMessage(38203, Properties.Resources.Information);
                    this.MessageBoxImage.Source = MelradexMessageBox.ToImageSource(SystemIcons.Information);
                    break;
            }

            this.MessageBoxText.Text = message;
            // DialogResult is never set, so ShowDialog returns false however the box is closed.
            this.OkButton.Command = new RelayCommand(p => this.Close());
        }

        #endregion Constructors
        #region Methods
        /// <summary>
        /// Sets the Symbol for the symbol Image
        /// </summary>
        /// <param name="icon">icon which has to be an <see cref="Icon"/></param>
        /// <returns>a Symbol of the type <see cref="ImageSource"/></returns>
        public static ImageSource ToImageSource(Icon icon)
        {
            // Int32Rect.Empty takes the whole icon, and the empty size options keep its own size,
            // so the image matches the system icon size.
            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
        #endregion Methods
        #region Properties

        /// <summary>
        /// Gets or sets the MelradexMessageBoxType from the MessageBox
        /// </summary>
        private MelradexMessageBoxType MessageBoxType
        {
            get; set;
        }

        #endregion Properties
    }
}
