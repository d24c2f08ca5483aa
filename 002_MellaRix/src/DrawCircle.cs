/*
 * Draws a circle in the XY plane through the attached LineRenderer, and under ExecuteInEditMode it
 * resets the point count, width and every vertex position each frame, in the editor as well as in
 * play.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DrawCircle : MonoBehaviour
{
    public int numberOfPoints = 16;
    public float radius = 0.5f;
    public float lineWidth = 0.1f;

    private LineRenderer lineRenderer;

    void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
        DrawCircleWithPoints();
    }

    void Update()
    {
        lineRenderer.positionCount = numberOfPoints+1;
        lineRenderer.loop = true;

        lineRenderer.startWidth = lineWidth;
        lineRenderer.endWidth = lineWidth;

        DrawCircleWithPoints();
    }

    void DrawCircleWithPoints()
    {
        float angle = 0f;
        // Example: 16 points gives 22.5 degrees per step. The loop runs up to i == numberOfPoints,
        // so the last vertex lands at 360 degrees and repeats the first.
        float angleIncrement = 360f / numberOfPoints;

        for (int i = 0; i <= numberOfPoints; i++)
        {
            float x = radius * Mathf.Cos(Mathf.Deg2Rad * angle);
            float y = radius * Mathf.Sin(Mathf.Deg2Rad * angle);

            lineRenderer.SetPosition(i, new Vector3(x, y, 0f));

            angle += angleIncrement;
        }
    }
}
