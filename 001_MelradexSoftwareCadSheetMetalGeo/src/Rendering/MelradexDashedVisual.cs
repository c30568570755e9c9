using System;
using System.Windows;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
    /// <inheritdoc />
    /// <summary>
    /// Abstract Class of visible elements which have a dash
    /// </summary>
    public abstract class MelradexDashedVisual : MelradexVisualElement
    {
        public MelradexDashedVisual()
        {
            DashSize = 10000;
            PercentDotSize = 1;
            MinDashesCount = 1;
        }

        public double DashSize { get; set; }
        public double PercentDotSize { get; set; }
        public int MinDashesCount { get; set; }
        public virtual bool IsClosed { get; set; }

        /// <summary>
        /// Number of dash-and-gap pieces along a length, at least MinDashesCount.
        /// </summary>
        protected double GetNumberOfDnDs(double length)
        {
            double numberOfDnDs = Math.Round((length - (length % DashSize)) / DashSize);

            numberOfDnDs = Math.Max(numberOfDnDs, MinDashesCount);

            // if dash is closed then we need an even number of currentDnDs
            // if dash is not closed we need an odd number of currentDnDs
            numberOfDnDs = ((numberOfDnDs % 2 != 0 && !IsClosed) || (numberOfDnDs % 2 == 0 && IsClosed))
                ? numberOfDnDs
                : ++numberOfDnDs;

            return numberOfDnDs;
        }
    }
}
