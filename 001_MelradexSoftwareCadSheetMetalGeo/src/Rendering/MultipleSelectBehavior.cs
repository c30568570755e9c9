using System.Windows.Media;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
  /// <summary>
  /// Specifies the multiple select behavior for a melradex visual element.
  /// </summary>
  /// <seealso cref="ISelectBehavior" />
  public class MultipleSelectBehavior : ISelectBehavior
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="MultipleSelectBehavior"/> class.
    /// </summary>
    /// <param name="melradexVisualContainer">The melradex visual container.</param>
    public MultipleSelectBehavior(MelradexVisualContainer melradexVisualContainer)
    {
      MelradexVisualContainer = melradexVisualContainer;
    }

    /// <summary>
    /// Gets or sets the melradex visual container.
    /// </summary>
    /// <value>
    /// The melradex visual container.
    /// </value>
    public MelradexVisualContainer MelradexVisualContainer { get; set; }

    /// <summary>
    /// Selects the specified selection pen.
    /// </summary>
    /// <param name="selectionPen">The selection pen.</param>
    public void Select(Pen selectionPen)
    {
      // The whole container is redrawn in one render pass, and every child draws into this shared
      // context instead of opening its own.
      using (MelradexVisualContainer.DrawingContext = MelradexVisualContainer.RenderOpen())
      {
        foreach (MelradexVisual elem in MelradexVisualContainer)
        {
          if (elem.SelectBehavior != null)
          {
            // The context is lent to the child only while it selects, so Update in the child draws
            // into the container and does not reopen itself.
            elem.DrawingContext = MelradexVisualContainer.DrawingContext;
            elem.SelectBehavior.Select(selectionPen);
            elem.DrawingContext = null;
          }
          else
          {
            // Children without a select behavior are redrawn normally so that they stay in the new
            // drawing.
            elem.Update(MelradexVisualContainer.DrawingContext);
          }
        }
      }
      // The context is cleared after disposal so that later updates open a fresh render pass.
      MelradexVisualContainer.DrawingContext = null;
    }
  }
}
