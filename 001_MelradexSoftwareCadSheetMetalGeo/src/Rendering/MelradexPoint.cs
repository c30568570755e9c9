using System;
using System.Windows;
using System.Windows.Media;
using Melradex.Software.Cad.SheetMetal.GeoViewer;
using Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
    /// <summary>
    /// Represents a new <see cref="MelradexVisualElement"/> of the type symbol.
    /// Is a point in the form of the enum <see cref="MelradexPointSymbol"/>.
    /// </summary>
    public class MelradexPoint : MelradexVisualElement
    {
        #region Constructors
        /// <summary>
        /// Default constructor for <see cref="MelradexVisualElement"/>.
        /// </summary>
        public MelradexPoint()
        {
            MelradexPointSymbol = MelradexPointSymbol.Circle;
            Radius = 5; // Default symbol size
            CenterPoint = new Point(); // Default location
        }

        /// <summary>
        /// If the type of the <see cref="MelradexPointSymbol"/> is needed for the initialization, 
        /// you may use this constructor.
        /// </summary>
        /// <param name="center">Center point of the symbol.</param>
        /// <param name="radius">Symbol size.</param>
        /// <param name="symbol">The type of the <see cref="MelradexPointSymbol"/></param>
        public MelradexPoint(Point center, double radius, MelradexPointSymbol symbol)
        {
            CenterPoint = center;
            Radius = radius;
            MelradexPointSymbol = symbol;
        }
        #endregion

        #region Property Window 
        /// <summary>
        /// Symbol that is displayed in the <see cref="MelradexGeoDocument"/>.
        /// The visible symbol is decribed in detail in <see cref="MelradexPointSymbol"/>
        /// </summary>
        public MelradexPointSymbol MelradexPointSymbol { get; set; }
        /// <summary>
        /// Symbol radius.
        /// </summary>
        public double Radius { get; set; }
        /// <summary>
        /// Center point of the symbol.
        /// </summary>
        public Point CenterPoint { get; set; }

        #endregion
        #region Protected Members   
        /// <summary>
        /// This method checks if the point is within the clipping.
        /// </summary>
        /// <returns>
        /// <param name="False">False if point is inside visibile clipping region.</param>
        /// <param name="True">True if point is outside visibile clipping region.</param>
        /// </returns>
        internal override bool IsInClipping()
        {
            // The box is built from the visual-space centre, so Radius is taken as a pixel size
            // and does not scale with zoom.
            Point pnt = ConvertToVisual(CenterPoint);
            // The corners are named the other way round (min is centre plus radius); this holds as
            // long as the base check accepts the two points in any order.
            Point min = new Point(pnt.X + Radius, pnt.Y + Radius);
            Point max = new Point(pnt.X - Radius, pnt.Y - Radius);
            return base.IsInClipping(min, max);
        }

        /// <summary>
        /// The Method Initialize the Toolfunctions.
        /// </summary>
        internal override void InitializeToolFunctions()
        {
            // The hitbox is drawn lazily through this action, so it always uses the current
            // CenterPoint and Radius, not the values at set-up time.
            Action hitboxAction = () =>
                                  {
                                      Point pnt = ConvertToVisual(CenterPoint);
                                      // A transparent fill makes the whole disc hit-testable, not
                                      // just its outline.
                                      DrawingContext.DrawEllipse(Brushes.Transparent, HitboxComponent.HitBoxPen,
                                          pnt, Radius, Radius);
                                  };

            // HitboxComponent must be assigned before the base call, since the base set-up may use
            // it.
            HitboxComponent = new SingleHitboxComponent(this, hitboxAction);
            base.InitializeToolFunctions();
        }

        /// <summary>
        /// This Method draws the element due to the enum <seealso cref="MelradexPointSymbol"/>.
        /// </summary>
        protected override void DrawElement()
        {
            // All symbol offsets below are added in visual space, so symbols keep their on-screen
            // size at any zoom.
            Point pnt = ConvertToVisual(CenterPoint);
            DrawingContext drawingContext = DrawingContext;

            switch (MelradexPointSymbol)
            {
                // Unknown symbol values draw nothing and raise no error.
                default:
                    break;
                case MelradexPointSymbol.Circle:
                    // Circle: outline only, no fill, so geometry under the symbol stays visible.
                    drawingContext.DrawEllipse(null, ActivePen, pnt, Radius, Radius);
                    break;
                case MelradexPointSymbol.Cross:
                    // Cross: two diagonals through the centre; with Radius 5 each spans a 10 by 10
                    // pixel box.
                    drawingContext.DrawLine(ActivePen,
                        new Point(pnt.X + Radius, pnt.Y + Radius),  // 1. von links oben nach rechts unten
                        new Point(pnt.X - Radius, pnt.Y - Radius));

                    drawingContext.DrawLine(ActivePen,
                        new Point((pnt.X - Radius), pnt.Y + Radius),
                        new Point((pnt.X + Radius), pnt.Y - Radius)); // von rechts unten nach links oben
                    break;
                case MelradexPointSymbol.Diamond:
                        // Diamond: four edges joining the points one radius above, right, below
                        // and left of the centre.
                        drawingContext.DrawLine(ActivePen,
                            new Point(pnt.X, pnt.Y - Radius),  // 1. von unten nach rechts
                            new Point(pnt.X + Radius, pnt.Y));
                        drawingContext.DrawLine(ActivePen,
                            new Point(pnt.X + Radius, pnt.Y),
                            new Point(pnt.X, pnt.Y + Radius)); // 2. von rechts nach oben
                        drawingContext.DrawLine(ActivePen,
                            new Point(pnt.X, pnt.Y + Radius),
                            new Point((pnt.X - Radius), pnt.Y)); // 3. von oben nach links
                        drawingContext.DrawLine(ActivePen,
                            new Point((pnt.X - Radius), pnt.Y),
                            new Point(pnt.X, pnt.Y - Radius)); // 4. von links nach unten
                    break;
                case MelradexPointSymbol.PlusSign:
                        // PlusSign: one horizontal and one vertical stroke, each 2 * Radius long.
                        drawingContext.DrawLine(ActivePen,
                            new Point(pnt.X + Radius, pnt.Y), // 1. von links nach rechts
                            new Point(pnt.X - Radius, pnt.Y));
                        drawingContext.DrawLine(ActivePen,
                            new Point(pnt.X, pnt.Y + Radius),
                            new Point(pnt.X, pnt.Y - Radius)); // 2. von oben nach unten
                    break;
                case MelradexPointSymbol.Point:
                    // Point: a small circle one fifth of Radius; the default Radius 5 gives a
                    // circle of radius 1.
                    double pointRadius = Radius / 5;
                    drawingContext.DrawEllipse(null, ActivePen, pnt, pointRadius, pointRadius); // radius / 5 sieht besser aus
                    break;
                case MelradexPointSymbol.Square:
                    // Square: four edges of a 2 * Radius square centred on the point.
                    drawingContext.DrawLine(ActivePen, new Point(pnt.X + Radius, pnt.Y - Radius),
                        new Point(pnt.X + Radius, pnt.Y + Radius)); // 1. von rechts oben nach rechts unten
                    drawingContext.DrawLine(ActivePen, new Point(pnt.X + Radius, pnt.Y + Radius),
                        new Point(pnt.X - Radius, pnt.Y + Radius)); // 2. von rechts unten nach links unten
                    drawingContext.DrawLine(ActivePen, new Point(pnt.X - Radius, pnt.Y + Radius),
                        new Point(pnt.X - Radius, pnt.Y - Radius)); // 3. von links nach links oben
                    drawingContext.DrawLine(ActivePen, new Point(pnt.X - Radius, pnt.Y - Radius),
                        new Point(pnt.X + Radius, pnt.Y - Radius)); // 4. von links oben nach rechts oben
                    break;
                case MelradexPointSymbol.Star:
                    // Star: the plus sign and the cross drawn together, eight spokes in all.
                    drawingContext.DrawLine(ActivePen, new Point(pnt.X + Radius, pnt.Y), // 1. von links nach rechts
                        new Point(pnt.X - Radius, pnt.Y));
                    drawingContext.DrawLine(ActivePen, new Point(pnt.X, pnt.Y + Radius),
                        new Point(pnt.X, pnt.Y - Radius)); // 2. von oben nach unten
                    drawingContext.DrawLine(ActivePen, new Point(pnt.X + Radius, pnt.Y + Radius),
                        new Point(pnt.X - Radius, pnt.Y - Radius)); // 3. von rechts oben nach links unten
                    drawingContext.DrawLine(ActivePen, new Point(pnt.X - Radius, pnt.Y + Radius),
                        new Point(pnt.X + Radius, pnt.Y - Radius)); // 4. von links unten nach rechts oben
                    break;
                case MelradexPointSymbol.Triangle:
                    // Triangle: all three corners lie on a circle of radius Radius around the
                    // centre.
                        Point perpendicular; // vom Mittelpunkt senkrecht nach oben
                        Point leftBottom; // vom Mittelpunkt links unten
                        Point rightBottom; // vom Mittelpunkt rechts unten

                        // Points along +Y; since visual Y usually grows downwards this corner may
                        // appear below the centre on screen.
                        Vector v_1 = new Vector(0, 1);
                        v_1 = v_1 * Radius;
                        perpendicular = pnt + v_1; // in der Formel 1 statt 0 damit der Radius nicht verschwindet

                        // Normalised so this corner is also exactly Radius from the centre; (-1,
                        // -0.5) has length about 1.118.
                        Vector v_2 = new Vector(-1, -0.5);
                        v_2 = v_2 / v_2.Length; // Einheitsvektor 
                        v_2 = v_2 * Radius;
                        leftBottom = pnt + v_2;

                        Vector v_3 = new Vector(1, -0.5);
                        v_3 = v_3 / v_3.Length; // Einheitsvektor 
                        v_3 = v_3 * Radius;
                        rightBottom = pnt + v_3;
                        
                        drawingContext.DrawLine(ActivePen, perpendicular, leftBottom); // Links
                        drawingContext.DrawLine(ActivePen, leftBottom, rightBottom); // Unten
                        drawingContext.DrawLine(ActivePen, rightBottom, perpendicular); // Rechts                    
                    break;
            }
        }
        #endregion     
    }
}
