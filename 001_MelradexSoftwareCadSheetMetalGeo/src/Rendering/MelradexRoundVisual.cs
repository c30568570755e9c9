/*
 * Shared geometry for arcs and circles: holds start, center and end points and the sweep
 * direction, and tests visibility with a square around the center. The curve is drawn as
 * alternating figures: full dash slots, and centered pieces inside the gap slots. The number of
 * slots comes from GetNumberOfDnDs applied to the arc length in visual units.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
    public abstract class MelradexRoundVisual : MelradexDashedVisual
    {
        /// <summary>
        /// This is the number of decimal places used when rounding the chord-to-diameter ratio
        /// before Math.Asin.
        /// </summary>
        public const int Epsilon = 9;

        public Point StartPoint { get; set; }
        public Point CenterPoint { get; set; }
        public Point EndPoint { get; set; }

        public SweepDirection SweepDir { get; set; }
        protected bool ForceLargeArc { get; set; }

        /// <summary>
        /// isInClippingCheck for Arc & Circle using a rectangle around it
        /// </summary>
        /// <returns></returns>
        internal override bool IsInClipping()
        {
            var startPoint = ConvertToVisual(StartPoint);
            var centerPoint = ConvertToVisual(CenterPoint);
            // The square's half-side is the radius measured from StartPoint, so StartPoint must
            // lie on the curve. The two points passed are opposite corners of that square.
            var edgeLength = Point.Subtract(startPoint, centerPoint).Length;

            return IsInClipping(new Point(centerPoint.X + edgeLength, centerPoint.Y + edgeLength),
                new Point(centerPoint.X - edgeLength, centerPoint.Y - edgeLength));
        }

        /// <summary>
        /// draws an arc to represent a Circle/Arc
        /// </summary>
        protected override void DrawElement()
        {
            var startPoint = ConvertToVisual(StartPoint);
            var centerPoint = ConvertToVisual(CenterPoint);
            var endPoint = ConvertToVisual(EndPoint);

            var pathFigures = new PathFigureCollection();
            var u = endPoint - startPoint;
            var r1 = startPoint - centerPoint;
            var r2 = endPoint - centerPoint;
            var radius = r1.Length;

            var angle = Vector.AngleBetween(r1, r2);
            bool largeArc;
            if ((angle < 0 && SweepDir == SweepDirection.Clockwise) ||
                (angle > 0 && SweepDir == SweepDirection.Counterclockwise) ||
                ForceLargeArc)
                largeArc = true;
            else
                largeArc = false;
            // The sweep angle comes from the chord: 2·asin(c/2r) in degrees. Rounding keeps the
            // ratio from slightly exceeding 1 through floating error, which would make Asin return
            // NaN. For example, a quarter circle of radius 10 has a chord of about 14.14, giving
            // 90 degrees, or 270 when largeArc is set.
            angle = 2 * Math.Asin(Math.Round(u.Length / 2 / radius, Epsilon)) * 180 / Math.PI;
            angle = largeArc ? 360 - angle : angle;

            // Arc length in visual units is π·r·angle/180, and it sets how many dash slots fit.
            var arcLength = Math.PI * radius * (angle / 180.0);
            var numberOfDnDs = GetNumberOfDnDs(arcLength);
            
            var angleTemp = angle / numberOfDnDs;

            // Segments under 180 degrees must not use the large arc flag, or WPF would draw the
            // long way round.
            if (angle / numberOfDnDs < 180)
                largeArc = false;

            var currentStart = startPoint;
            bool isFigureSolid = true;
            // Odd slots draw the whole slot as a dash. Even slots draw only the middle
            // PercentDotSize fraction of the slot. An odd count on an open curve therefore both
            // starts and ends with a dash.
            for (int i = 1; i <= numberOfDnDs; i++)
            {
                // radiant temp2 -> growing by angleTemp
                var temp2 = angleTemp * i * Math.PI / 180;
                // The rotation sign follows SweepDir, so the computed points advance the same way
                // the ArcSegments sweep.
                temp2 *= SweepDir == SweepDirection.Counterclockwise ? -1 : 1;

                // Each slot end is r1 rotated about the center by the cumulative angle. Points are
                // never derived from the previous point, so rounding errors do not accumulate.
                Point currentEnd  = centerPoint + new Vector(
                    r1.X * Math.Cos(temp2) - r1.Y * Math.Sin(temp2),
                    r1.X * Math.Sin(temp2) + r1.Y * Math.Cos(temp2));

                if (isFigureSolid)
                {
                    pathFigures.Add(new PathFigure(currentStart, new PathSegmentCollection
                        {
                            new ArcSegment(currentEnd, new Size(radius, radius), 0, largeArc, SweepDir, true)
                        }, false)
                    );
                    isFigureSolid = false;
                }
                else
                {
                    // using angleTemp to calculate the lines in between
                    double temp2Start = (angleTemp / 2 - angleTemp * PercentDotSize / 2) + angleTemp * (i - 1);
                    temp2Start *=  SweepDir == SweepDirection.Counterclockwise ? -1 * Math.PI / 180 : 1 * Math.PI / 180;
                    
                    double temp2End   = 
                        (angleTemp / 2 + angleTemp * PercentDotSize / 2) + angleTemp * (i - 1);
                     temp2End *=  SweepDir == SweepDirection.Counterclockwise ? -1 * Math.PI / 180 : 1 * Math.PI / 180; 
                     
                    var currentStartTemp = centerPoint  + new Vector(
                        r1.X * Math.Cos(temp2Start) - r1.Y * Math.Sin(temp2Start),
                        r1.X * Math.Sin(temp2Start) + r1.Y * Math.Cos(temp2Start));
                     
                    var currentEndTemp  = centerPoint + new Vector(
                        r1.X * Math.Cos(temp2End) - r1.Y * Math.Sin(temp2End),
                        r1.X * Math.Sin(temp2End) + r1.Y * Math.Cos(temp2End));

                    pathFigures.Add(new PathFigure(currentStartTemp, new PathSegmentCollection
                        {
                            new ArcSegment(currentEndTemp, new Size(radius, radius), 0, largeArc, SweepDir, true)
                        }, false)
                    );
                    isFigureSolid = true;
                }
                    
                currentStart = currentEnd;
            }

            pathFigures.Freeze();
            DrawingContext.DrawGeometry(null, ActivePen, new PathGeometry(pathFigures));
        }
    }
}
