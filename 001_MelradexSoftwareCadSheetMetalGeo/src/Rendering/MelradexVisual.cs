using System.Windows;
using System.Windows.Media;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
  /// <summary>
  /// Base for drawn elements: it combines the external and model matrices, skips drawing outside
  /// the clip or when hidden, and can share a parent drawing context.
  /// </summary>
  public abstract class MelradexVisual : DrawingVisual
  {
    private bool isVisible = true;

    /// <summary>
    /// Creates an instance of Melradex Visual.
    /// </summary>
    public MelradexVisual()
    {
      Clip = new RectangleGeometry();
    }

    /// <summary>
    /// Returns or sets the external transform.
    /// </summary>
    public Matrix ExternalTransform { get; set; }

    /// <summary>
    /// Returns or sets the model matrix.
    /// </summary>
    public Matrix ModelMatrix { get; set; }

    /// <summary>
    /// Returns the combined matrix of the ExternalTransform and the ModelMatrix.
    /// </summary>
    public virtual Matrix MelradexVisualTransform
    {
      get
      {
        // The model matrix is applied after the external transform, because WPF matrices multiply
        // in row-vector order.
        return ExternalTransform * ModelMatrix;
      }
    }

    /// <summary>
    /// Returns or sets the Clip weindow.
    /// </summary>
    public RectangleGeometry Clip { get; set; }

    /// <summary>
    /// Returns or sets the parent of the visual.
    /// </summary>
    public virtual MelradexVisual MelradexVisualParent { get; set; }

    /// <summary>
    /// Returns whether the visual is in the clip or not.
    /// </summary>
    /// <returns></returns>
    internal abstract bool IsInClipping();

    /// <summary>
    /// Returns or sets if the visual is visible or not.
    /// </summary>
    public virtual bool IsVisible
    {
      get
      {
        return isVisible;
      }
      set
      {
        // Redraws only on a real change, so setting the same value costs nothing.
        if (isVisible != value)
        {
          isVisible = value;
          Update();
        }
      }
    }

    /// <summary>
    /// Returns or sets the SelectBehavoir of the visual.
    /// </summary>
    public ISelectBehavior SelectBehavior { get; set; }

    /// <summary>
    /// Returns or sets the DrawingContext.
    /// </summary>
    internal DrawingContext DrawingContext { get; set; }

    /// <summary>
    /// Returns the provided point multiplied with the MelradexVisualTransform.
    /// </summary>
    /// <param name="point">The point.</param>
    /// <returns></returns>
    public Point ConvertToVisual(Point point)
    {
      return MelradexVisualTransform.Transform(point);
    }

    /// <summary>
    /// Returns the provided number multiplied with the MelradexVisualTransform.
    /// </summary>
    /// <param name="number">The number.</param>
    /// <returns></returns>
    public double ConvertToVisual(double number)
    {
      // Only M11 is used, so this scalar conversion assumes uniform scale without rotation; with
      // M11 = 0.5, 40 becomes 20.
      return number * MelradexVisualTransform.M11;
    }

    /// <summary>
    /// Returns the provided point multiplied with the MelradexVisualTransform inverted.
    /// </summary>
    /// <param name="point">The point.</param>
    /// <returns></returns>
    public Point ConvertFromVisual(Point point)
    {
      Matrix appliedTransform = MelradexVisualTransform;
      // Inverting a singular transform throws, so a zero scale cannot be converted back.
      appliedTransform.Invert();
      return appliedTransform.Transform(point);
    }

    /// <summary>
    /// Returns the provided number multiplied with the MelradexVisualTransform inverted.
    /// </summary>
    /// <param name="number">The number.</param>
    /// <returns></returns>
    public double ConvertFromVisual(double number)
    {
      // A zero M11 gives infinity or NaN here.
      return number / MelradexVisualTransform.M11;
    }

    /// <summary>
    /// Update visual.
    /// </summary>
    public void Update()
    {
      // With no lent context the visual opens its own render pass, which replaces its whole
      // previous drawing.
      if (DrawingContext == null)
      {
        try
        {
          using (DrawingContext = RenderOpen())
          {
            UpdateWithClipAndVisibility();
          }
        }
        finally
        {
          // The context is cleared after disposal, also when drawing failed, so the null check
          // still means no pass is open.
          DrawingContext = null;
        }
      }
      else
      {
        // A parent has lent its context, so the drawing is added to the parent's open pass.
        UpdateWithClipAndVisibility();
      }
    }

    /// <summary>
    /// Update visual with given drawing context.
    /// </summary>
    /// <param name="context"> The given drawing context.</param>
    public void Update(DrawingContext context)
    {
      // The context is borrowed only for this call and is never closed here, because the caller
      // owns it.
      DrawingContext = context;
      try
      {
        Update();
      }
      finally
      {
        DrawingContext = null;
      }
    }

    /// <summary>
    /// Calls VisualUpdate if the visual is in the clip and is visible.
    /// </summary>
    private void UpdateWithClipAndVisibility()
    {
      // When the visual is hidden or clipped, nothing is drawn, and with its own pass this leaves
      // the visual empty.
      if (IsInClipping() && IsVisible)
      {
        VisualUpdate();
      }
    }

    /// <summary>
    /// Update of the visual .
    /// </summary>
    protected abstract void VisualUpdate();
  }
}
