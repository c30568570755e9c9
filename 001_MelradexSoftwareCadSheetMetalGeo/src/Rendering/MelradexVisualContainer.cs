using System.Collections;
using System.Collections.Generic;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
  /// <summary>
  /// A visual that holds other melradex visuals and draws them in its own render pass, handing on
  /// its transforms and clip to each of them.
  /// </summary>
  public class MelradexVisualContainer : MelradexVisual, IEnumerable<MelradexVisual>
  {
    private readonly List<MelradexVisual> children = new List<MelradexVisual>();

    /// <summary>
    /// Adds a child visual.
    /// </summary>
    /// <param name="visual">The child.</param>
    public void Add(MelradexVisual visual)
    {
      visual.MelradexVisualParent = this;
      children.Add(visual);
    }

    /// <summary>
    /// Each child checks its own clipping when it is drawn.
    /// </summary>
    internal override bool IsInClipping()
    {
      return true;
    }

    /// <summary>
    /// Draws every child into this container's drawing context.
    /// </summary>
    protected override void VisualUpdate()
    {
      foreach (var child in children)
      {
        child.ExternalTransform = ExternalTransform;
        child.ModelMatrix = ModelMatrix;
        child.Clip = Clip;
        child.Update(DrawingContext);
      }
    }

    public IEnumerator<MelradexVisual> GetEnumerator()
    {
      return children.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
