using System.Windows.Media;
 
namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
    /// <summary>
    /// Represents our new class with <see cref="System.Windows.Media.Pen"/> objects.
    /// </summary>
    public class MelradexGeoFactoryPens
    {
        #region Constructors
        /// <summary>
        /// Default constructor for the <see cref="Pen"/> objects. 
        /// </summary>
        public MelradexGeoFactoryPens()
        {
            // Pen objects for the simple colors (with a thickness of 1d).
            BackGroundColor = Brushes.Transparent.GetAsFrozen() as Brush;
            // Each pen is frozen so it is read-only and can be shared between threads and drawings
            // without copying.
            PenBendZoneLines = new Pen(new SolidColorBrush(Colors.Blue), 1d).GetAsFrozen() as Pen;
            PenBlack = new Pen(new SolidColorBrush(Colors.Black), 1d).GetAsFrozen() as Pen;
            PenBlue = new Pen(new SolidColorBrush(Colors.Blue), 1d).GetAsFrozen() as Pen;
            PenCyan = new Pen(new SolidColorBrush(Colors.Cyan), 1d).GetAsFrozen() as Pen;
            PenGreen = new Pen(new SolidColorBrush(Colors.DarkGreen), 1d).GetAsFrozen() as Pen;
            // Same colour and width as PenGreen, but a separate object, so either can be replaced
            // without touching the other.
            PenGreenText = new Pen(new SolidColorBrush(Colors.DarkGreen), 1d).GetAsFrozen() as Pen;
            PenMagenta = new Pen(new SolidColorBrush(Color.FromArgb(255, 128, 0, 128)), 1d).GetAsFrozen() as Pen;
            PenRed = new Pen(new SolidColorBrush(Color.FromArgb(255, 255, 0, 0)), 1d).GetAsFrozen() as Pen;
            // Despite the name this pen is black, as its summary states.
            PenWhite = new Pen(new SolidColorBrush(Colors.Black), 1d).GetAsFrozen() as Pen;
            // This is the only pen drawn 2 units thick; all others are 1.
            PenYellow = new Pen(new SolidColorBrush(Color.FromArgb(255, 255, 255, 0)), 2d).GetAsFrozen() as Pen;
        }
        #endregion
        #region Properties
        ///<summary>This Property defines the pen resp. the background color.</summary>   
        public Brush BackGroundColor { get; set; }
        ///<summary>This Property defines the pen for the bend zone lines.</summary>  
        public Pen PenBendZoneLines { get; set; }
        ///<summary>This Property defines the pen color "Black".</summary>
        public Pen PenBlack { get; set; }
        ///<summary>This Property defines the pen color "Blue".</summary>
        public Pen PenBlue { get; set; }
        ///<summary>This Property defines the pen color "Cyan".</summary>
        public Pen PenCyan { get; set; }
        ///<summary>This Property defines the pen color "Green".</summary>
        public Pen PenGreen
        {
            get;
            set;
        }
        ///<summary>Its the same as PenGreen.</summary>
        public Pen PenGreenText { get; set; }
        ///<summary>This Property defines the pen color "Magenta".</summary>
        public Pen PenMagenta { get; set; }
        ///<summary>This Property defines the pen color "Red".</summary>
        public Pen PenRed { get; set; }
        ///<summary>This Property defines the pen "White", which is drawn in black.</summary>
        public Pen PenWhite { get; set; }
        ///<summary>This Property defines the pen color Yellow".</summary>
        public Pen PenYellow { get; set; }
        #endregion
    }
}
