/*
 * Filters a triangle list, keeping only the triangles that have no vertex strictly inside either
 * the center1/radius1 sphere or the center2/radius2 sphere.
 */
using System.Collections.Generic;
using UnityEngine;

public class SphereIntersection : MonoBehaviour
{
	public static List<Vector3[]> RemoveIntersection(List<Vector3[]> sphereTriangles, Vector3 center1, Vector3 center2, float radius1, float radius2, float distance)
	{
		var removedTriangles = new List<Vector3[]>();

		foreach (var triangle in sphereTriangles)
		{
			bool containsRemovedPoint = false;

			foreach (var point in triangle)
			{
				// The test is strict, so a vertex exactly radius2 from center2 does not remove its
				// triangle.
				if (Vector3.Distance(point, center2) < radius2)
				{
					containsRemovedPoint = true;
					break;
				}
				if (Vector3.Distance(point, center1) < radius1)
				{
					containsRemovedPoint = true;
					break;
				}
			}

			if (!containsRemovedPoint)
			{
				removedTriangles.Add(triangle);
			}
		}

		return removedTriangles;
	}
}
