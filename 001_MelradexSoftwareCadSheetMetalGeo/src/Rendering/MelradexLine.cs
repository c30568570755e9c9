/*
 * Draws a straight segment between two model points as an alternating dash-dot pattern and
 * supplies its clipping test and hitbox. Each method first maps StartPoint and EndPoint to visual
 * coordinates with ConvertToVisual and works only on those. DrawElement splits the segment into
 * equal pieces: odd pieces are full dashes and even pieces are short dots centred in their piece.
 * Each piece is drawn only if it passes the two-point clipping test. InitializeToolFunctions
 * stores a hitbox action that outlines a band around the segment with the shared DrawingContext.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Melradex.Software.Cad.SheetMetal.GeoViewer;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
    /// <summary>
    /// Represents a new <see cref="MelradexVisualElement" />
    /// </summary>
    public class MelradexLine : MelradexDashedVisual
    {
        /// <summary>
        /// Startpoint of the <see cref="Line"/>.
        /// </summary>
        public Point StartPoint { get; set; }
        /// <summary>
        /// Endpoint of the <see cref="Line"/>.
        /// </summary>
        public Point EndPoint { get; set; }

        /// <summary>
        /// This method checks if the <see cref="Line" /> is within the clipping.
        /// </summary>
        /// <returns>
        /// <param name="False">False if start point and end point are inside visibile clipping region.</param>
        /// <param name="True">True if start point and end point are outside visibile clipping region.</param>
        /// </returns>
        internal override bool IsInClipping()
        {
            return base.IsInClipping(ConvertToVisual(StartPoint), ConvertToVisual(EndPoint));
        }
        /// <summary>
        /// The Method Initialize the Toolfunctions.
        /// </summary>
        internal override void InitializeToolFunctions()
        {
            Action hitboxAction = () =>
                                  {
                                      Point startPoint = ConvertToVisual(StartPoint);
                                      Point endPoint = ConvertToVisual(EndPoint);

                                      Vector l = endPoint - startPoint;
                                      l.Normalize();
                                      // The offset is perpendicular to the segment and half the
                                      // hitbox size long. For (0,0) to (10,0) with HitboxSize 4, l
                                      // is (1,0) and the offset is (0,2), so the band's corners
                                      // are (0,2), (10,2), (10,-2) and (0,-2).
                                      Vector offset = new Vector(-l.Y, l.X) * (HitboxComponent.HitboxSize / 2);

                                      PathSegment pathSegment1 = new LineSegment(endPoint + offset, true);
                                      PathSegment pathSegment2 = new LineSegment(endPoint - offset, true);
                                      PathSegment pathSegment3 = new LineSegment(startPoint - offset, true);
                                      PathSegmentCollection pathSegmentCollection =
                                          new PathSegmentCollection
                                              {
                                                  pathSegment1,
                                                  pathSegment2,
                                                  pathSegment3
                                              };

                                      // The figure starts at startPoint + offset and runs through
                                      // the three segments, and the closed flag joins it back to
                                      // the start, giving a rectangle of width HitboxSize around
                                      // the line.
                                      PathFigure pathFigure = new PathFigure(startPoint + offset,
                                          pathSegmentCollection, true);
                                      PathFigureCollection figureCollection = new PathFigureCollection();
                                      figureCollection.Add(pathFigure);
                                      Geometry geometry = new PathGeometry(figureCollection, FillRule.EvenOdd, null);

                                      DrawingContext.DrawGeometry(Brushes.Transparent, HitboxComponent.HitBoxPen,
                                          geometry);
                                  };

            HitboxComponent = new SingleHitboxComponent(this, hitboxAction);
            base.InitializeToolFunctions();
        }
        /// <summary>
        /// This Method draws the element due to the enum <seealso cref="MelradexVisualElement.DefaultPen" />.
        /// </summary>
        protected override void DrawElement()
        {
            Point startPoint = ConvertToVisual(StartPoint);
            Point endPoint = ConvertToVisual(EndPoint);

            Vector linie = endPoint - startPoint;
            double length = linie.Length;

            // The piece count comes from GetNumberOfDnDs, and the length is shared out evenly so
            // the pattern fills the whole segment exactly.
            double numberOfDashes = GetNumberOfDnDs(length);
            double singleDashLength = length / numberOfDashes;

            linie.Normalize();
            // After this step linie is the vector of one piece, so piece i covers the range from i
            // - 1 to i times linie.
            linie = linie * singleDashLength;

            // Pieces alternate, starting with a dash, so odd i draws a dash and even i draws a
            // dot.
            bool drawDash = true;
            for (int i = 1; i <= numberOfDashes; i++)
            {
                Point p1;
                Point p2;
                if (drawDash)
                {
                    p1 = startPoint + (i - 1) * linie;
                    p2 = p1 + linie;
                    drawDash = false;
                }
                else
                {
                    // The dot is centred at i - 0.5 pieces, with PercentDotSize taken as a
                    // fraction of one piece. With pieces of 20 and a PercentDotSize of 0.1, i = 2
                    // gives a dot from 29 to 31.
                    p1 = startPoint + ((i - 0.5) - PercentDotSize / 2) * linie;
                    p2 = startPoint + ((i - 0.5) + PercentDotSize / 2) * linie;
                    drawDash = true;
                }

                // Clipping is checked for each piece, so the pieces inside the visible region are
                // drawn even when the rest of the line lies outside it.
                if (IsInClipping(p1, p2))
                {
                    DrawingContext.DrawLine(ActivePen, p1, p2);
                }
            }
        }
    }
}
