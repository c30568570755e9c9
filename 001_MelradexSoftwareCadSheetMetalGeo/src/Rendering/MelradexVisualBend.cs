/*
 * Groups the lines of one bend, its bend lines and its bend-zone lines, so each group can be shown
 * or hidden at once. Changing either flag sets IsVisible on every line of that group, then redraws
 * the bend once. Hiding the zone also switches the bend lines' hitboxes from forced scaling to a
 * fixed scaling factor.
 */
using System.Collections.Generic;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
  public class MelradexVisualBend : MelradexVisualContainer
  {
    private bool renderBendLine = true;
    private bool renderBendZone = true;

    /// <summary>
    ///   Creates an instance of Melradex Visual Bend.
    /// </summary>
    public MelradexVisualBend() : base()
    {
      BendLines = new List<MelradexLine>();
      BendZoneLines = new List<MelradexLine>();
    }
    
    /// <summary>
    ///  Returns or sets if the BendZone should be rendered or not.
    /// </summary>
    public bool RenderBendZone
    {
      get { return renderBendZone; }
      set
      {
        // Only a real change does anything, so setting the same value again neither touches the
        // lines nor redraws.
        if (renderBendZone != value)
        {
          renderBendZone = value;
          foreach (var line in BendZoneLines)
          {
            line.IsVisible = value;
          }

          foreach (var bendLine in BendLines)
          {
            if (value)
            {
              bendLine.HitboxComponent.ForceHitboxToScale = true;
              bendLine.HitboxComponent.HitboxScalingFactor = 1;

            }
            else
            {
              bendLine.HitboxComponent.ForceHitboxToScale = false;
              // The factor is 20 divided by the size read here; for example, a size of 10 gives a
              // factor of 2.
              bendLine.HitboxComponent.HitboxScalingFactor = (20 / bendLine.HitboxComponent.HitboxSize);
            }
          }
          Update();
        }
      }
    }

    /// <summary>
    ///  Returns or sets if the BendLine should be rendered or not.
    /// </summary>
    public bool RenderBendLine
    {
      get { return renderBendLine; }
      set
      {
        if (renderBendLine != value)
        {
          renderBendLine = value;
          foreach (var line in BendLines)
          {
            line.IsVisible = value;
          }
          Update();
        }
      }
    }

    public int ID { get; set; }
    public List<MelradexLine> BendLines { get; set; }
    public List<MelradexLine> BendZoneLines { get; set; }
  }
}
