using System.Windows.Media;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
  /// <summary>
  /// Specifies how a melradex visual is drawn when it is selected.
  /// </summary>
  public interface ISelectBehavior
  {
    /// <summary>
    /// Draws the visual with the specified selection pen.
    /// </summary>
    /// <param name="selectionPen">The selection pen.</param>
    void Select(Pen selectionPen);
  }
}
