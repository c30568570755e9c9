/*
 * Turns entities read from a GeoFile into drawable visuals. The entity's type picks a builder that
 * looks up vertex coordinates by id. Line types become dash settings, colors become pens, and
 * attribute ids become the visual's ToolIDs. Arcs whose start and end ids match are rebuilt as
 * circles. Text is laid out with FormattedText and shifted vertically to match its alignment. Each
 * bend becomes a group of bend lines with widened hitboxes, plus two border lines per bend line.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Melradex.Software.Cad.TruTopsGeoInterface;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Rendering
{
    #region MelradexGeoFactory

    public class MelradexGeoFactory
    {
        /// <summary>
        /// These factory-wide dash settings are read by ApplyDashToMelradexDashedVisual at creation
        /// time, so changing them affects only visuals created afterwards.
        /// </summary>
        public MelradexGeoFactory(GeoFile geoFile)
        {
            GeoFile = geoFile;
            DashSize = 20;
            PercentDotSize = 0.1;
            MelradexGeoFactoryPens = new MelradexGeoFactoryPens();
        }
        
        public GeoFile GeoFile { get; set; }

        public double DashSize { get; set; }

        public double PercentDotSize { get; set; }

        public MelradexGeoFactoryPens MelradexGeoFactoryPens { get; set; }

        /// <summary>
        /// Dispatch is on the exact runtime type name, so any type not listed returns null before
        /// color and attributes are applied.
        /// </summary>
        public MelradexVisualElement CreateMelradexDrawingVisual(GeoEntity entity)
        {
            MelradexVisualElement melradexDrawingVisual = null;
            
            switch (entity.GetType().Name)
            {
                case "GeoPoint":
                    melradexDrawingVisual = CreateMelradexPoint((GeoPoint)entity);
                    break;
                case "GeoText":
                    melradexDrawingVisual = CreateMelradexText((GeoText)entity);
                    break;
                case "GeoArc":
                    var tempArc = (GeoArc)entity;
                    // An arc whose start and end are the same vertex id is a full circle. Its
                    // radius is the distance from that vertex to the center, in model units.
                    if (tempArc.StartPointId != tempArc.EndPointId)
                        melradexDrawingVisual = ApplyDashToMelradexDashedVisual(CreateMelradexArc(tempArc), tempArc.LineType, 5);
                    else
                    {
                        var startPoint = new Point(GeoFile.GetVertex(tempArc.StartPointId).X, GeoFile.GetVertex(tempArc.StartPointId).Y);
                        var centerPoint = new Point(GeoFile.GetVertex(tempArc.CenterPointId).X, GeoFile.GetVertex(tempArc.CenterPointId).Y);

                        var circle = new GeoCircle
                        {
                            CenterPointId = tempArc.CenterPointId,
                            Color = tempArc.Color,
                            Radius = (startPoint - centerPoint).Length
                        };

                        melradexDrawingVisual = ApplyDashToMelradexDashedVisual(CreateMelradexCircle(circle), tempArc.LineType, 5);
                    }
                    break;
                case "GeoCircle":
                    var tempCircle = (GeoCircle)entity;
                    melradexDrawingVisual = ApplyDashToMelradexDashedVisual(CreateMelradexCircle(tempCircle), tempCircle.LineType, 5);
                    break;
                case "GeoLine":
                    var tempLine = (GeoLine)entity;
                    melradexDrawingVisual = ApplyDashToMelradexDashedVisual(CreateMelradexLine(tempLine), tempLine.LineType, 3);
                    break;
            }

            if (melradexDrawingVisual == null)
                return null;

            melradexDrawingVisual.ActivePen = ConvertGeoColor(entity.Color);

            // At most one attribute id may name an entry in GeoFile.ToolAttributes, and two or
            // more throw NotSupportedException. All ids, including non-tool ones, are copied into
            // a new list. Assigning that list to ToolIDs initializes tool functions if the visual
            // has no hitbox yet.
            if (entity.AttributeIds.Count != 0)
            {
                var counter = new List<int>();
                foreach (var attributeId in entity.AttributeIds)
                {
                    if (GeoFile.ToolAttributes.ContainsKey(attributeId))
                        counter.Add(attributeId);
                }

                if (counter.Count > 1)
                    throw new NotSupportedException();

                melradexDrawingVisual.ToolIDs = new List<int>(entity.AttributeIds);
            }
            
            return melradexDrawingVisual;
        }

        public MelradexVisualBend CreateMelradexDrawingVisual(GeoBend bend)
        {
            return CreateBendLine(bend);
        }

        #region private helper
        
        /// <summary>
        /// Only the horizontal part of the alignment maps to the WPF TextAlignment;
        /// GetVerticalTextOffset handles the vertical part.
        /// </summary>
        private static TextAlignment ConvertGeoAlignment(GeoText.TextAlignment alignment)
        {
            switch (alignment)
            {
                case GeoText.TextAlignment.LowerCenter:
                case GeoText.TextAlignment.MiddleCenter:
                case GeoText.TextAlignment.UpperCenter:
                    return TextAlignment.Center;
                case GeoText.TextAlignment.LowerLeft:
                case GeoText.TextAlignment.MiddleLeft:
                case GeoText.TextAlignment.UpperLeft:
                    return TextAlignment.Left;
                case GeoText.TextAlignment.LowerRight:
                case GeoText.TextAlignment.MiddleRight:
                case GeoText.TextAlignment.UpperRight:
                    return TextAlignment.Right;
                default:
                    return TextAlignment.Left;
            }
        }
        /// <summary>
        /// Line pitch is a multiple of the character height plus LineSpacing. Bold uses 120/60 and
        /// every other font uses 120/64. For example, height 16 with spacing 2 gives 32 for Iso and
        /// 34 for Bold.
        /// </summary>
        private static double GetLineHeight(GeoText geoText)
        {
            switch (geoText.Font)
            {
                case GeoText.TextFont.Bold:
                    return geoText.CharacterHeight * 120 / 60
                           + geoText.LineSpacing;
                case GeoText.TextFont.Iso:
                    return geoText.CharacterHeight * 120 / 64
                           + geoText.LineSpacing;
                case GeoText.TextFont.IsoProp:
                    return geoText.CharacterHeight * 120 / 64
                           + geoText.LineSpacing;
                default:
                    return geoText.CharacterHeight * 120 / 64
                           + geoText.LineSpacing;
            }
        }

        /// <summary>
        /// Counts newline characters plus one, so an empty string counts as one line and a trailing
        /// newline adds an empty last line.
        /// </summary>
        private static long GetNumberOfLines(string s)
        {
            long lines = 1;
            int pos = 0;
            while ((pos = s.IndexOf('\n', pos)) != -1)
            {
                lines++;
                pos++;
            }
            return lines;
        }
        
        /// <summary>
        /// The returned value is negated by the caller and used as the Y of the geometry origin.
        /// Upper alignments keep only the baseline correction; lower alignments add the full
        /// multi-line distance, and middle alignments add half of it.
        /// </summary>
        private static double GetVerticalTextOffset(GeoText geoText, FormattedText formattedText)
        {
            // first correction -> aligns spicad and tempad text
            var textOffset = formattedText.Baseline - GetGeoBaseline(geoText);
            
            switch (geoText.Alignment)
            {
                case GeoText.TextAlignment.LowerLeft:
                case GeoText.TextAlignment.LowerCenter:
                case GeoText.TextAlignment.LowerRight:
                    {
                        textOffset += GetDifferenceBetweenLowerAndUpper(geoText);
                        break;
                    }
                case GeoText.TextAlignment.MiddleLeft:
                case GeoText.TextAlignment.MiddleCenter:
                case GeoText.TextAlignment.MiddleRight:
                    {
                        textOffset += 0.5 * GetDifferenceBetweenLowerAndUpper(geoText);
                        break;
                    }
                case GeoText.TextAlignment.UpperLeft:
                case GeoText.TextAlignment.UpperCenter:
                case GeoText.TextAlignment.UpperRight:
                    {
                        break;
                    }
            }
            return textOffset;
        }

        /// <summary>
        /// The distance is (lines − 1) line pitches plus one geo baseline. For example, two Iso
        /// lines with height 16 and spacing 2 give 1·32 + 16·88/64 = 32 + 22 = 54.
        /// </summary>
        private static double GetDifferenceBetweenLowerAndUpper(GeoText geoText)
        {
            var lines = GetNumberOfLines(geoText.Text);
            return (lines - 1) * GetLineHeight(geoText) + GetGeoBaseline(geoText);
        }
        
        private static double GetGeoBaseline(GeoText geoText)
        {
            switch (geoText.Font)
            {
                case GeoText.TextFont.Bold:
                    return geoText.CharacterHeight * 90 / 60;
                case GeoText.TextFont.Iso:
                    return geoText.CharacterHeight * 88 / 64;
                case GeoText.TextFont.IsoProp:
                    return geoText.CharacterHeight * 88 / 64;
                default:
                    return geoText.CharacterHeight * 88 / 64;
            }
        }

        /// <summary>
        /// The zone width comes from bend angle, bend radius, thickness and shortening. Up to 90
        /// degrees in absolute angle it is 2·(radius + thickness) + shortening. Above 90, the first
        /// term is scaled by tan of half of (180 − angle), and both formulas meet at 90, where tan
        /// 45 = 1. For example, radius 2, thickness 1, shortening 0 and angle 120 give 6·tan 30 ≈
        /// 3.46.
        /// </summary>
        private static double CalculateBendZoneWidth(GeoBend bend, double thickness)
        {
            var bendZoneWidth = double.NaN;
            
            var halfAngle = (180 - Math.Abs(bend.BendAngle)) * Math.PI / 180 / 2;

            if (Math.Abs(bend.BendAngle) > 90)
                bendZoneWidth = (2 * (bend.BendRadius + thickness) * Math.Tan(halfAngle) + bend.Shortening);

            if (Math.Abs(bend.BendAngle) <= 90)
                bendZoneWidth = 2 * (bend.BendRadius + thickness) + bend.Shortening;

            return bendZoneWidth;
        }

        #endregion
        
        #region private methods
      
        /// <summary>
        /// Any color not listed falls back to the black pen.
        /// </summary>
        private Pen ConvertGeoColor(GeoEntity.GeoColor color)
        {
            switch (color)
            {
                case GeoEntity.GeoColor.Black:
                    return MelradexGeoFactoryPens.PenBlack;
                case GeoEntity.GeoColor.Blue:
                    return MelradexGeoFactoryPens.PenBlue;
                case GeoEntity.GeoColor.Cyan:
                    return MelradexGeoFactoryPens.PenCyan;
                case GeoEntity.GeoColor.Green:
                    return MelradexGeoFactoryPens.PenGreen;
                case GeoEntity.GeoColor.Magenta:
                    return MelradexGeoFactoryPens.PenMagenta;
                case GeoEntity.GeoColor.Red:
                    return MelradexGeoFactoryPens.PenRed;
                case GeoEntity.GeoColor.White:
                    return MelradexGeoFactoryPens.PenWhite;
                case GeoEntity.GeoColor.Yellow:
                    return MelradexGeoFactoryPens.PenYellow;
                default:
                    return MelradexGeoFactoryPens.PenBlack;
            }
        }

        /// <summary>
        /// Solid sets a dash size of 10000, so any length under 10000 rounds to zero pieces and is
        /// raised to MinDashesCount 1, which MelradexCircle also uses as its solid shortcut. Dotted
        /// shrinks the dash to DashSize·PercentDotSize, which is 2 with the defaults. Dotted and
        /// Dashed use PercentDotSize 0, so MelradexRoundVisual draws zero-length gap pieces. A type
        /// not listed keeps the values already set on the visual.
        /// </summary>
        private MelradexDashedVisual ApplyDashToMelradexDashedVisual(MelradexDashedVisual melradexDashedVisual, GeoContourEntity.GeoLineType type, int minDashesCount)
        {
            switch (type)
            {
                case GeoContourEntity.GeoLineType.Solid:
                    melradexDashedVisual.DashSize = 10000;
                    melradexDashedVisual.PercentDotSize = 1;
                    
                    melradexDashedVisual.MinDashesCount = 1;
                    break;

                case GeoContourEntity.GeoLineType.Dotted:
                    melradexDashedVisual.DashSize = DashSize * PercentDotSize;
                    melradexDashedVisual.PercentDotSize = 0;

                    melradexDashedVisual.MinDashesCount = minDashesCount;
                    break;

                case GeoContourEntity.GeoLineType.Dashed:
                    melradexDashedVisual.DashSize = DashSize;
                    melradexDashedVisual.PercentDotSize = 0;

                    melradexDashedVisual.MinDashesCount = minDashesCount;
                    break;

                case GeoContourEntity.GeoLineType.DashDot:
                    melradexDashedVisual.DashSize = DashSize;
                    melradexDashedVisual.PercentDotSize = PercentDotSize;

                    melradexDashedVisual.MinDashesCount = minDashesCount;
                    break;
            }

            return melradexDashedVisual;
        }

        /// <summary>
        /// MarkerSymbol is cast by numeric value, so both enums must use the same numbering.
        /// </summary>
        private MelradexPoint CreateMelradexPoint(GeoPoint point)
        {
            var refPoint = GeoFile.GetVertex(point.RefPointId);
            var melradexPoint = new MelradexPoint((new Point(refPoint.X, refPoint.Y)), 5, (MelradexPointSymbol)point.MarkerSymbol);

            return melradexPoint;
        }

        private MelradexText CreateMelradexText(GeoText text)
        {
            var melradexText = new MelradexText();
            melradexText.ActivePen = ConvertGeoColor(text.Color);
            melradexText.TextAngle = -text.TextAngle;
            
            string fontValue;
            switch (text.Font)
            {
                case GeoText.TextFont.Iso:
                    fontValue = "Iso";
                    break;
                case GeoText.TextFont.IsoProp:
                    fontValue = "IsoProp";
                    break;
                case GeoText.TextFont.Bold:
                    fontValue = "IsoBold";
                    break;
                default:
                    fontValue = "Iso";
                    break;
            }
            
            // The font is loaded by family name from the application's Externals resources. Bold
            // maps to the IsoBold family, and anything not listed maps to Iso.
            var fontFamily = new FontFamily(new Uri("pack://application:,,,/"), @"./Externals/#" + fontValue);
            var tempHeight = text.CharacterHeight * (2048.0 / 1638.0);

            // The culture and flow direction are fixed, and the text brush is taken from the color
            // pen chosen just above.
            var formattedText = new FormattedText(
                text.Text,
                System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                FlowDirection.LeftToRight,
                new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
                tempHeight,
                melradexText.ActivePen.Brush);

            formattedText.TextAlignment = ConvertGeoAlignment(text.Alignment);
            formattedText.LineHeight = GetLineHeight(text);

            melradexText.RefPoint = new Point(GeoFile.GetVertex(text.RefPointId).X, GeoFile.GetVertex(text.RefPointId).Y);
            
            // The geometry is built relative to the local origin, while RefPoint carries the model
            // position of the text.
            melradexText.TextGeometry = formattedText.BuildGeometry(new Point(0, -GetVerticalTextOffset(text, formattedText)));

            return melradexText;
        }
        
        /// <summary>
        /// Only the geometry and sweep direction are set here; the caller applies dash settings,
        /// pen and tool ids afterwards.
        /// </summary>
        private MelradexArc CreateMelradexArc(GeoArc arc)
        {
            var startPoint = GeoFile.GetVertex(arc.StartPointId);
            var endPoint = GeoFile.GetVertex(arc.EndPointId);
            var centerPoint = GeoFile.GetVertex(arc.CenterPointId);

            var melradexArc = new MelradexArc
            {
                StartPoint = new Point(startPoint.X, startPoint.Y),
                CenterPoint = new Point(centerPoint.X, centerPoint.Y),
                EndPoint = new Point(endPoint.X, endPoint.Y),
                SweepDir = arc.IsClockwise ? SweepDirection.Clockwise : SweepDirection.Counterclockwise,
            };

            return melradexArc;
        }

        /// <summary>
        /// StartPoint and EndPoint are left unset here, because MelradexCircle.DrawElement derives
        /// them from CenterPoint and Radius on every draw.
        /// </summary>
        private MelradexCircle CreateMelradexCircle(GeoCircle circle)
        {
            var centerPoint = GeoFile.GetVertex(circle.CenterPointId);
            var melradexCircle = new MelradexCircle
            {
                CenterPoint = new Point(centerPoint.X, centerPoint.Y),
                Radius = circle.Radius
            };

            return melradexCircle;
        }
        
        private MelradexLine CreateMelradexLine(GeoLine line)
        {
            var startPoint = GeoFile.GetVertex(line.StartPointId);
            var endPoint = GeoFile.GetVertex(line.EndPointId);
            var melradexLine = new MelradexLine
            {
                StartPoint = new Point(startPoint.X, startPoint.Y),
                EndPoint = new Point(endPoint.X, endPoint.Y)
            };

            return melradexLine;
        }
        
        /// <summary>
        /// creates a rect around all MelradexLines
        /// </summary>
        /// <param name="bend"></param>
        /// <returns></returns>
        private MelradexVisualBend CreateBendLine(GeoBend bend)
        {
            var bendZone = new MelradexVisualBend();
            bendZone.SelectBehavior = new MultipleSelectBehavior(bendZone);
            
            // One width serves as both each bend line's hitbox size and the spacing between the
            // two border lines.
            var hitBoxSize = CalculateBendZoneWidth(bend, GeoFile.Header.Thickness);
            for (int i = 0; i < bend.BendLines.Count; i++)
            {
                // Bend lines go through the entity overload, which must return a MelradexLine or
                // the cast throws.
                var tempMelradexLine = (MelradexLine)CreateMelradexDrawingVisual(bend.BendLines[i]);
                // Tool functions are initialized explicitly so that the hitbox can be configured
                // on the next lines even when the bend line had no attribute ids.
                tempMelradexLine.InitializeToolFunctions();
                tempMelradexLine.HitboxComponent.HitboxSize = hitBoxSize;
                tempMelradexLine.HitboxComponent.ForceHitboxToScale = true;
                
                bendZone.BendLines.Add(tempMelradexLine);
                bendZone.Add(tempMelradexLine);
                
                var point1 = new Point(GeoFile.GetVertex(bend.BendLines[i].StartPointId).X, GeoFile.GetVertex(bend.BendLines[i].StartPointId).Y);
                var point2 = new Point(GeoFile.GetVertex(bend.BendLines[i].EndPointId).X, GeoFile.GetVertex(bend.BendLines[i].EndPointId).Y);

                // v is u turned a quarter turn and scaled to half the zone width. For example, a
                // line from (0,0) to (10,0) with width 4 gives border lines at y = 2 and y = −2.
                var u = point2 - point1;
                var v = new Vector(-u.Y, u.X);
                v.Normalize();
                v = v * hitBoxSize/2;

                var melradexLine1 = new MelradexLine
                {
                    StartPoint = point1 + v,
                    EndPoint = point2 + v,
                    ActivePen = MelradexGeoFactoryPens.PenBendZoneLines
                };

                var melradexLine2 = new MelradexLine
                {
                    StartPoint = point1 - v,
                    EndPoint = point2 - v,
                    ActivePen = MelradexGeoFactoryPens.PenBendZoneLines
                };

                bendZone.BendZoneLines.Add(melradexLine1);
                bendZone.BendZoneLines.Add(melradexLine2);
                bendZone.Add(melradexLine1);
                bendZone.Add(melradexLine2);
            }
            return bendZone;
        }
        #endregion
    }

    #endregion
}
