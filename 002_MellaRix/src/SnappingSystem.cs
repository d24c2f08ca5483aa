using System.Runtime.CompilerServices;
using Unity.Burst;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;



/// <summary>
/// A snapping system that snaps a point to the closest surface of a mesh.
/// It's using Unity's Job System and Burst Compiler to be efficient performance-wise.
/// </summary>
public class SnappingSystem : MonoBehaviour
{
    /// <summary>
    /// Data structure that is representing a single surface on a mesh (i.e. triangle).
    /// </summary>
    public struct SurfaceInfo
    {
        public static SurfaceInfo Zero = new SurfaceInfo(0, Vector3.zero, new Triangle(0, 0, 0, Vector3.zero, Vector3.zero, Vector3.zero), Vector3.zero, Vector3.zero, Vector3.zero);

        /// <summary>
        /// The local to world matrix of the target object, used for the world space values.
        /// </summary>
        public Matrix4x4 LocalToWorld;

        /// <summary>
        /// Index of the vertex that is closest to the input point.
        /// </summary>
        public int ClosestVertexIndex { get; private set; }

        /// <summary>
        /// The position of the closest vertex. It's using the mesh vertex position.
        /// </summary>
        public Vector3 ClosestVertex { get; private set; }

        /// <summary>
        /// A data structure representing a triangle that contains the closest vertex or marks the surface that the input point is closest to.
        /// </summary>
        public Triangle ClosestTriangle { get; private set; }

        /// <summary>
        /// The point on the mesh that is closest to the input point.
        /// </summary>
        public Vector3 ClosestPointOnMesh { get; private set; }

        /// <summary>
        /// The normal of the vertex that is closest to the input point.
        /// </summary>
        public Vector3 VertexNormal { get; private set; }

        /// <summary>
        /// The normal of the surface (triangle) that is closest to the input point.
        /// </summary>
        public Vector3 SurfaceNormal { get; private set; }

        /// <summary>
        /// The closest vertex in world space.
        /// </summary>
        public Vector3 WorldClosestVertex => LocalToWorld.MultiplyPoint(ClosestVertex);

        /// <summary>
        /// The closest triangle in world space.
        /// </summary>
        public Vector3[] WorldClosestTriangle => new[]
        {
            LocalToWorld.MultiplyPoint(ClosestTriangle.p1),
            LocalToWorld.MultiplyPoint(ClosestTriangle.p2),
            LocalToWorld.MultiplyPoint(ClosestTriangle.p3)
        };

        /// <summary>
        /// The closest point on the mesh in world space.
        /// </summary>
        public Vector3 WorldClosestPointOnMesh => LocalToWorld.MultiplyPoint(ClosestPointOnMesh);

        /// <summary>
        /// The normal of the vertex that is closest to the input point in world space.
        /// </summary>
        public Vector3 WorldVertexNormal => LocalToWorld.MultiplyVector(VertexNormal);

        /// <summary>
        /// The normal of the surface (triangle) that is closest to the input point in world space.
        /// </summary>
        public Vector3 WorldSurfaceNormal => LocalToWorld.MultiplyVector(SurfaceNormal);



        /// <summary>
        /// Instantiates a new SurfaceInfo instance given the respective values as input.
        /// </summary>
        /// <param name="closestVertexIndex">The index of the vertex that is closest to the input point.</param>
        /// <param name="closestVertex">The position of the closest vertex.</param>
        /// <param name="closestTriangle">A triangle containing the closest vertex.</param>
        /// <param name="closestPointOnMesh">The closest point to the input point in the surface described by the triangle.</param>
        /// <param name="vertexNormal">The normal of the vertex that is closest to the input point.</param>
        /// <param name="surfaceNormal">The normal of the surface (triangle) that the input point is closest to.</param>
        public SurfaceInfo(
            int closestVertexIndex,
            Vector3 closestVertex,
            Triangle closestTriangle,
            Vector3 closestPointOnMesh,
            Vector3 vertexNormal,
            Vector3 surfaceNormal)
        {
            this = default(SurfaceInfo);
            ClosestVertexIndex = closestVertexIndex;
            ClosestVertex = closestVertex;
            ClosestTriangle = closestTriangle;
            ClosestPointOnMesh = closestPointOnMesh;
            VertexNormal = vertexNormal;
            SurfaceNormal = surfaceNormal;
        }
    }

    /// <summary>
    /// Data structure for a mesh triangle's indices and positions.
    /// </summary>
    public struct Triangle
    {
        /// <summary>
        /// The index of the first vertex.
        /// </summary>
        public int i1;
        /// <summary>
        /// The index of the second vertex.
        /// </summary>
        public int i2;
        /// <summary>
        /// The index of the third vertex.
        /// </summary>
        public int i3;

