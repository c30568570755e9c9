namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Settings
{
    using System.Windows.Media;

    /// <summary>
    /// GeoCanvasSetting contains all settings used in the GeoCanvas
    /// </summary>
    public class GeoCanvasSetting : BaseSetting
    {
        #region Fields
        /// <summary>
        /// Determine if Bending Lines are visible
        /// </summary>
        private bool showBendLines = true;

        /// <summary>
        /// Determine if Bend Zones are visible
        /// </summary>
        private bool showBendZone = true;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Standard Constructor, sets all values to default values
        /// </summary>
        public GeoCanvasSetting()
            : base()
        {
            // Defaults for the canvas. WindowBuffer 1.0 is applied on the second fit, ZoomFactor
            // 0.1 per wheel step, DragDelay 300 ms, and a move of 20 within the delay resets the
            // timer.
            this.WindowBuffer = 1.0;
            this.ZoomFactor = 0.1;
            this.DragDelay = 300.0;
            this.DeltaDragDelay = 20.0;
            // Dash array and offset are multiples of the pen thickness of 1. This gives 10 units
            // drawn and 10 left blank, with the pattern start shifted by one dash.
            this.ZoomWindowPen = new Pen(Brushes.Black, 1) { DashStyle = new DashStyle(new System.Collections.Generic.List<double>() { 10, 10 }, 10) };
            this.IsReloaded = false;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the Buffer, when fit second time with includeObjects
        /// </summary>
        public double WindowBuffer
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Zoom Factor by one wheel step
        /// </summary>
        public double ZoomFactor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Drag Delay in Milli Seconds
        /// </summary>
        public double DragDelay
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Drag Delta(Size) in which the Timer is reset
        /// </summary>
        public double DeltaDragDelay
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets the Pen of the Zoom Window
        /// </summary>
        public Pen ZoomWindowPen
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets if the Canvas is Reloaded
        /// </summary>
        public bool IsReloaded
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets if Bending Lines are visible
        /// </summary>
        public bool ShowBendLines
        {
            get { return showBendLines; }
            set
            {
                // PropertyChanged fires only on a real change, so assigning the same value causes
                // no redraw of bound views.
                if (showBendLines != value)
                {
                    showBendLines = value;
                    OnPropertyChanged("ShowBendLines");
                }
            }
        }
        /// <summary>
        /// Gets or sets if Bend Zones are visible
        /// </summary>
        public bool ShowBendZone
        {
            get { return showBendZone; }
            set
            {
                if (showBendZone != value)
                {
                    showBendZone = value;
                    OnPropertyChanged("ShowBendZone");
                }
            }
        }

        /// <summary>
        /// Gets or sets if Tooltips should be shown on the canvas
        /// </summary>
        public bool ShowToolTips
        {
            // A plain auto property, so unlike ShowBendLines and ShowBendZone a change here raises
            // no PropertyChanged.
            get;
            set;
        }
        #endregion Properties
    }
}
