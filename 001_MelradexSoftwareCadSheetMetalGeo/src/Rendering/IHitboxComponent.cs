using System;
using System.Windows.Media;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
  /// <summary>
  /// A component that draws the hitbox of a melradex visual element.
  /// </summary>
  public interface IHitboxComponent
  {
    /// <summary>
    /// Gets or sets whether the hitbox scales with the cad objects.
    /// </summary>
    bool ForceHitboxToScale { get; set; }

    /// <summary>
    /// Gets or sets the hit box pen.
    /// </summary>
    Pen HitBoxPen { get; set; }

    /// <summary>
    /// Gets or sets the draw action of the hitbox.
    /// </summary>
    Action DrawHitbox { get; set; }

    /// <summary>
    /// Gets or sets the size of the hitbox.
    /// </summary>
    double HitboxSize { get; set; }
  }
}
