namespace Melradex.Software.Cad.SheetMetal.GeoViewer.View
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering;
    using Melradex.Software.Cad.SheetMetal.GeoViewer.Settings;
    using Melradex.Software.Cad.TruTopsGeoInterface;

    /// <summary>
    /// Hosts the melradex visuals of one <see cref="TruTopsGeoInterface.GeoFile"/> and fits them to
    /// its area. The wheel zooms about the cursor, the left button held for DragDelay pans, the
    /// right button draws a window to zoom to, a double click fits the drawing again, and the
    /// element under the cursor is selected and shows its values.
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
            "Settings", typeof(GeoCanvasSetting), typeof(GeoCanvas), new PropertyMetadata(null, (d, e) => ((GeoCanvas)d).OnSettingsChanged((GeoCanvasSetting)e.OldValue, (GeoCanvasSetting)e.NewValue)));

        /// <summary>
        /// The values of the loaded drawing, shown in the tooltips.
        /// </summary>
        public static readonly DependencyProperty GeoInformationProperty = DependencyProperty.Register(
            "GeoInformation", typeof(GeoInformation), typeof(GeoCanvas));

        /// <summary>
        /// Draws the element under the cursor.
        /// </summary>
        private static readonly Pen SelectionPen = new Pen(Brushes.Orange, 2).GetAsFrozen() as Pen;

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
        /// Starts the pan once the left button has been held for DragDelay.
        /// </summary>
        private readonly DispatcherTimer dragTimer = new DispatcherTimer();

        private readonly ToolTip toolTip = new ToolTip { Placement = PlacementMode.Mouse };

        /// <summary>
        /// Where the wait for the pan started, or where the last pan step ended.
        /// </summary>
        private Point dragPoint;

        private bool isPanning;

        private MelradexZoomWindow zoomWindow;

        private Point zoomStart;

        private MelradexVisual selected;

        /// <summary>
        /// Initializes a new instance of the <see cref="GeoCanvas"/> class with settings of its own.
        /// </summary>
        public GeoCanvas()
        {
            this.visuals = new VisualCollection(this);
            this.Settings = new GeoCanvasSetting();
            this.ClipToBounds = true;
            this.toolTip.PlacementTarget = this;
            this.dragTimer.Tick += (sender, e) =>
            {
                this.dragTimer.Stop();
                this.isPanning = Mouse.LeftButton == MouseButtonState.Pressed;
                if (this.isPanning)
                {
                    this.Cursor = Cursors.SizeAll;
                }
            };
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

        /// <summary>
        /// Gets or sets the values of the loaded drawing.
        /// </summary>
        public GeoInformation GeoInformation
        {
            get { return (GeoInformation)this.GetValue(GeoInformationProperty); }
            set { this.SetValue(GeoInformationProperty, value); }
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
            this.Select(null);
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

            // A reload keeps the view the user had.
            if (this.Settings.IsReloaded)
            {
                this.Settings.IsReloaded = false;
                this.Redraw();
            }
            else
            {
                this.Fit(geoFile);
            }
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

        protected override void OnRender(DrawingContext drawingContext)
        {
            // A transparent background lets the whole area take the mouse.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(this.RenderSize));
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            // Each wheel step of 120 zooms in or out by ZoomFactor, keeping the point under the
            // cursor in place.
            double factor = Math.Pow(1 + this.Settings.ZoomFactor, e.Delta / 120.0);
            var position = e.GetPosition(this);
            this.view.ScaleAt(factor, factor, position.X, position.Y);
            this.Redraw();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (e.ClickCount == 2)
            {
                this.Fit(this.GeoFile);
                return;
            }

            this.dragPoint = e.GetPosition(this);
            this.RestartDragTimer();
            this.CaptureMouse();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            this.dragTimer.Stop();
            this.isPanning = false;
            this.Cursor = null;
            this.ReleaseMouseCapture();
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonDown(e);
            this.zoomStart = e.GetPosition(this);
            this.zoomWindow = new MelradexZoomWindow { StrokeColor = this.Settings.ZoomWindowPen };
            this.visuals.Add(this.zoomWindow);
            this.CaptureMouse();
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);
            if (this.zoomWindow == null)
            {
                return;
            }

            var window = this.zoomWindow.Rect;
            this.visuals.Remove(this.zoomWindow);
            this.zoomWindow = null;
            this.ReleaseMouseCapture();
            // A window without area is a click and does not zoom.
            if (window.Width > 1 && window.Height > 1)
            {
                this.view = this.view * FitMatrix(window, this.RenderSize, 0);
                this.Redraw();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var position = e.GetPosition(this);
            if (this.zoomWindow != null)
            {
                this.zoomWindow.Rect = new Rect(this.zoomStart, position);
            }
            else if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (this.isPanning)
                {
                    this.view.Translate(position.X - this.dragPoint.X, position.Y - this.dragPoint.Y);
                    this.dragPoint = position;
                    this.Redraw();
                }
                else if ((position - this.dragPoint).Length > this.Settings.DeltaDragDelay)
                {
                    // Moving too far while waiting starts the wait again from here.
                    this.dragPoint = position;
                    this.RestartDragTimer();
                }
            }
            else
            {
                this.Select(this.HitVisual(position));
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.Select(null);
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
            this.Select(null);
            var clip = new RectangleGeometry(new Rect(this.RenderSize));
            foreach (var visual in this.visuals.OfType<MelradexVisual>())
            {
                visual.ExternalTransform = FlipY;
                visual.ModelMatrix = this.view;
                visual.Clip = clip;
                visual.Update();
            }
        }

        private void OnSettingsChanged(GeoCanvasSetting oldSettings, GeoCanvasSetting newSettings)
        {
            if (oldSettings != null)
            {
                oldSettings.PropertyChanged -= this.OnSettingPropertyChanged;
            }

            if (newSettings != null)
            {
                newSettings.PropertyChanged += this.OnSettingPropertyChanged;
                this.OnSettingPropertyChanged(newSettings, new PropertyChangedEventArgs(null));
            }
        }

        /// <summary>
        /// Switches the bend lines and zones as the settings say.
        /// </summary>
        private void OnSettingPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            foreach (var bend in this.visuals.OfType<MelradexVisualBend>())
            {
                bend.RenderBendLine = this.Settings.ShowBendLines;
                bend.RenderBendZone = this.Settings.ShowBendZone;
            }
        }

        private void RestartDragTimer()
        {
            this.dragTimer.Stop();
            this.dragTimer.Interval = TimeSpan.FromMilliseconds(this.Settings.DragDelay);
            this.dragTimer.Start();
        }

        /// <summary>
        /// Returns the topmost bend or element with a hitbox under the point, or null.
        /// </summary>
        private MelradexVisual HitVisual(Point position)
        {
            MelradexVisual hit = null;
            VisualTreeHelper.HitTest(
                this,
                null,
                result =>
                {
                    var element = result.VisualHit as MelradexVisualElement;
                    if (result.VisualHit is MelradexVisualBend || (element != null && element.HitboxComponent != null))
                    {
                        hit = (MelradexVisual)result.VisualHit;
                        return HitTestResultBehavior.Stop;
                    }

                    return HitTestResultBehavior.Continue;
                },
                new PointHitTestParameters(position));
            return hit;
        }

        /// <summary>
        /// Draws the visual with the selection pen and, with ShowToolTips, shows its values; the
        /// visual selected before is drawn normally again.
        /// </summary>
        private void Select(MelradexVisual visual)
        {
            if (visual == this.selected)
            {
                return;
            }

            if (this.selected != null)
            {
                this.selected.Update();
            }

            this.selected = visual;
            this.toolTip.IsOpen = false;
            if (visual == null || visual.SelectBehavior == null)
            {
                return;
            }

            visual.SelectBehavior.Select(SelectionPen);
            var values = this.Values(visual);
            if (this.Settings.ShowToolTips && values.Count > 0)
            {
                this.toolTip.Content = new ToolTipListView { ItemsSource = values };
                this.toolTip.IsOpen = true;
            }
        }

        /// <summary>
        /// Returns the visible values of a bend, or of each tool attribute of an element.
        /// </summary>
        private List<TupleConfigurableSettingValue> Values(MelradexVisual visual)
        {
            var values = new List<TupleConfigurableSettingValue>();
            if (this.GeoInformation == null || this.GeoFile == null)
            {
                return values;
            }

            var bend = visual as MelradexVisualBend;
            var element = visual as MelradexVisualElement;
            if (bend != null)
            {
                values.AddRange(this.GeoInformation.GenerateObservableBendCollection(bend.ID));
            }
            else if (element != null && element.ToolIDs != null)
            {
                foreach (var toolId in element.ToolIDs.Where(id => this.GeoFile.ToolAttributes.ContainsKey(id)))
                {
                    values.AddRange(this.GeoInformation.GenerateObservableToolCollection(toolId));
                }
            }

            values.RemoveAll(value => !value.Setting.IsVisible);
            return values;
        }
    }
}