        /// <summary>
        /// The position of the first vertex.
        /// </summary>
        public Vector3 p1;
        /// <summary>
        /// The position of the second vertex.
        /// </summary>
        public Vector3 p2;
        /// <summary>
        /// The position of the third vertex.
        /// </summary>
        public Vector3 p3;



        /// <summary>
        /// Instantiates a new Triangle instance given the respective values as input.
        /// </summary>
        /// <param name="i1">The index of the first vertex.</param>
        /// <param name="i2">The index of the second vertex.</param>
        /// <param name="i3">The index of the third vertex.</param>
        /// <param name="p1">The position of the first vertex.</param>
        /// <param name="p2">The position of the second vertex.</param>
        /// <param name="p3">The position of the third vertex.</param>
        public Triangle(
            int i1,
            int i2,
            int i3,
            Vector3 p1,
            Vector3 p2,
            Vector3 p3)
        {
            this.i1 = i1;
            this.i2 = i2;
            this.i3 = i3;

            this.p1 = p1;
            this.p2 = p2;
            this.p3 = p3;
        }
    }



    /// <summary>
    /// The point that is getting snapped to the target mesh.
    /// </summary>
    public Transform Point {get; set;}

    /// <summary>
    /// A result point holder representing the closest surface's (triangle) position and normal.
    /// The point's position represents the closest point to the input point and the point's forward vector represents the closest surface's normal.
    /// </summary>
    public Transform ResultPoint => _closestPoint.transform;

    /// <summary>
    /// A holder object for the resulting closest surface point and normal.
    /// </summary>
    private GameObject _closestPoint;

    /// <summary>
    /// The mesh filter containing the target mesh.
    /// </summary>
    private MeshFilter _targetMeshFilter;

    /// <summary>
    /// The mesh of the mesh filter containing the target mesh.
    /// </summary>
    private Mesh _mesh;
    /// <summary>
    /// A native copy of the mesh's vertices.
    /// </summary>
    private NativeArray<Vector3> _vertices;
    /// <summary>
    /// A native copy of the mesh's triangles.
    /// </summary>
    private NativeArray<int> _triangles;
    /// <summary>
    /// A native copy of the mesh's normals.
    /// </summary>
    private NativeArray<Vector3> _normals;

    /// <summary>
    /// The closest surface job.
    /// </summary>
    private ClosestSurfaceJob _closestSurfaceJob;
    /// <summary>
    /// The handle of the closest surface job.
    /// </summary>
    private JobHandle _jobHandle;
    /// <summary>
    /// Native copy of the closest surface job result.
    /// </summary>
    private NativeArray<SurfaceInfo> _closestSurfaceInfo;

    /// <summary>
    /// The internal closest surface job result array.
    /// </summary>
    public SurfaceInfo[] ClosestSurface;

    /// <summary>
    /// The target object that holds the target mesh.
    /// </summary>
    public GameObject Target => _targetMeshFilter != null ? _targetMeshFilter.gameObject : null;

    /// <summary>
    /// Is the system initialized or is it performing a closest surface job.
    /// </summary>
    public bool IsInitialized {get; private set;}



    private void Awake()
    {
        ClosestSurface = new[] {SurfaceInfo.Zero};


        _closestPoint = new GameObject("ClosestPoint");
    }

    private void Update()
    {
        if (!IsInitialized)
        {
            return;
        }

        CheckJobFinished();
    }

    private void LateUpdate()
    {
        if (!IsInitialized)
        {
            return;
        }

        CheckJobFinished();
    }

    private void OnEnable()
    {
        if (!IsInitialized && _targetMeshFilter != null)
        {
            Initialize(_targetMeshFilter);
        }
    }

    private void OnDisable()
    {
        DisposeNativeArrays();
    }

    private void OnDestroy()
    {
        DisposeNativeArrays();

        Destroy(_closestPoint);
    }

    /// <summary>
    /// Initialize the snapping system with a target mesh.
    /// </summary>
    /// <param name="newTarget">The mesh filter of the target mesh.</param>
    public void Initialize(MeshFilter newTarget)
    {
        if (newTarget == null || (IsInitialized && _targetMeshFilter == newTarget))
        {
            return;
        }

        DisposeNativeArrays();

        if (!IsInitialized)
        {
            IsInitialized = true;
        }


        _targetMeshFilter = newTarget;

        _mesh = _targetMeshFilter.mesh;
        _vertices = new NativeArray<Vector3>(_mesh.vertices, Allocator.Persistent);
        _triangles = new NativeArray<int>(_mesh.triangles, Allocator.Persistent);
        _normals = new NativeArray<Vector3>(_mesh.normals, Allocator.Persistent);
        _closestSurfaceInfo = new NativeArray<SurfaceInfo>(new[] {SurfaceInfo.Zero}, Allocator.Persistent);


        ScheduleClosestSurfaceJob();
    }

