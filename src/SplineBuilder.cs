using System;
using UnityEngine;

public class SplineBuilder {

	public Vector3[] pts;

	public SplineBuilder (params Vector3[] pts) {
		this.pts = new Vector3[pts.Length];
		Array.Copy(pts, this.pts, pts.Length);
	}

	/// <summary>
	/// Interpolates the spline at a certain point
	/// </summary>
	/// <param name="t"> value between 0 and 1 </param>
	/// <returns> coordinates interpolated on the spline </returns>
	public Vector3 Interp (float t) {
		// n points give n-3 sections, so at least 4 are needed.
		var numSections = pts.Length - 3;
		// Clamping keeps t=1 in the last section. With 3 sections, t=0.5 gives section 1 and
		// u=0.5.
		var currPt = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
		var u = t * numSections - currPt;
		
		var a = pts[currPt];
		var b = pts[currPt + 1];
		var c = pts[currPt + 2];
		var d = pts[currPt + 3];

		return 0.5f * (
			(-a + 3f * b - 3f * c + d) * (u * u * u)
			+ (2f * a - 5f * b + 4f * c - d) * (u * u)
			+ (-a + c) * u
			+ 2f * b
		);
	}
}
