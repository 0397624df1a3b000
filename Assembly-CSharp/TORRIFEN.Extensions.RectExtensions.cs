/*
 * Extension helpers on Unity's Rect for containment, overlap, bounding, clipping, clamping,
 * scaling and translation. Rect is a struct, so each method works on a copy and returns a new
 * value, leaving the caller's rect unchanged. Union and Extend grow a copy through ExtendAux, and
 * Union feeds it the four corners from GetCorners.
 */
using UnityEngine;

public static class RectExtension
{
	/// <summary>
	/// Tests only b's min and max corners; Unity's Contains excludes the max edges, so a b that
	/// shares a's right or top edge is not reported as contained.
	/// </summary>
	public static bool ContainsRect(this Rect a, Rect b)
		{
			return a.Contains(new Vector2(b.xMin, b.yMin))
				&& a.Contains(new Vector2(b.xMax, b.yMax));
		}

		public static bool Intersects(this Rect a, Rect b)
		{
			// True when the rects are separated on some axis; comparisons are strict, so rects
			// that only touch at an edge count as intersecting.
			bool contained = (a.xMin > b.xMax)
				|| (a.xMax < b.xMin)
				|| (a.yMin > b.yMax)
				|| (a.yMax < b.yMin);
			       
			return !contained;
		}

		public static Rect Union(this Rect a, Rect b)
		{
			Rect union = new Rect(a);

			foreach (Vector2 vertex in b.GetCorners()) {
				ExtendAux(ref union, vertex);
			}

			return union;
		}

		public static Rect Extend(this Rect rect, Vector2 point)
		{
			Rect extended = new Rect(rect);

			ExtendAux(ref extended, point);

			return extended;
		}

		/// <summary>
		/// Each axis grows on its own, e.g. rect (0,0)-(10,10) with point (15,-5) becomes
		/// (0,-5)-(15,10); a point already inside changes nothing.
		/// </summary>
		private static void ExtendAux(ref Rect rect, Vector2 point)
		{
			if (point.x < rect.xMin) {
				rect.xMin = point.x;
			}

			if (point.x > rect.xMax) {
				rect.xMax = point.x;
			}

			if (point.y < rect.yMin) {
				rect.yMin = point.y;
			}

			if (point.y > rect.yMax) {
				rect.yMax = point.y;
			}
		}

		public static Vector2[] GetCorners(this Rect r)
		{
			Vector2[] corners = new Vector2[4];

			corners[0] = new Vector2(r.xMin, r.yMin);
			corners[1] = new Vector2(r.xMin, r.yMax);
			corners[2] = new Vector2(r.xMax, r.yMin);
			corners[3] = new Vector2(r.xMax, r.yMax);

			return corners;
		}

		public static Rect Crop(this Rect a, Rect b)
		{
			if (b.xMin < a.xMin) {
				b.xMin = a.xMin;
			}

			if (b.xMax > a.xMax) {
				b.xMax = a.xMax;
			}

			if (b.yMin < a.yMin) {
				b.yMin = a.yMin;
			}

			if (b.yMax > a.yMax) {
				b.yMax = a.yMax;
			}

			return b;
		}

		/// <summary>
		/// Moves b without resizing it so it fits in a; on an axis where b is as large as a or
		/// larger, b is centered instead, e.g. a x 0..100 and b width 120 gives b.x = 50 - 60 =
		/// -10.
		/// </summary>
		public static Rect Clamp(this Rect a, Rect b)
		{
			if (b.width >= a.width) {
				b.x = a.center.x - b.width * 0.5f;
			} else if (b.x < a.x) {
				b.x = a.x;
			} else if (b.xMax > a.xMax) {
				b.x = a.xMax - b.width;
			}

			if (b.height >= a.height) {
				b.y = a.center.y - b.height * 0.5f;
			} else if (b.y < a.y) {
				b.y = a.y;
			} else if (b.yMax > a.yMax) {
				b.y = a.yMax - b.height;
			}

			return b;
		}

		public static Rect Scale(this Rect rect, float scale)
		{
			return Scale(rect, Vector2.one * scale);
		}

		public static Rect Scale(this Rect rect, Vector2 scale)
		{
			// Scales about the origin, not the center, e.g. x 10..30 scaled by 2 becomes 20..60.
			return Rect.MinMaxRect(rect.xMin * scale.x,
                                   rect.yMin * scale.y,
                                   rect.xMax * scale.x,
                                   rect.yMax * scale.y);
		}
		
		public static Rect Translate(this Rect rect, Vector2 offset)
		{
			return new Rect(rect.position + offset, rect.size);
		}
}