    /// <summary>
    /// Checks if the Closest Surface Job is finished and resets it if it is.
    /// </summary>
    private void CheckJobFinished()
    {
        if (!_jobHandle.IsCompleted)
        {
            return;
        }

        _jobHandle.Complete();
        _closestSurfaceJob.ClosestSurfaceInfo.CopyTo(ClosestSurface);
        ClosestSurface[0].LocalToWorld = Target.transform.localToWorldMatrix;

        _closestPoint.transform.position = ClosestSurface[0].WorldClosestPointOnMesh;
        _closestPoint.transform.rotation = Quaternion.LookRotation(ClosestSurface[0].WorldSurfaceNormal);

        ScheduleClosestSurfaceJob();
    }

    /// <summary>
    /// Sets up a new Closest Surface Job and schedules it.
    /// </summary>
    private void ScheduleClosestSurfaceJob()
    {
        _closestSurfaceJob = new ClosestSurfaceJob
        {
            Vertices = _vertices,
            Triangles = _triangles,
            Normals = _normals,

            point = Target.transform.InverseTransformPoint(Point.position),

            ClosestSurfaceInfo = _closestSurfaceInfo
        };

        _jobHandle = _closestSurfaceJob.Schedule();
    }

    /// <summary>
    /// Disposes all Native Arrays used by the Closest Surface Job.
    /// </summary>
    private void DisposeNativeArrays()
    {
        _jobHandle.Complete();


        IsInitialized = false;


        if (_vertices.IsCreated)
        {
            _vertices.Dispose();
        }
        if (_triangles.IsCreated)
        {
            _triangles.Dispose();
        }
        if (_normals.IsCreated)
        {
            _normals.Dispose();
        }
        if (_closestSurfaceInfo.IsCreated)
        {
            _closestSurfaceInfo.Dispose();
        }
    }

    /// <summary>
    /// Job Struct that performs the actual closest surface calculation.
    /// </summary>
    private struct ClosestSurfaceJob : IJob
    {
        [ReadOnly] public NativeArray<Vector3> Vertices;

        [ReadOnly] public NativeArray<int> Triangles;

        [ReadOnly] public NativeArray<Vector3> Normals;

        public Vector3 point;

        [WriteOnly] public NativeArray<SurfaceInfo> ClosestSurfaceInfo;



        [BurstCompile]
        public void Execute()
        {
            var smallestDistance = Vector3.one * float.MaxValue;

            Vector3 direction;

            var closestTriangle = new Triangle();
            var triangle = new Vector3[3];
            var previousClosestPointOnMesh = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);

            var smallestNormal = new Vector3(float.MinValue, float.MinValue, float.MinValue);

            for (var i = 0; i < Triangles.Length; i += 3)
            {
                triangle[0] = Vertices[Triangles[i]];
                triangle[1] = Vertices[Triangles[i + 1]];
                triangle[2] = Vertices[Triangles[i + 2]];

                var closestPointOnMesh = ClosestPointOnTriangle(triangle, point);

                var currentTriangle = new Triangle(
                    Triangles[i],
                    Triangles[i + 1],
                    Triangles[i + 2],
                    triangle[0],
                    triangle[1],
                    triangle[2]);

                var normal = GetSurfaceNormal(triangle, currentTriangle, closestPointOnMesh);

                direction = point - closestPointOnMesh;

                if (closestPointOnMesh == previousClosestPointOnMesh)
                {
                    if (Vector3.Angle(direction, normal) <= Vector3.Angle(smallestDistance, smallestNormal))
                    {
                        smallestDistance = direction;
                        previousClosestPointOnMesh = closestPointOnMesh;
                        smallestNormal = normal;

                        closestTriangle = currentTriangle;
                    }
                }
                else if (Vector3.SqrMagnitude(direction) < Vector3.SqrMagnitude(smallestDistance))
                {
                    smallestDistance = direction;
                    previousClosestPointOnMesh = closestPointOnMesh;
                    smallestNormal = normal;

                    closestTriangle = currentTriangle;
                }
            }
            
            ClosestSurfaceInfo[0] = new SurfaceInfo(
                closestTriangle.i1,
                Vertices[closestTriangle.i1],
                closestTriangle,
                previousClosestPointOnMesh,
                Normals[closestTriangle.i1],
                smallestNormal);
        }

