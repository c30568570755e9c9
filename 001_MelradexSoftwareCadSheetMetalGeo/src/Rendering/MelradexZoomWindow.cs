using System.Windows;
using System.Windows.Media;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
  /// <summary>
  /// A rubber-band rectangle that redraws itself on every Rect assignment.
  /// </summary>
  public class MelradexZoomWindow : DrawingVisual
  {
    private Rect rect;

    /// <summary>
    /// Gets or sets the fill color.
    /// </summary>
    /// <value>
    /// The fill color.
    /// </value>
    public Brush FillColor { get; set; }

    /// <summary>
    /// Gets or sets the color of the stroke.
    /// </summary>
    /// <value>
    /// The color of the stroke.
    /// </value>
    public Pen StrokeColor { get; set; }

    /// <summary>
    /// Gets or sets the rect of the ZoomWindow.
    /// </summary>
    public Rect Rect
    {
      get
      {
        return rect;
      }

      set
      {
        rect = value;
        // Each assignment replaces the previous drawing, so FillColor and StrokeColor must be set
        // first to affect the next rectangle.
        using (DrawingContext dc = RenderOpen())
        {
          dc.DrawRectangle(FillColor, StrokeColor, rect);
        }
      }
    }
  }
}
