/*
 * Base for drawable, clipped elements. VisualUpdate draws the element first, then its hitbox if
 * one exists. Assigning ToolIDs switches selection and hitbox support on or off. Subclasses supply
 * DrawElement and override InitializeToolFunctions to create their hitbox before calling the base,
 * which sets single selection. Two clipping tests compare a rectangle or two corner points against
 * Clip.Bounds.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
    /// <inheritdoc />
    ///  <summary>
    ///  Abstract Class of visible elements in the Drawing which are clipped
    ///  </summary>
    public abstract class MelradexVisualElement : MelradexVisual
    {
        /// <summary>
        /// This is the backing field for ToolIDs; assigning through the property, not the field, is
        /// what triggers tool-function setup.
        /// </summary>
        private List<int> toolIDs;

        public Pen ActivePen { get; set; }
        public SingleHitboxComponent HitboxComponent { get; set; }

        public List<int> ToolIDs
        {
            get => toolIDs;
            set
            {
                // Setting a list builds tool functions only when no hitbox exists; setting null
                // removes them.
                toolIDs = value;
                if (value != null)
                {
                    if (HitboxComponent == null)
                        InitializeToolFunctions();
                }
                else
                    FinalizeToolFunctions();
            }
        }

        internal virtual void InitializeToolFunctions()
        {
            SelectBehavior = new SingleSelectBehavior(this);
        }

        /// <summary>
        /// Clearing both members returns the element to the state where VisualUpdate draws no
        /// hitbox.
        /// </summary>
        internal virtual void FinalizeToolFunctions()
        {
            SelectBehavior = null;
            HitboxComponent = null;
        }

        protected sealed override void VisualUpdate()
        {
            DrawElement();

            if (HitboxComponent != null)
                HitboxComponent.DrawHitbox();
        }

        protected abstract void DrawElement();

        protected virtual bool IsInClipping(Rect objToClip)
        {
            // This is an overlap test on both axes, and it is inclusive, so an object touching the
            // clip edge counts as visible.
            if (objToClip.Right >= Clip.Bounds.Left)
                if (objToClip.Left <= Clip.Bounds.Right)
                    if (objToClip.Bottom >= Clip.Bounds.Top)
                        if (objToClip.Top <= Clip.Bounds.Bottom)
                            return true;
            return false;
        }

        protected virtual bool IsInClipping(Point point1, Point point2)
        {
            Rect clippingRectangle = Clip.Bounds;
            // The corners may be given in any order because Max and Min normalize them. The result
            // is false only when the box lies wholly left of, above, right of or below the clip
            // bounds.
            return !(Math.Max(point1.X, point2.X) < clippingRectangle.Left) &&
                   !(Math.Max(point1.Y, point2.Y) < clippingRectangle.Top) &&
                   !(Math.Min(point1.X, point2.X) > clippingRectangle.Right) &&
                   !(Math.Min(point1.Y, point2.Y) > clippingRectangle.Bottom);
        }
    }
}
