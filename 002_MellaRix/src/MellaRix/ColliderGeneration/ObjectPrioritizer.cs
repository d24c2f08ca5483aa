/*
 * Orders meshes so that those most relevant to the user's current view come first, and publishes a
 * new queue in CurrentPrioritization every priorityPeriod seconds. Meshes arrive through AddMeshes
 * into a pending queue. Each pass in Prioritize merges them with the previous output, scores every
 * distinct mesh against the user's position and look direction in small per-frame slices, sorts
 * the scores on a worker thread and builds the new queue. One stopwatch times the gap between
 * passes for Update, and another caps scoring work per frame; PrioritizationInProgress stops a
 * second pass from starting while one runs.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.User;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace MellaRix.ColliderGeneration
{
    public class ObjectPrioritizer : MonoBehaviour
    {
        /// <summary>
        /// Milliseconds of scoring allowed before PrioritizeMeshes yields to the next frame.
        /// </summary>
        private int _maxComputeTimePerFrame = 3;
        /// <summary>
        /// Seconds between passes, compared against a stopwatch in milliseconds, so 5 lets a pass
        /// begin once 5000 ms have elapsed.
        /// </summary>
        public float priorityPeriod = 5;

        /// <summary>
        /// Meshes already handled in the current pass, so a mesh present in both the old output and
        /// the new input is scored once.
        /// </summary>
        private HashSet<MeshScript> _prioritizedMeshes;
        private List<Priority> _prioritized;

        private Stopwatch _coroutineTimer;
        private Stopwatch _priorityTimer;

        private Queue<MeshScript> _newMeshes;

        private Queue<MeshScript> _outQueue;
        /// <summary>
        /// Returns the live queue object; a pass assigns a new queue instead of changing this one,
        /// so a reference kept by a caller stops seeing updates.
        /// </summary>
        public Queue<MeshScript> CurrentPrioritization { get { return _outQueue; } }

        public bool PrioritizationInProgress { get; protected set; }

        public void Awake()
        {
            _outQueue = new Queue<MeshScript>();
            _newMeshes = new Queue<MeshScript>();

            _coroutineTimer = new Stopwatch();
            _priorityTimer = new Stopwatch();
        }

        public void ClearPrioritizer()
        {
            // Stopping coroutines ends a running pass before it clears its flag or restarts the
            // period stopwatch, so both are done here; Start resumes a stopwatch that a pass had
            // zeroed and does nothing to one already running.
            StopAllCoroutines();

            PrioritizationInProgress = false;
            _coroutineTimer.Reset();
            _priorityTimer.Start();

            _outQueue = new Queue<MeshScript>();

            _prioritizedMeshes = new HashSet<MeshScript>();
            _prioritized = new List<Priority>();
            _newMeshes = new Queue<MeshScript>();
        }

        public void Start()
        {
            _priorityTimer.Start();
        }

        public void Update()
        {
            if (!PrioritizationInProgress && _priorityTimer.ElapsedMilliseconds >= priorityPeriod * 1000)
            {
                StartCoroutine(Prioritize());
            }
        }

        public void AddMeshes(MeshScript[] meshes)
        {
            for (int i = 0; i < meshes.Length; i++)
            {
                _newMeshes.Enqueue(meshes[i]);
            }
        }

        public void AddMeshes(List<MeshScript> meshes)
        {
            for (int i = 0; i < meshes.Count; i++)
            {
                _newMeshes.Enqueue(meshes[i]);
            }
        }

        public IEnumerator Prioritize()
        {
            PrioritizationInProgress = true;
            // Reset stops the period stopwatch at zero, so Update cannot trigger again until this
            // pass ends and starts it.
            _priorityTimer.Reset();

            // The previous output is scored again together with the new meshes, so meshes stay
            // queued across passes and are reordered to the user's current view.
            Queue<MeshScript> inputQueue = new Queue<MeshScript>(_outQueue);

            while (_newMeshes.Count > 0)
            {
                inputQueue.Enqueue(_newMeshes.Dequeue());
            }

            // With zero or one mesh there is nothing to order, so scoring and sorting are skipped
            // and the input is used as the result.
            if (inputQueue == null || inputQueue.Count == 0)
            {
                _outQueue = new Queue<MeshScript>();
                PrioritizationInProgress = false;
                _priorityTimer.Start();
                yield break;
            }
            else if (inputQueue.Count == 1)
            {
                _outQueue = inputQueue;

                PrioritizationInProgress = false;
                _priorityTimer.Start();
                yield break;
            }

            // Paused and restarted inside PrioritizeMeshes around each yield, so it measures only
            // work done in the current frame.
            _coroutineTimer.Start();

            _prioritizedMeshes = new HashSet<MeshScript>();
            _prioritized = new List<Priority>();

            // Yielding on a nested coroutine resumes only after it finishes, so scoring completes
            // before sorting, and sorting before the queue is built.
            yield return StartCoroutine(PrioritizeMeshes(inputQueue));

            yield return StartCoroutine(SortPrioritization());

            _outQueue = PriorityToQueue();

            _coroutineTimer.Stop();
            _coroutineTimer.Reset();

            PrioritizationInProgress = false;
            _priorityTimer.Start();
        }

        private Queue<MeshScript> PriorityToQueue()
        {
            // Meshes skipped in PrioritizeMesh have no Priority entry and so are left out of the
            // new queue.
            Queue<MeshScript> outQueue = new Queue<MeshScript>();
            for (int i = 0; i < _prioritized.Count; i++)
            {
                outQueue.Enqueue(_prioritized[i].mesh);
            }

            return outQueue;
        }

        private IEnumerator SortPrioritization()
        {
            // Captured by the worker's lambda; the coroutine checks it once per frame until the
            // sort sets it.
            bool threadFinished = false;

            Thread sortingThread = new Thread(() =>
            {
                threadFinished = false;

                // Sorting Descending under the following conditions
                _prioritized.Sort((p1, p2) =>
                {
                    int p1_value = p1.PriorityValue();
                    int p2_value = p2.PriorityValue();

                    // first check visibility, then size
                    if (p1_value == p2_value)
                    {
                        if (p1.visible && !p2.visible)
                        {
                            return -1;
                        }
                        else if (!p1.visible && p2.visible)
                        {
                            return 1;
                        }
                        else
                        {
                            // Equal values with equal visibility fall back to ascending size, so
                            // the smaller mesh comes first.
                            return p1.size.CompareTo(p2.size);
                        }
                    }
                    // Default sorting descending
                    else
                    {
                        return -p1_value.CompareTo(p2_value);
                    }
                });

                threadFinished = true;
            });

            sortingThread.Start();

            while (!threadFinished)
            {
                yield return null;
            }
        }

        private IEnumerator PrioritizeMeshes(Queue<MeshScript> inputQueue)
        {
            // Read once per pass, so every mesh in a pass is scored from the same viewpoint even
            // when scoring spans several frames.
            Vector3 lookDirection = UserManager.Instance.LookDirection.normalized;
            Vector3 userPosition = UserManager.Instance.Position;

            while (inputQueue.Count > 0)
            {
                PrioritizeMesh(lookDirection, userPosition, inputQueue.Dequeue());

                // Once the 3 ms budget is spent, Reset zeroes and stops the timer and it is
                // restarted only after the yield, so time spent waiting between frames is not
                // counted.
                if (_coroutineTimer.ElapsedMilliseconds >= _maxComputeTimePerFrame)
                {
                    _coroutineTimer.Reset();
                    yield return null;
                    _coroutineTimer.Start();
                }
            }
            yield return null;
        }

        private void PrioritizeMesh(Vector3 lookDirection, Vector3 userPosition, MeshScript mesh)
        {
            if (mesh == null)
                return;
            // Skips null meshes and ones already scored in this pass.
            if (_prioritizedMeshes.Contains(mesh))
                return;

            Priority priority = new Priority(mesh);

            MeshRenderer mr = mesh.GetComponent<MeshRenderer>();
            // A mesh without a MeshRenderer is marked as handled so it is not retried this pass,
            // but it gets no Priority and drops out of the output.
            if(mr == null)
            {
                _prioritizedMeshes.Add(mesh);
                return;
            }

            Bounds bounds = mr.bounds;

            // Both vectors are unit length, so this is the cosine of the angle between the look
            // direction and the direction to the bounds centre: 1 straight ahead, 0 to the side,
            // negative behind.
            float dot = Vector3.Dot((bounds.center - userPosition).normalized, lookDirection);

            PrioritizeVisibility(ref priority, mr);
            PrioritizeSize(ref priority, bounds);
            PrioritizeCentrality(ref priority, dot);
            PrioritizeDistance(lookDirection, userPosition, ref priority, bounds, dot);

            _prioritized.Add(priority);
            _prioritizedMeshes.Add(mesh);
        }

        private static void PrioritizeDistance(Vector3 lookDirection, Vector3 userPosition, ref Priority priority, Bounds bounds, float dot)
        {
            // Determine closest corners
            Vector3 closestCorner = new Vector3((dot < 0 ^ lookDirection.x > 0 ? -bounds.extents.x : bounds.extents.x),
                                                (dot < 0 ^ lookDirection.y > 0 ? -bounds.extents.y : bounds.extents.y),
                                                (dot < 0 ^ lookDirection.z > 0 ? -bounds.extents.z : bounds.extents.z));

            // Compute distances to closest corners
            float distX = (bounds.center + new Vector3(closestCorner.x, 0, 0) - userPosition).sqrMagnitude;
            float distY = (bounds.center + new Vector3(0, closestCorner.y, 0) - userPosition).sqrMagnitude;
            float distZ = (bounds.center + new Vector3(0, 0, closestCorner.z) - userPosition).sqrMagnitude;

            // Get closest
            float minDist;
            // Takes the smallest of the three; when two are equal the later one is taken, which
            // has the same value.
            if (distX < distY)
            {
                if (distX < distZ)
                {
                    minDist = distX;
                }
                else
                {
                    minDist = distZ;
                }
            }
            else if (distY < distZ)
            {
                minDist = distY;
            }
            else
            {
                minDist = distZ;
            }

            // minDist is a squared distance: 0.5 gives (1.3 - 0.5) * 100 + 1 = 81; 0.3 or less
            // clamps to 100; 1.31 or more clamps to 0.
            priority.distance = (int) Mathf.Clamp((1.3f - minDist) * 100 + 1, 0, 100);
        }

        private static void PrioritizeCentrality(ref Priority priority, float dot)
        {
            if(dot < 0)
            {
                priority.centrality = 0;
                return;
            }

            // Squaring favours meshes near the centre of view: a dot of 0.8 gives 64 and 0.5 gives
            // 25, while anything behind scores 0 above.
            priority.centrality = (int)(Mathf.Pow(dot, 2) * 100);
        }

        private static void PrioritizeSize(ref Priority priority, Bounds bounds)
        {
            // The bounds volume squared, capped at 100: a volume of 2 scores 4, and a volume of 10
            // or more scores 100.
            priority.size = (int)Mathf.Clamp(Mathf.Pow(bounds.size.x * bounds.size.y * bounds.size.z, 2), 0, 100);
        }

        private static void PrioritizeVisibility(ref Priority priority, MeshRenderer mr)
        {
            // Renderer.isVisible is true while any camera renders the mesh.
            priority.visible = mr.isVisible;
        }

        /// <summary>
        /// A struct passed by ref to the scoring helpers so that they fill in the caller's copy.
        /// </summary>
        protected struct Priority
        {
            public MeshScript mesh;
            public bool visible;
            public int distance;
            public int centrality;
            public int size;

            public Priority(MeshScript mesh)
            {
                this.mesh = mesh;
                visible = false;
                distance = 0;
                centrality = 0;
                size = 0;
            }

            public int PriorityValue()
            {
                int value = 0;

                // Visibility dominates: being visible adds 1000, more than the at most 600 the
                // other terms can reach (100 + 2 × 100 + 3 × 100). For example, visible with
                // distance 81, centrality 64 and size 4 gives 1000 + 81 + 128 + 12 = 1221.
                value += (visible ? 100 : 0) * 10;
                value += distance;
                value += centrality * 2;
                value += size * 3;

                return value;
            }
        }
    }
}
