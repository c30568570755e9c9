using System.Windows;
using System.Windows.Media;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
  /// <summary>
  /// This class specifies a single select behavior for a melradex visual element.
  /// </summary>
  /// <seealso cref="ISelectBehavior" />
  public class SingleSelectBehavior : ISelectBehavior
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SingleSelectBehavior"/> class.
    /// </summary>
    /// <param name="melradexVisualElement">The melradex visual element.</param>
    public SingleSelectBehavior(MelradexVisualElement melradexVisualElement)
    {
      MelradexVisualElement = melradexVisualElement;
    }

    /// <summary>
    /// Gets or sets the melradex visual element.
    /// </summary>
    /// <value>
    /// The melradex visual element.
    /// </value>
    public MelradexVisualElement MelradexVisualElement { get; set; }

    /// <summary>
    /// Selects the specified selection pen.
    /// </summary>
    /// <param name="selectionPen">The selection pen.</param>
    public void Select(Pen selectionPen)
    {
      // The active pen is swapped only for this redraw and restored afterwards, so the next plain
      // Update draws with the normal pen again.
      Pen canvasPen = MelradexVisualElement.ActivePen;
      MelradexVisualElement.ActivePen = selectionPen;
      MelradexVisualElement.Update();
      MelradexVisualElement.ActivePen = canvasPen;
    }
  }
}