        /// <summary>
        /// Calculates the point on a surface (triangle) that is the closest to a single input point.
        /// </summary>
        /// <param name="triangle">Surface defined by three points (triangle).</param>
        /// <param name="position">Point to check.</param>
        /// <returns>Closest point to input point.</returns>
        private static Vector3 ClosestPointOnTriangle(
            Vector3[] triangle,
            Vector3 position)
        {
            var edge0 = triangle[1] - triangle[0];
            var edge1 = triangle[2] - triangle[0];
            var v0 = triangle[0] - position;

            var a = Vector3.Dot(edge0, edge0);
            var b = Vector3.Dot(edge0, edge1);
            var c = Vector3.Dot(edge1, edge1);
            var d = Vector3.Dot(edge0, v0);
            var e = Vector3.Dot(edge1, v0);

            var det = a * c - b * b;
            var s = b * e - c * d;
            var t = b * d - a * e;

            if (s + t < det)
            {
                if (s < 0)
                {
                    if (t < 0)
                    {
                        if (d < 0)
                        {
                            s = Mathf.Clamp(-d / a, 0, 1);
                            t = 0;
                        }
                        else
                        {
                            s = 0;
                            t = Mathf.Clamp(-e / c, 0, 1);
                        }
                    }
                    else
                    {
                        s = 0;
                        t = Mathf.Clamp(-e / c, 0, 1);
                    }
                }
                else if (t < 0)
                {
                    s = Mathf.Clamp(-d / a, 0, 1);
                    t = 0;
                }
                else
                {
                    var invDet = 1 / det;
                    s *= invDet;
                    t *= invDet;
                }
            }
            else
            {
                if (s < 0)
                {
                    var tmp0 = b + d;
                    var tmp1 = c + e;
                    if (tmp1 > tmp0)
                    {
                        var numer = tmp1 - tmp0;
                        var denom = a - 2 * b + c;
                        s = Mathf.Clamp(numer / denom, 0, 1);
                        t = 1 - s;
                    }
                    else
                    {
                        t = Mathf.Clamp(-e / c, 0, 1);
                        s = 0;
                    }
                }
                else if (t < 0)
                {
                    if (a + d > b + e)
                    {
                        var numer = c + e - b - d;
                        var denom = a - 2 * b + c;
                        s = Mathf.Clamp(numer / denom, 0, 1);
                        t = 1 - s;
                    }
                    else
                    {
                        s = Mathf.Clamp(-d / a, 0, 1);
                        t = 0;
                    }
                }
                else
                {
                    var numer = c + e - b - d;
                    var denom = a - 2 * b + c;
                    s = Mathf.Clamp(numer / denom, 0, 1);
                    t = 1 - s;
                }
            }

            return triangle[0] + s * edge0 + t * edge1;
        }

        /// <summary>
        /// Calculates the "pseudo"-normal of a surface (triangle) based on an input point on a surface (triangle) and their normals.
        /// The normal is calculated using the Barycentric Coordinates of the point that represent its relation to the three vertices of the surface (triangle).
        /// </summary>
        /// <param name="triangle">Surface defined by three points (triangle).</param>
        /// <param name="triangleIndices">The indices of the surface's (triangle's) vertices.</param>
        /// <param name="point">Input point.</param>
        /// <returns>Normal of the surface (triangle) on input point.</returns>
        private Vector3 GetSurfaceNormal(Vector3[] triangle, Triangle triangleIndices, Vector3 point)
        {
            float u, v, w;
            Barycentric(point, triangle[0], triangle[1], triangle[2], out u, out v, out w);




            return Vector3.Normalize(u * Normals[triangleIndices.i1] + v * Normals[triangleIndices.i2] + w * Normals[triangleIndices.i3]);
        }

        /// <summary>
        /// Calculates the Barycentric Coordinates of a point on a surface (triangle).
        /// </summary>
        /// <param name="p">Input point on the surface (triangle).</param>
        /// <param name="a">First vertex of the surface (triangle).</param>
        /// <param name="b">Second vertex of the surface (triangle).</param>
        /// <param name="c">Third vertex of the surface (triangle).</param>
        /// <param name="u">Out parameter for the u-value of the barycentric coordinates of the input point on the surface (triangle).</param>
        /// <param name="v">Out parameter for the v-value of the barycentric coordinates of the input point on the surface (triangle).</param>
        /// <param name="w">Out parameter for the w-value of the barycentric coordinates of the input point on the surface (triangle).</param>
        private static void Barycentric(
            Vector3 p,
            Vector3 a,
            Vector3 b,
            Vector3 c,
            out float u,
            out float v,
            out float w)
        {
            var v0 = b - a;
            var v1 = c - a;
            var v2 = p - a;

            var d00 = Vector3.Dot(v0, v0);
            var d01 = Vector3.Dot(v0, v1);
            var d11 = Vector3.Dot(v1, v1);
            var d20 = Vector3.Dot(v2, v0);
            var d21 = Vector3.Dot(v2, v1);

            var denom = d00 * d11 - d01 * d01;

            v = (d11 * d20 - d01 * d21) / denom;
            w = (d00 * d21 - d01 * d20) / denom;

            u = 1f - v - w;
        }
    }
}
