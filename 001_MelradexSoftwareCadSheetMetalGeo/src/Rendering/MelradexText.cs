using System.Windows;
using System.Windows.Media;
using Melradex.Software.Cad.SheetMetal.GeoViewer;

using Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
    public class MelradexText : MelradexVisualElement
    {
        static Point nullPoint = new Point(0, 0);

        #region Properties
        /// <summary>
        /// Reference point.
        /// </summary>
        public Point RefPoint { get; set; }
        /// <summary>
        /// Representation as a geometry. Contains the string 
        /// to be displayed in the <see cref="MelradexGeoDocument"/>.
        /// </summary>
        public Geometry TextGeometry { get; set; }
        /// <summary>
        /// Textangle.
        /// </summary>
        public double TextAngle { get; set; }
        #endregion
        #region Protected Members
        /// <summary>
        /// This method checks if the <see cref="Text"/> is within the clipping.
        /// </summary>
        /// <returns>
        /// <param name="False">False if start point and end point are inside visibile clipping region.</param>
        /// <param name="True">True if start point and end point are outside visibile clipping region.</param>
        /// </returns>
        internal override bool IsInClipping()
        {
            // The transform is set on the shared geometry before reading Bounds, so Bounds give
            // the on-screen box that is clipped.
            TextGeometry.Transform = GetTransform();
            Rect bounds = TextGeometry.Bounds;
            return IsInClipping(bounds);
        }

        /// <summary>
        /// This Method draws the <see cref="Geometry"/> object with the ".Transform" function.
        /// This function is needed to set the angle of the string. Note that 
        /// the angle is already set in the <see cref="MelradexVisualTransform"/>, but 
        /// the angle of the string is transformed too in this case.
        /// </summary>
        protected override void DrawElement()
        {
            // Reapplied on every draw so zoom or pan changes since the last clipping check take
            // effect.
            TextGeometry.Transform = GetTransform();

            // Text is filled with the pen's brush and has no outline, so pen thickness has no
            // effect here.
            DrawingContext.DrawGeometry(ActivePen.Brush, null, TextGeometry);
        }

        /// <summary>
        /// Returns a TransformGroup of the transformations that should be done 
        /// with the textgeometry.
        /// </summary>
        /// <returns>TransformGroup to transform the textgeometry.</returns>
        private TransformGroup GetTransform()
        {
            // Only the reference point goes through the full view matrix; the glyph outlines get
            // scale, move and rotation below.
            Matrix visualTransform = MelradexVisualTransform;
            Point transformedRefPoint = visualTransform.Transform(RefPoint);

            // Order matters: scale around the origin first, then move to the reference point, then
            // rotate about that point. Rotating before the move would swing the text around the
            // origin.
            TransformGroup transformGroup = new TransformGroup
                                            {
                                                Children =
                                                {
                                                    new ScaleTransform(
                                                        MelradexVisualTransform.M11, 
                                                        MelradexVisualTransform.M11
                                                    ),
                                                    new TranslateTransform(
                                                        transformedRefPoint.X, 
                                                        transformedRefPoint.Y
                                                    ),
                                                    new RotateTransform(TextAngle, 
                                                        transformedRefPoint.X, 
                                                        transformedRefPoint.Y
                                                    )
                                                }
                                            };
            return transformGroup;
        }
        #endregion
    }
}
