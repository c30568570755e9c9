namespace Melradex.Software.Cad.SheetMetal.GeoViewer.View
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering;
    using Melradex.Software.Cad.SheetMetal.GeoViewer.Settings;
    using Melradex.Software.Cad.TruTopsGeoInterface;

    /// <summary>
    /// Hosts the melradex visuals of one <see cref="TruTopsGeoInterface.GeoFile"/> and fits them to
    /// its area.
    /// </summary>
    public class GeoCanvas : FrameworkElement
    {
        /// <summary>
        /// The drawing shown; a new one replaces every visual.
        /// </summary>
        public static readonly DependencyProperty GeoFileProperty = DependencyProperty.Register(
            "GeoFile", typeof(GeoFile), typeof(GeoCanvas), new PropertyMetadata(null, (d, e) => ((GeoCanvas)d).CreateFromGeoFile((GeoFile)e.NewValue)));

        /// <summary>
        /// The settings of the canvas.
        /// </summary>
        public static readonly DependencyProperty SettingsProperty = DependencyProperty.Register(
            "Settings", typeof(GeoCanvasSetting), typeof(GeoCanvas));

        /// <summary>
        /// Turns the drawing's y axis, which points up, into the canvas's, which points down.
        /// </summary>
        private static readonly Matrix FlipY = new Matrix(1, 0, 0, -1, 0, 0);

        private readonly VisualCollection visuals;

        /// <summary>
        /// Maps the flipped drawing onto the canvas: the fit, and later zoom and pan.
        /// </summary>
        private Matrix view = Matrix.Identity;

        /// <summary>
        /// Initializes a new instance of the <see cref="GeoCanvas"/> class with settings of its own.
        /// </summary>
        public GeoCanvas()
        {
            this.visuals = new VisualCollection(this);
            this.Settings = new GeoCanvasSetting();
        }

        /// <summary>
        /// Gets or sets the drawing shown.
        /// </summary>
        public GeoFile GeoFile
        {
            get { return (GeoFile)this.GetValue(GeoFileProperty); }
            set { this.SetValue(GeoFileProperty, value); }
        }

        /// <summary>
        /// Gets or sets the settings of the canvas.
        /// </summary>
        public GeoCanvasSetting Settings
        {
            get { return (GeoCanvasSetting)this.GetValue(SettingsProperty); }
            set { this.SetValue(SettingsProperty, value); }
        }

        protected override int VisualChildrenCount
        {
            get { return this.visuals.Count; }
        }

        /// <summary>
        /// Makes one visual for each single entity, each element of each contour and each bend of
        /// the drawing, and fits them to the canvas.
        /// </summary>
        /// <param name="geoFile">The drawing; null leaves the canvas empty.</param>
        public void CreateFromGeoFile(GeoFile geoFile)
        {
            this.visuals.Clear();
            if (geoFile == null)
            {
                return;
            }

            var factory = new MelradexGeoFactory(geoFile);
            foreach (var entity in geoFile.SingleEntities.Concat(geoFile.Contours.Values.SelectMany(contour => contour.Elements)))
            {
                var visual = factory.CreateMelradexDrawingVisual(entity);
                if (visual != null)
                {
                    this.visuals.Add(visual);
                }
            }

            for (int i = 0; i < geoFile.Bends.Count; i++)
            {
                // The ID is the bend's index, which GeoInformation keys the bend values by.
                var bend = factory.CreateMelradexDrawingVisual(geoFile.Bends[i]);
                bend.ID = i;
                bend.RenderBendLine = this.Settings.ShowBendLines;
                bend.RenderBendZone = this.Settings.ShowBendZone;
                this.visuals.Add(bend);
            }

            this.Fit(geoFile);
        }

        /// <summary>
        /// Draws the drawing as a Pbgra32 image.
        /// </summary>
        /// <param name="pixelWidth">The width of the image in pixels.</param>
        /// <param name="pixelHeight">The height of the image in pixels.</param>
        /// <param name="dpiX">The horizontal resolution of the image.</param>
        /// <param name="dpiY">The vertical resolution of the image.</param>
        /// <param name="scale">
        /// Image pixels per canvas unit, matching the resolution (32 dpi gives 0.33): the drawing is
        /// fitted to a canvas of the image's size divided by it.
        /// </param>
        /// <returns>The image; empty when there is no drawing.</returns>
        public BitmapSource GetImageFromGeoCanvas(int pixelWidth, int pixelHeight, double dpiX, double dpiY, double scale)
        {
            this.RenderSize = new Size(pixelWidth / scale, pixelHeight / scale);
            this.CreateFromGeoFile(this.GeoFile);

            var image = new RenderTargetBitmap(pixelWidth, pixelHeight, dpiX, dpiY, PixelFormats.Pbgra32);
            image.Render(this);
            image.Freeze();
            return image;
        }

        protected override Visual GetVisualChild(int index)
        {
            return this.visuals[index];
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // A canvas that had no area yet fits the drawing once it gets one.
            if (sizeInfo.PreviousSize.Width <= 0 || sizeInfo.PreviousSize.Height <= 0)
            {
                this.Fit(this.GeoFile);
            }
            else
            {
                this.Redraw();
            }
        }

        /// <summary>
        /// Returns the matrix that centres the box on the canvas, scaled to fill it less the buffer
        /// on each side.
        /// </summary>
        private static Matrix FitMatrix(Rect box, Size size, double buffer)
        {
            double scale = Math.Min((size.Width - 2 * buffer) / box.Width, (size.Height - 2 * buffer) / box.Height);
            // A single point has no extent to fit, and a canvas smaller than its buffers no room.
            if (double.IsInfinity(scale) || !(scale > 0))
            {
                scale = 1;
            }

            var matrix = Matrix.Identity;
            matrix.Translate(-(box.Left + box.Width / 2), -(box.Top + box.Height / 2));
            matrix.Scale(scale, scale);
            matrix.Translate(size.Width / 2, size.Height / 2);
            return matrix;
        }

        /// <summary>
        /// Returns the box of the drawing's geometry, flipped like the visuals.
        /// </summary>
        private static Rect DrawingBounds(GeoFile geoFile)
        {
            var bounds = Rect.Empty;
            Action<int, double> add = (vertexId, radius) =>
            {
                var vertex = geoFile.GetVertex(vertexId);
                bounds.Union(new Rect(vertex.X - radius, vertex.Y - radius, 2 * radius, 2 * radius));
            };
            var entities = geoFile.SingleEntities
                .Concat(geoFile.Contours.Values.SelectMany(contour => contour.Elements))
                .Concat(geoFile.Bends.SelectMany(bend => bend.BendLines));
            foreach (var entity in entities)
            {
                if (entity is GeoLine line)
                {
                    add(line.StartPointId, 0);
                    add(line.EndPointId, 0);
                }
                else if (entity is GeoArc arc)
                {
                    var start = geoFile.GetVertex(arc.StartPointId);
                    var center = geoFile.GetVertex(arc.CenterPointId);
                    add(arc.CenterPointId, new Vector(start.X - center.X, start.Y - center.Y).Length);
                }
                else if (entity is GeoCircle circle)
                {
                    add(circle.CenterPointId, circle.Radius);
                }
                else if (entity is GeoPoint point)
                {
                    add(point.RefPointId, 0);
                }
                else if (entity is GeoText text)
                {
                    add(text.RefPointId, 0);
                }
            }

            bounds.Transform(FlipY);
            return bounds;
        }

        /// <summary>
        /// Fits the drawing to the canvas: first its geometry, then, with the WindowBuffer, all that
        /// is drawn, symbols and texts included.
        /// </summary>
        private void Fit(GeoFile geoFile)
        {
            var size = this.RenderSize;
            var box = geoFile == null ? Rect.Empty : DrawingBounds(geoFile);
            if (size.Width > 0 && size.Height > 0 && !box.IsEmpty)
            {
                this.view = FitMatrix(box, size, 0);
                this.Redraw();

                var drawn = Rect.Empty;
                foreach (var visual in this.visuals.OfType<DrawingVisual>())
                {
                    drawn.Union(visual.ContentBounds);
                }

                if (!drawn.IsEmpty)
                {
                    var toDrawing = this.view;
                    toDrawing.Invert();
                    drawn.Transform(toDrawing);
                    this.view = FitMatrix(drawn, size, this.Settings.WindowBuffer);
                }
            }

            this.Redraw();
        }

        /// <summary>
        /// Hands the transforms and the canvas's area as clip to every visual and draws it again.
        /// </summary>
        private void Redraw()
        {
            var clip = new RectangleGeometry(new Rect(this.RenderSize));
            foreach (var visual in this.visuals.OfType<MelradexVisual>())
            {
                visual.ExternalTransform = FlipY;
                visual.ModelMatrix = this.view;
                visual.Clip = clip;
                visual.Update();
            }
        }
    }
}
