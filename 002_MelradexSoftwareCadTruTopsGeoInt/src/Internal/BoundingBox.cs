/*
 * Keeps an axis-aligned box around the drawing's geometry, and each update only widens Min and
 * Max. A new box starts as the single point at the origin. Lines widen it by their end points and
 * circles by center and radius. Arcs add the points where they cross the 90°, 180°, 270° and 0°
 * directions, then their end points through UpdateForLine.
 */
namespace Melradex.Software.Cad.TruTopsGeoInterface.Internal {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;

	internal class BoundingBox {
		public BoundingBox() {
			this.Min = new GeoVector();
			this.Max = new GeoVector();
		}

		internal GeoVector Min { get; set; }
		internal GeoVector Max { get; set; }

		internal void UpdateForLine(GeoVertex startPoint, GeoVertex endPoint) {
			this.Min.X = new double[] { this.Min.X, startPoint.X, endPoint.X }.Min();
			this.Min.Y = new double[] { this.Min.Y, startPoint.Y, endPoint.Y }.Min();
			this.Min.Z = new double[] { this.Min.Z, startPoint.Z, endPoint.Z }.Min();

			this.Max.X = new double[] { this.Max.X, startPoint.X, endPoint.X }.Max();
			this.Max.Y = new double[] { this.Max.Y, startPoint.Y, endPoint.Y }.Max();
			this.Max.Z = new double[] { this.Max.Z, startPoint.Z, endPoint.Z }.Max();
		}

		internal void UpdateForCircle(GeoVertex centerPoint, double radius) {
			this.Min.X = Math.Min(this.Min.X, centerPoint.X - radius);
			this.Min.Y = Math.Min(this.Min.Y, centerPoint.Y - radius);
			this.Min.Z = Math.Min(this.Min.Z, centerPoint.Z);

			this.Max.X = Math.Max(this.Max.X, centerPoint.X + radius);
			this.Max.Y = Math.Max(this.Max.Y, centerPoint.Y + radius);
			this.Max.Z = Math.Max(this.Max.Z, centerPoint.Z);
		}

		internal void UpdateForArc(GeoVertex startPoint, GeoVertex endPoint, GeoVertex centerPoint, bool isClockwise) {
			var startArcVector = new Vector(startPoint.X - centerPoint.X, startPoint.Y - centerPoint.Y);
			var endArcVector = new Vector(endPoint.X - centerPoint.X, endPoint.Y - centerPoint.Y);
			var axisXVector = new Vector(1, 0);

			// normalize all starting vectors to "in 0° - 360° direction".
			// needed to allow simple crossing of 0°/360° point
			var startAngle = Vector.AngleBetween(axisXVector, startArcVector);
			// A tiny negative angle can become exactly 360 here, which the quarter step below
			// turns back into 0.
			if(startAngle < 0) {
				startAngle += 360;
			}
			var endAngle = Vector.AngleBetween(axisXVector, endArcVector);
			if(endAngle < 0) {
				endAngle += 360;
			}
			// The radius is the mean of both center distances, so 4.9 and 5.1 give 5.
			var radius = 0.5 * (startArcVector.Length + endArcVector.Length);

			// Swapping makes every arc run counterclockwise from startAngle to endAngle, the
			// direction the quarter logic below assumes.
			if (isClockwise) {
				var tmpAngle = startAngle;
				startAngle = endAngle;
				endAngle = tmpAngle;
			}
			
			// Quarters 1 to 4 cover 0° up to 90°, 90° up to 180°, and so on, so 45° gives 1 and
			// 270° gives 4.
			var startQuarter = (int) (Math.Floor(startAngle / 90) + 1);
			if(startQuarter == 5) {
				// 360° is handled like 0°
				startQuarter = 1;
				startAngle = 0;
			}
			var endQuarter = (int) (Math.Floor(endAngle / 90) + 1);
			if (endQuarter == 5) {
				// 360° is handled like 0°
				endQuarter = 1;
				endAngle = 0;
			}
			var crossedQuarters = new List<int>();
			// Within one quarter the arc crosses nothing, unless the end lies behind the start;
			// then it goes nearly all the way round and crosses all four borders.
			if (startQuarter == endQuarter) {
				if(endAngle < startAngle) {
					crossedQuarters.AddRange(new int[] {1, 2, 3, 4});
				}
			} else if (startQuarter < endQuarter) {
				// Leaving quarter q crosses the border at q times 90°, so 80° to 200° adds 1 and
				// 2, the points at 90° and 180°.
				for (int idx = startQuarter; idx < endQuarter; idx++) {
					crossedQuarters.Add(idx);
				}
			} else {
				// wereas 1st pos= 0-90°, 2nd pos = 90°-180°,3rd pos = 180°-270°,4th pos = 270°-0°/360°
				// now represented by 1 to 4
				// needs idx to be from 1 to 8
				for (int idx = startQuarter; idx < endQuarter + 4; idx++) {
					// An arc from 300° to 30° runs idx from 4 to 4 and adds only border 4, the
					// point at 0°.
					crossedQuarters.Add(idx < 5 ? idx : idx - 4);
				}
			}
			foreach (var crossedBorder in crossedQuarters) {
				Vector borderPoint;
				switch (crossedBorder) {
					case 1:
						borderPoint = new Vector(+0, +radius);
						break;
					case 2:
						borderPoint = new Vector(-radius, +0);
						break;
					case 3:
						borderPoint = new Vector(+0, -radius);
						break;
					case 4:
						borderPoint = new Vector(+radius, +0);
						break;
					default:
						throw new InvalidOperationException("Unexpected crossedBorder");
				}
				this.Min.X = Math.Min(this.Min.X, centerPoint.X + borderPoint.X);
				this.Min.Y = Math.Min(this.Min.Y, centerPoint.Y + borderPoint.Y);
				this.Max.X = Math.Max(this.Max.X, centerPoint.X + borderPoint.X);
				this.Max.Y = Math.Max(this.Max.Y, centerPoint.Y + borderPoint.Y);
			}
			// The end points also set Z, which the border points leave untouched.
			this.UpdateForLine(startPoint, endPoint);
		}
	}
}
