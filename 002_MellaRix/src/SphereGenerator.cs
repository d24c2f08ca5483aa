/*
 * Builds a latitude-longitude sphere as triangles of three Vector3 each. It uses resolution bands
 * from pole to pole, each split into 2·resolution slices, with two triangles per quad. That gives
 * 4·resolution² triangles: 784 at resolution 14.
 */
using Leap.Unity.Query;
using System.Collections.Generic;
using UnityEngine;

public class SphereGenerator
{
    public static List<Vector3[]> GenerateSphere(float radius, int resolution)
    {
        var spherePoints = new List<Vector3[]>();

        int segments = resolution;
        int rings = resolution * 2;

        for (int i = 0; i < segments; i++)
        {
            // Theta runs from -π/2 to +π/2; at i=0 it is -π/2, giving y = -radius and a ring
            // radius of 0 at the south pole.
            float theta1 = Mathf.PI * (-0.5f + (float)i / segments);
            float theta2 = Mathf.PI * (-0.5f + (float)(i + 1) / segments);

            float y1 = Mathf.Sin(theta1) * radius;
            float y2 = Mathf.Sin(theta2) * radius;
            float xz1 = Mathf.Cos(theta1) * radius;
            float xz2 = Mathf.Cos(theta2) * radius;

            for (int j = 0; j < rings; j++)
            {
                // Phi covers the full circle, so the last slice ends where the first begins.
                float phi1 = 2 * Mathf.PI * j / rings;
                float phi2 = 2 * Mathf.PI * (j + 1) / rings;

                var pos1 = new Vector3(Mathf.Cos(phi1) * xz1, y1, Mathf.Sin(phi1) * xz1);
                var pos2 = new Vector3(Mathf.Cos(phi2) * xz1, y1, Mathf.Sin(phi2) * xz1);
                var pos3 = new Vector3(Mathf.Cos(phi1) * xz2, y2, Mathf.Sin(phi1) * xz2);
                var pos4 = new Vector3(Mathf.Cos(phi2) * xz2, y2, Mathf.Sin(phi2) * xz2);

                // In the bottom band the ring radius is 0, so pos1 equals pos2 and this triangle
                // is degenerate.
                spherePoints.Add(new[] { pos1, pos3, pos2 });
                spherePoints.Add(new[] { pos3, pos4, pos2 });
            }
        }

        return spherePoints;
    }
}
