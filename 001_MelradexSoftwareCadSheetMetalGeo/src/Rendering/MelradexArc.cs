/*
 * Builds the hit-test outline for an arc. The arc's start, end and center are converted to visual
 * coordinates, and a closed band HitboxSize wide is drawn around the arc with a transparent fill
 * and the hitbox pen. The drawing action is handed to a SingleHitboxComponent, and the base
 * initialization then installs single selection.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
    /// <inheritdoc />
    /// <summary>
    /// class for Arcs
    /// </summary>
    public class MelradexArc : MelradexRoundVisual
    {
        internal override void InitializeToolFunctions()
        {
            Action hitboxAction = new Action(() =>
            {
                var startPoint = ConvertToVisual(StartPoint);
                var endPoint = ConvertToVisual(EndPoint);
                var centerPoint = ConvertToVisual(CenterPoint);

                // The radial vector at the start is scaled to half the hitbox size, so the band's
                // outer and inner edges lie HitboxSize/2 outside and inside the arc.
                var r1 = startPoint - centerPoint;
                r1.Normalize();
                r1 = r1 * HitboxComponent.HitboxSize / 2;

                var r2 = endPoint - centerPoint;
                r2.Normalize();
                r2 = r2 * HitboxComponent.HitboxSize / 2;

                var reverseSweepDir = SweepDir == SweepDirection.Clockwise
                    ? SweepDirection.Counterclockwise
                    : SweepDirection.Clockwise;

                // This uses the same large-arc rule as MelradexRoundVisual.DrawElement. A negative
                // angle with a clockwise sweep, or a positive angle with a counterclockwise sweep,
                // is taken as the long way round, and ForceLargeArc overrides either case.
                var angle = Vector.AngleBetween(r1, r2);
                bool largeArc;
                if ((angle < 0 && SweepDir == SweepDirection.Clockwise) ||
                    (angle > 0 && SweepDir == SweepDirection.Counterclockwise) ||
                    ForceLargeArc)
                    largeArc = true;
                else
                    largeArc = false;

                // The outer arc's radius is the distance from the center to the offset end point,
                // which is the arc radius plus HitboxSize/2.
                ArcSegment outerArc = new ArcSegment(endPoint + r2, new Size((endPoint + r2 - centerPoint).Length, (endPoint + r2 - centerPoint).Length), 0, largeArc, SweepDir, true);
                // A straight edge crosses the band at the end point, from the outer edge to the
                // inner edge.
                PathSegment startEndLine = new LineSegment(endPoint + -1 * r2, true);
                // The inner arc runs back toward the start with the reversed sweep at radius minus
                // HitboxSize/2. Because the figure is closed, the last edge returns across the
                // band to the outer start point.
                ArcSegment innerArc = new ArcSegment(startPoint + -1 * r1,
                    new Size((startPoint + -1 * r1 - centerPoint).Length, (startPoint + -1 * r1 - centerPoint).Length), 0,
                    largeArc,
                    reverseSweepDir, true);

                PathFigureCollection paths = new PathFigureCollection()
                {
                    new PathFigure(startPoint + r1, new PathSegmentCollection() {outerArc, startEndLine, innerArc}, true)
                };

                DrawingContext.DrawGeometry(
                    Brushes.Transparent,
                    HitboxComponent.HitBoxPen,
                    new PathGeometry(paths, FillRule.EvenOdd, null));
            });

            HitboxComponent = new SingleHitboxComponent(this, hitboxAction);

            base.InitializeToolFunctions();
        }
    }
}
