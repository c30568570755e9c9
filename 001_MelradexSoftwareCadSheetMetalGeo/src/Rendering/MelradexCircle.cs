/*
 * Draws a circle in one of two ways: as a single plain ellipse when it is solid, or as a full-turn
 * closed arc through the round-visual dashing code. Its hitbox is an ellipse drawn with the hitbox
 * pen at the circle's visual radius plus HitboxSize.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
    /// <inheritdoc />
    /// <summary>
    /// class for Circles
    /// </summary>
    public class MelradexCircle : MelradexRoundVisual
    {
        public double Radius { get; set; }

        internal override void InitializeToolFunctions()
        {
            Action drawEllipse = new Action(() =>
            {
                double radiusHitbox = ConvertToVisual(Radius) + HitboxComponent.HitboxSize;
                var centerPoint = ConvertToVisual(CenterPoint);

                DrawingContext.DrawEllipse(
                    Brushes.Transparent,
                    HitboxComponent.HitBoxPen, 
                    centerPoint, 
                    radiusHitbox, radiusHitbox);
            });
            
            HitboxComponent = new SingleHitboxComponent(this, drawEllipse);

            base.InitializeToolFunctions();
        }

        protected override void DrawElement()
        {
            var radius = Radius;
            // A MinDashesCount of 1 is the factory's solid setting. StartPoint is still placed on
            // the circle so that IsInClipping in the base class can measure the radius from it.
            if (MinDashesCount == 1)
            {
                var centerPoint = ConvertToVisual(CenterPoint);
                radius = ConvertToVisual(radius);
                DrawingContext.DrawEllipse(null, ActivePen, centerPoint, radius, radius);
                StartPoint = CenterPoint + new Vector(Radius, 0);
                EndPoint = StartPoint;

                return;
            }

            // For dashing, the circle becomes a clockwise arc from its rightmost point back to the
            // same point. The chord is zero, so ForceLargeArc makes the base sweep 360 degrees,
            // and IsClosed forces an even number of pieces.
            SweepDir = SweepDirection.Clockwise;
            IsClosed = true;
            ForceLargeArc = true;

            StartPoint = CenterPoint + new Vector(radius, 0);
            EndPoint = StartPoint;

            base.DrawElement();
        }
    }
}
