using System;
using System.Windows;
using System.Windows.Media;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
  /// <summary>
  /// A component for the hitbox of a melradex visual element.
  /// </summary>
  public class SingleHitboxComponent : IHitboxComponent
  {
    private MelradexVisualElement ownerVisual;
    /// <summary>
    /// Base hitbox size before scaling, which is 20 unless set.
    /// </summary>
    private double hitboxSize = 20;

    /// <summary>
    /// Initializes a new instance of the <see cref="SingleHitboxComponent"/> class.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="drawHitboxAction">The draw action.</param>
    public SingleHitboxComponent(MelradexVisualElement element, Action drawHitboxAction)
    {
      ownerVisual = element;
      DrawHitbox = drawHitboxAction;
      HitboxScalingFactor = 1;
    }

    /// <summary>
    /// Gets the owner visual.
    /// </summary>
    /// <value>
    /// The owner visual.
    /// </value>
    public MelradexVisualElement OwnerVisual
    {
      get { return ownerVisual; }
    }

    /// <summary>
    /// Gets or sets whether the hitbox scales with the cad objects or stays with scaling 1
    /// </summary>
    public virtual bool ForceHitboxToScale { get; set; }

    /// <summary>
    /// Gets or sets the hit box pen.
    /// </summary>
    /// <value>
    /// The hit box pen.
    /// </value>
    public Pen HitBoxPen { get; set; }

    /// <summary>
    /// Gets or sets the draw action of the hitbox.
    /// </summary>
    public Action DrawHitbox { get; set; }

    /// <summary>
    /// Gets or sets the size of the hitbox.
    /// </summary>
    /// <value>
    /// The size of the hitbox.
    /// </value>
    public double HitboxSize
    {
      get
      {
        // The base size times the scaling factor, for example 20 * 1 = 20.
        var size = hitboxSize * HitboxScalingFactor;
        // When forced to scale, the size also follows the x scale (M11) of the owner transform, so
        // at M11 = 2 a size of 20 becomes 40.
        if (ForceHitboxToScale)
        {
          size = OwnerVisual.ConvertToVisual(size);
        }

        return size;
      }
      // The setter stores the unscaled base, so reading right after writing can return a different
      // value.
      set
      {
        hitboxSize = value;
      }
    }

    /// <summary>
    /// Gets or sets the hitbox scaling factor.
    /// </summary>
    /// <value>The hitbox scaling factor.</value>
    internal double HitboxScalingFactor { get; set; }
  }
}
