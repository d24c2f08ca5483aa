/*
 * On Start, builds a radius-1 sphere at resolution 14 and hands its triangles to LineMeshRenderer
 * against this object's transform.
 */
using MellaRix.LineMesh;
using UnityEngine;

public class GenerateSphere : MonoBehaviour
{
    public LineMeshRenderer LineMeshRenderer;

    private void Start()
    {
        var spherePoints = SphereGenerator.GenerateSphere(1.0f, 14);

        LineMeshRenderer.CreatePolyMesh(transform, spherePoints);
    }

    private void Update()
    {
        
    }
}
