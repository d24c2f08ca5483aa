/*
 * Splits space into cubes 0.1 units wide and tracks which cube the active camera is in. When
 * UpdateGrid sees the camera enter a new cube, it clears both work queues of the shared
 * OcclusionCullingVisibility and queues the six face-adjacent cubes at low priority. If the new
 * cube already has cached visibility data, it starts culling with that data; otherwise it puts the
 * cube at the front of the high-priority queue. VisibilityCache maps each cube to its visibility
 * array. UpdateGrid must run before GetVisibilityData, because only UpdateGrid sets the camera
 * those lookups read.
 */
using System.Collections.Generic;
using UnityEngine;
using MellaRix.Rendering;

namespace MellaRix.Visibility
{
    public class OcclusionCullingGridCell
    {
        private Camera _mainCamera;
        private static readonly float GridSize = 0.1f;
        /// <summary>
        /// The six rotations face forward, back, left, right, up and down in that order, the same
        /// order as the neighbour cells below. Euler(-90,0,0) turns +z onto +y.
        /// </summary>
        public Quaternion[] CameraDirection = new Quaternion[]
        {
            Quaternion.Euler(0,0,0),
            Quaternion.Euler(0,180,0),
            Quaternion.Euler(0,270,0),
            Quaternion.Euler(0,90,0),
            Quaternion.Euler(-90,0,0),
            Quaternion.Euler(90,0,0),
        };
        
        /// <summary>
        /// The last cell starts with x set to int.MaxValue, so the first UpdateGrid call always
        /// counts as a cell change.
        /// </summary>
        private GridCell _lastGridPosition = GridCell.Zero;
        private GridCell _currentGridPosition = GridCell.Zero;

        /// <summary>
        /// These six cells are reused as ref targets by GetVisibilityData, so a lookup allocates no
        /// new cells.
        /// </summary>
        private GridCell p_forward = GridCell.Zero;
        private GridCell p_back = GridCell.Zero;
        private GridCell p_left = GridCell.Zero;
        private GridCell p_right = GridCell.Zero;
        private GridCell p_up = GridCell.Zero;
        private GridCell p_down = GridCell.Zero;


        /// <summary>
        /// The initial capacity of 1024 only sizes the dictionary. Entries are added elsewhere
        /// through this public field.
        /// </summary>
        public Dictionary<GridCell, int[]> VisibilityCache = new Dictionary<GridCell, int[]>(1024);     // Cache of the grid cell's visibility data

        private readonly OcclusionCullingVisibility _cullingVisibility; 

        public OcclusionCullingGridCell(OcclusionCullingVisibility cullingVisibility)
        {
            _cullingVisibility = cullingVisibility;

            _lastGridPosition.x = int.MaxValue;
        }
        
        public void UpdateGrid()
        {
            // Get Grid Position
            _mainCamera = Singleton<CameraManager>.Instance.Active;
            // The camera is read again on every call, so a switch of the active camera takes
            // effect on the next update.
            GetGridPosition(_mainCamera.transform.position, ref _currentGridPosition);

            // Check if moved into new cell
            if (_currentGridPosition != _lastGridPosition)
                OnChangedGridCell();

            // Update Cached Positions
            _lastGridPosition = _currentGridPosition;
        }
        
