/*
 * Holds a 3D coordinate and converts it to and from a space-separated line, using invariant number
 * formatting and ten fixed decimals on output.
 */
namespace Melradex.Software.Cad.TruTopsGeoInterface.Internal {
	using System;

	internal class GeoVector {
		public GeoVector() {
		}

		public double X { get; set; }
		public double Y { get; set; }
		public double Z { get; set; }

		/// <summary>
		/// Expects at least three numbers separated by single spaces; fewer make the indexing
		/// throw, and extra parts are ignored.
		/// </summary>
		public static GeoVector Create(string coordinatesAsLine) {
			// X.0000 Y.0000 Z.0000
			var coordinates = coordinatesAsLine.Split(new char[] { ' ' });
			return new GeoVector() {
				X = Double.Parse(coordinates[0], System.Globalization.CultureInfo.InvariantCulture),
				Y = Double.Parse(coordinates[1], System.Globalization.CultureInfo.InvariantCulture),
				Z = Double.Parse(coordinates[2], System.Globalization.CultureInfo.InvariantCulture)
			};
		}

		public override string ToString() {
			return string.Format("{0} {1} {2}", GeoFile.DoubleToString(this.X), GeoFile.DoubleToString(this.Y), GeoFile.DoubleToString(this.Z));
		}
	}
}
