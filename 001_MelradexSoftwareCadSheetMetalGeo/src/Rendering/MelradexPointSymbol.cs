namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
  /// <summary>
  /// The symbols a <see cref="MelradexPoint"/> draws, with the values of GeoPoint.Symbol.
  /// </summary>
  public enum MelradexPointSymbol
  {
    Point = 0,
    PlusSign = 1,
    Star = 2,
    Circle = 3,
    Cross = 4,
    Triangle = 5,
    Square = 6,
    Diamond = 7
  }
}