        private void OnChangedGridCell()
        {
            // Both queues are emptied first, so work queued around the old cell is dropped before
            // the new neighbours are added.
            _cullingVisibility.LowPriorityQueue.Clear();
            _cullingVisibility.HighPriorityQueue.Clear();

            GridCell forward = GridCell.Zero;
            GridCell back = GridCell.Zero;
            GridCell left = GridCell.Zero;
            GridCell right = GridCell.Zero;
            GridCell up = GridCell.Zero;
            GridCell down = GridCell.Zero;


            // Offsetting by exactly one GridSize along each axis lands one cell over on that axis,
            // because positions are rounded per axis.
            GetGridPosition(_mainCamera.transform.position + Vector3.forward * GridSize, ref forward);
            GetGridPosition(_mainCamera.transform.position + Vector3.back * GridSize, ref back);
            GetGridPosition(_mainCamera.transform.position + Vector3.left * GridSize, ref left);
            GetGridPosition(_mainCamera.transform.position + Vector3.right * GridSize, ref right);
            GetGridPosition(_mainCamera.transform.position + Vector3.up * GridSize, ref up);
            GetGridPosition(_mainCamera.transform.position + Vector3.down * GridSize, ref down);



            // Enqueue skips cells already in the queue, so a cell that is its own neighbour after
            // rounding is not queued twice.
            Enqueue(forward, _cullingVisibility.LowPriorityQueue);
            Enqueue(back, _cullingVisibility.LowPriorityQueue);
            Enqueue(left, _cullingVisibility.LowPriorityQueue);
            Enqueue(right, _cullingVisibility.LowPriorityQueue);
            Enqueue(up, _cullingVisibility.LowPriorityQueue);
            Enqueue(down, _cullingVisibility.LowPriorityQueue);


            //Current Grid
            VisibilityCache.TryGetValue(_currentGridPosition, out var currentVisibility);

            // A cached entry means the current cell needs no recomputation, so culling starts at
            // once and the cell is not queued.
            if (currentVisibility != null)
            {
                _cullingVisibility.StartCulling(_currentGridPosition);
                return;
            }

            // AddFirst puts the current cell ahead of any other high-priority entries.
            if (!_cullingVisibility.HighPriorityQueue.Contains(_currentGridPosition))
                _cullingVisibility.HighPriorityQueue.AddFirst(_currentGridPosition);
        }

        private void Enqueue(GridCell gridCell, Queue<GridCell> queue)
        {
            if (!queue.Contains(gridCell))
                queue.Enqueue(gridCell);
        }

        // Vector3 to GridCell
        private void GetGridPosition(Vector3 position, ref GridCell gridCell)
        {
            // Each axis is divided by 0.1 and rounded to the nearest integer. For example (0.26,
            // -0.04, 0.73) gives 2.6, -0.4, 7.3, which becomes cell (3, 0, 7).
            gridCell.x = Mathf.RoundToInt(position.x / GridSize);
            gridCell.y = Mathf.RoundToInt(position.y / GridSize);
            gridCell.z = Mathf.RoundToInt(position.z / GridSize);
        }

        public void Reset()
        {
            // Setting x back to int.MaxValue makes the next UpdateGrid call treat the camera as
            // newly arrived in its cell.
            _lastGridPosition = GridCell.Zero;
            _lastGridPosition.x = int.MaxValue;
        }

        /// <summary>
        /// Recomputes the neighbour cell from the current camera position and returns its cached
        /// array. The result is null when the cell is not cached or the type is unknown.
        /// </summary>
        public int[] GetVisibilityData(CellType type)
        {
            int[] visibility;

            switch (type)
            {
                case CellType.forward:

                    GetGridPosition(_mainCamera.transform.position + Vector3.forward * GridSize, ref p_forward);
                    VisibilityCache.TryGetValue(p_forward, out visibility);
                    return visibility;

                case CellType.back:
                    GetGridPosition(_mainCamera.transform.position + Vector3.back * GridSize, ref p_back);
                    VisibilityCache.TryGetValue(p_back, out visibility);
                    return visibility;

                case CellType.left:
                    GetGridPosition(_mainCamera.transform.position + Vector3.left * GridSize, ref p_left);
                    VisibilityCache.TryGetValue(p_left, out visibility);
                    return visibility;

                case CellType.right:
                    GetGridPosition(_mainCamera.transform.position + Vector3.right * GridSize, ref p_right);
                    VisibilityCache.TryGetValue(p_right, out visibility);
                    return visibility;

                case CellType.up:
                    GetGridPosition(_mainCamera.transform.position + Vector3.up * GridSize, ref p_up);
                    VisibilityCache.TryGetValue(p_up, out visibility);
                    return visibility;

                case CellType.down:
                    GetGridPosition(_mainCamera.transform.position + Vector3.down * GridSize, ref p_down);
                    VisibilityCache.TryGetValue(p_down, out visibility);
                    return visibility;


                default:
                    return null;
            }
        }

        public Vector3 GridToWorldPos(GridCell gridCell)
        {
            // Scales cell indices back by 0.1, so cell (3, 0, 7) gives (0.3, 0, 0.7), the point
            // that rounds to that cell.
            return new Vector3(gridCell.x, gridCell.y, gridCell.z) * GridSize;
        }


        // Clear the cache holding the gridcells visibilities
        public void ClearVisibilityCache()
        {
            VisibilityCache?.Clear();
        }

    }
}
