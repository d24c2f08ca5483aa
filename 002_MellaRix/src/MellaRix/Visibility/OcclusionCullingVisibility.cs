using MellaRix;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Visibility
{
    /// <summary>
    /// Renders the scene from a grid cell in six directions with ID-coloured objects, counts pixels
    /// per visibility ID into a compute buffer, caches the counts per cell and then hides every
    /// part whose counts stay at or below the pixel threshold.
    /// </summary>
    public class OcclusionCullingVisibility : MonoBehaviour
    {
        /// <summary>
        /// Queue for low priority gridCells
        /// They will be processed in order they were added over a couple of frames
        /// </summary>
        public Queue<GridCell> LowPriorityQueue = new Queue<GridCell>();
        /// <summary>
        /// Queue for high priority gridCells
        /// They will be processed in order they were added in one frame
        /// </summary>
        public LinkedList<GridCell> HighPriorityQueue = new LinkedList<GridCell>();

        /// <summary>
        /// Texture resolution,
        /// Lower resolution - fewer pixels to count - fewer elements on the scene
        /// </summary>
        [Tooltip("Texture resolution, Lower resolution - fewer pixels to count - fewer elements on the scene.")]
        public TextureResolution ResolutionPC;
        /// <summary>
        /// Texture resolution,
        /// Lower resolution - fewer pixels to count - fewer elements on the scene
        /// </summary>
        [Tooltip("Texture resolution, Lower resolution - fewer pixels to count - fewer elements on the scene.")]
        public TextureResolution ResolutionAndroid;

        /// <summary>
        /// The maximum number of pixels to count for each visibility direction
        /// </summary>
        public int MaxPixel;
        /// <summary>
        /// A part counts as visible only when some direction holds strictly more pixels than this
        /// value, so 0 means a single pixel is enough.
        /// </summary>
        public int _pixelThreshold;
        /// <summary>
        /// Stores the visibility-data for the current grid cell
        /// </summary>
        int[] _up;
        /// <summary>
        /// Neighbouring-cell data is read into these arrays before each culling pass; any of them
        /// may be null when that neighbour has no cached data.
        /// </summary>
        int[] _down;
        int[] _back;
        int[] _left;
        int[] _right;
        int[] _forward;
        /// <summary>
        /// A temp variable to store fetched visibilityBuffer data.
        /// </summary>
        int[] _rawVisibilityData;
        /// <summary>
        /// The visibility camera used for rendering visibility textures
        /// </summary>
        Camera _visibilityCamera;
        /// <summary>
        /// The camera that is rendering the user's view.
        /// This camera will render the culled objects
        /// </summary>
        public Camera ActiveCamera { get; set; }
        /// <summary>
        /// Guards AddReference so the camera, buffer and the leading null list entry are created
        /// only once, even though both Start and ResetVisibilitySystem call it.
        /// </summary>
        bool _isInitialized;
        Vector2Int _defaultResolution;

        /// <summary>
        /// Set for the length of a CullingOperation pass and cleared again on reset.
        /// </summary>
        private bool cullingOperation;

        /// <summary>
        /// Visibility buffer used to store the pixel count data
        /// </summary>
        ComputeBuffer _visibilityBuffer;
        /// <summary>
        /// The texture to which the objects are rendered with ID coloring
        /// </summary>
        RenderTexture _visibilityTexture;

        /// <summary>
        /// The current culling coroutine, is stopped if the player decides to move to a new grid cell
        /// </summary>
        Coroutine _currentCullingOperation;
        /// <summary>
        /// bool to prevent multiple renderings at the same time, one occluding the other operation
        /// </summary>
        private bool _visibilityCalculation;

        /// <summary>
        /// Helpers created in AddReference; nothing here may run before it.
        /// </summary>
        OcclusionCullingLayers _cullingLayers;
        OcclusionCullingGridCell _cullingGridCell;
        OcclusionCullingRendering _cullingRendering;

        /// <summary>
        /// Unused by the code in this class.
        /// </summary>
        float _frame;

        private void Start()
        {
            // Runs in Start instead of Awake, so the component can be switched on through its
            // GameObject once it is known to be the active one.
            AddReference();
        }

        /// <summary>
        /// Adds all references that are required for the script to work.
        /// This method makes it possible to activate the script by turning on a gameobject because its
        /// reference cannot be instantiated on Awake, when it is not 100% clear if it is the active script.
        /// </summary>
        void AddReference()
        {
            // if script was initialized, do not initialize it again
            if (_isInitialized) return;
            // Set before the work is done, so a failure further down is not retried on the next
            // call.
            _isInitialized = true;

            // set texture resolution
            if (UserPermissions.IsAndroid)
            {
                // set default resolution for Android
                _defaultResolution = new Vector2Int(512, 512);
                // A resolution enum value of 0 keeps the platform default, 512 on Android and 1024
                // on PC.
                if (ResolutionAndroid != 0)
                    _defaultResolution = new Vector2Int((int)ResolutionAndroid, (int)ResolutionAndroid);
            }
            else
            {
                // set default resolution for PC
                _defaultResolution = new Vector2Int(1024, 1024);
                if (ResolutionPC != 0)
                    _defaultResolution = new Vector2Int((int)ResolutionPC, (int)ResolutionPC);
            }

            // Built before the rendering helper and the camera, because UpdateGrid and the cache
            // are used from Update.
            _cullingGridCell = new OcclusionCullingGridCell(this);
            _cullingRendering = new OcclusionCullingRendering(_defaultResolution);

            // Add empty element, so that the visibility-id 0, does never correspond to any object.
            // This will minify chances of errors in the culling-system.
            Singleton<OcclusionCullingManager>.Instance.CullingSystem.VisibilityList.Add(null);
            // avoid calling 'CullingSystem.VisibilityList.Count'
            Singleton<OcclusionCullingManager>.Instance.CullingSystem.CurrentSystemIndex = 1;

            // A one-element placeholder; UpdateBufferSize later resizes it to CurrentSystemIndex
            // entries.
            _visibilityBuffer = new ComputeBuffer(1, sizeof(int));
            // The visibility camera sits on this GameObject, so moving this transform aims it, and
            // OnRenderImage below runs for its renders.
            _visibilityCamera = gameObject.AddComponent<Camera>();
            _visibilityTexture = _cullingRendering.InitializeVisibilityTexture();
            _visibilityCamera = _cullingRendering.SetVisibilityCamera(_visibilityCamera, _visibilityTexture);
            _cullingLayers = Singleton<OcclusionCullingManager>.Instance.CullingLayers;
        }

        /// <summary>
        /// Resets the visibility system, stops all culling coroutines,
        /// clears the queues and must be called when new objects are added to the VisibilityList.
        /// </summary>
        public void ResetVisibilitySystem()
        {
            // Lets a reset arrive before Start without null references.
            AddReference();
            // Also stops a running RenderVisibilityTextures, which is why _visibilityCalculation
            // is cleared below; otherwise Update would never start another render.
            StopAllCoroutines();
            // Cached pixel counts are indexed by the old visibility IDs and become invalid once
            // the list changes.
            _cullingGridCell.ClearVisibilityCache();
            _cullingGridCell.Reset();
            _visibilityCalculation = false;
            cullingOperation = false;
            // Done last so the buffer matches the new CurrentSystemIndex before the next render.
            UpdateBufferSize();
        }
        /// <summary>
        /// Updates the size of the Visibility buffer,
        /// This must be done, when new objects are added to the VisibilityList.
        /// </summary>
        void UpdateBufferSize()
        {
            // if buffer is null, create buffer
            if (_visibilityBuffer != null)
            {
                // Keeps the current buffer when there is no culling system or no IDs yet, because
                // a ComputeBuffer cannot have a count of 0.
                if (Singleton<OcclusionCullingManager>.Instance.CullingSystem == null)
                    return;
                if (Singleton<OcclusionCullingManager>.Instance.CullingSystem.CurrentSystemIndex == 0)
                    return;
                // if buffer size is correct, end buffer update
                if (_visibilityBuffer.count == Singleton<OcclusionCullingManager>.Instance.CullingSystem.CurrentSystemIndex)
                    return;
                // release buffer. 
                _visibilityBuffer.Release();
            }
            // One int per visibility ID, ID 0 included; e.g. CurrentSystemIndex 301 gives 301
            // counters.
            _visibilityBuffer = new ComputeBuffer((int)Singleton<OcclusionCullingManager>.Instance.CullingSystem.CurrentSystemIndex, sizeof(int));
        }

        /// <summary>
        /// Starts at most one render per frame and only while no render is running, so two
        /// coroutines never write the same buffer.
        /// </summary>
        private void Update()
        {
            // only perform visibility culling if at least one non-null element is placed in the visibility list
            if (Singleton<OcclusionCullingManager>.Instance.CullingSystem.VisibilityList.Count > 1)
            {
                // Runs every frame, even while a render is in progress, so cell changes are
                // noticed straight away.
                _cullingGridCell.UpdateGrid();
                // Check if a new object is to be culled (must not wait for the previous object to finish)
                if (!_visibilityCalculation)
                {
                    // Process all objects in the high priority queue over a single frame,
                    // as they should be processed first
                    if (HighPriorityQueue.Count > 0)
                    {
                        // The node is read before RemoveFirst; only high-priority cells trigger
                        // culling once their render has finished.
                        StartCoroutine(RenderVisibilityTextures(HighPriorityQueue.First.Value, true));
                        HighPriorityQueue.RemoveFirst();
                    }
                    // Process entire low priority queue over a couple of frames
                    else if (LowPriorityQueue.Count > 0)
                    {
                        // Low-priority cells only warm the visibility cache and cull nothing.
                        StartCoroutine(RenderVisibilityTextures(LowPriorityQueue.Dequeue(), false));
                    }
                }
            }
        }
        /// <summary>
        /// performs the assembly parts occlusion culling to show
        /// only the parts visible to the player
        /// </summary>
        /// <param name="gridPosition">the current player view grid cell</param>
        public void StartCulling(GridCell gridPosition)
        {
            // Only one culling pass may run; a newer cell replaces the older pass so stale
            // visibility is not applied afterwards.
            if (_currentCullingOperation != null)
                StopCoroutine(_currentCullingOperation);
            // perform culling
            _currentCullingOperation = StartCoroutine(CullingOperation(gridPosition));
        }
        /// <summary>
        /// Renders 6 visibility textures and allows the caller of the function
        /// to yield return until the operation is completed.
        /// </summary>
        /// <param name="gridCell">the grid cell for which to calculate visibility data</param>
        /// <param name="invokeCulling">wether to invoke the culling operation after rendering the textures</param>
        IEnumerator RenderVisibilityTextures(GridCell gridCell, bool invokeCulling)
        {
            // Held for the whole coroutine, including the frames it waits, and cleared at the end
            // even when the cell was already cached.
            _visibilityCalculation = true;

            // check that gridcell-visibility data doesn't exist,
            // and the visibility operation exists
            // and visibility operation has completed the initialization.
            if (!_cullingGridCell.VisibilityCache.ContainsKey(gridCell) && Singleton<OcclusionCullingManager>.Instance.CullingSystem != null && Singleton<OcclusionCullingManager>.Instance.CullingSystem.CurrentSystemIndex != 0)
            {
                // A new array each time, because the array itself becomes the cached entry for the
                // cell; reusing it would overwrite earlier cells.
                _rawVisibilityData = new int[(int)Singleton<OcclusionCullingManager>.Instance.CullingSystem.CurrentSystemIndex];
                // update buffer size if list has updated.
                if (_rawVisibilityData.Length > _visibilityBuffer.count)
                    UpdateBufferSize();

                // clear data prior to each rendering
                _visibilityBuffer.SetData(_rawVisibilityData);

                // Six renders, one per CameraDirection entry, all adding into the same buffer, so
                // the result is the sum over all directions.
                for (int i = 0; i < 6; i++)
                {
                    transform.SetPositionAndRotation(_cullingGridCell.GridToWorldPos(gridCell), _cullingGridCell.CameraDirection[i]);
                    _visibilityCamera.Render();
                    // add wait for a frame to prevent shader errors
                    yield return null;
                }
                // Read back only after all six renders and a frame each, so the counts are
                // complete.
                _visibilityBuffer.GetData(_rawVisibilityData);

                // The cache is checked again after this wait, because the cell may have been added
                // meanwhile and Add throws on a duplicate key.
                yield return null;
                // add gridcell visibilitydata to the cache.
                if (!_cullingGridCell.VisibilityCache.ContainsKey(gridCell))
                    _cullingGridCell.VisibilityCache.Add(gridCell, _rawVisibilityData);
            }

            _visibilityCalculation = false;
            // invoke culling operation
            if (invokeCulling)
                StartCulling(gridCell);
        }

        /// <summary>
        /// A coroutine to perform the visibility culling in multiple frames,
        /// to make VR usability better than performing it in a single frame.
        /// </summary>
        /// <param name="gridPosition"></param>
        IEnumerator CullingOperation(GridCell gridPosition)
        {
            cullingOperation = true;
            // Throws if the cell is not cached, so callers must render the cell first, as
            // RenderVisibilityTextures does before it calls StartCulling.
            int[] visibilityData = _cullingGridCell.VisibilityCache[gridPosition];

            // Neighbour data lets parts seen from an adjacent cell stay shown, so they do not
            // flicker at cell borders.
            _forward = _cullingGridCell.GetVisibilityData(CellType.forward);
            _back = _cullingGridCell.GetVisibilityData(CellType.back);
            _left = _cullingGridCell.GetVisibilityData(CellType.left);
            _right = _cullingGridCell.GetVisibilityData(CellType.right);
            _up = _cullingGridCell.GetVisibilityData(CellType.up);
            _down = _cullingGridCell.GetVisibilityData(CellType.down);

            // determines if resolution is of high count
            // needs to call yield 
            bool visibilityLengt = visibilityData.Length > 5000 ? true : false;
            // Neighbour arrays may be shorter than the current data when more IDs were added
            // later; these lengths guard the index reads below.
            int forwardID = _forward == null ? 0 : _forward.Length;
            int backID = _back == null ? 0 : _back.Length;
            int leftID = _left == null ? 0 : _left.Length;
            int rightID = _right == null ? 0 : _right.Length;
            int upID = _up == null ? 0 : _up.Length;
            int downID = _down == null ? 0 : _down.Length;


            // Starts at 1 because ID 0 is the null placeholder.
            for (int index = 1; index < visibilityData.Length; ++index)
            {
                // On large lists this waits one frame every 5000 IDs; e.g. 12000 IDs spread over
                // three frames.
                if (visibilityLengt && index % 5000 == 0)
                    yield return null;

                // Null entries in the list are skipped.
                var go = Singleton<OcclusionCullingManager>.Instance.CullingSystem.VisibilityList[index];
                if (go == null)
                    continue;

                bool visibility = false;
                // The cell's own counts are checked first, then each neighbour, stopping at the
                // first count above the threshold.
                if (visibilityData[index] > _pixelThreshold) { visibility = true; }
                else if (forwardID > index && _forward[index] > _pixelThreshold) { visibility = true; }
                else if (backID > index && _back[index] > _pixelThreshold) { visibility = true; }
                else if (leftID > index && _left[index] > _pixelThreshold) { visibility = true; }
                else if (rightID > index && _right[index] > _pixelThreshold) { visibility = true; }
                else if (upID > index && _up[index] > _pixelThreshold) { visibility = true; }
                else if (downID > index && _down[index] > _pixelThreshold) { visibility = true; }

                // Writes a result for every ID, so hidden parts become visible again as soon as
                // any direction sees them.
                _cullingLayers.SetVisibility(visibility, go.gameObject);

            }
            cullingOperation = false;
            yield return null;
        }
        //Called before rendering an image
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            //Set visibility buffer
            Graphics.SetRandomWriteTarget(1, _visibilityBuffer, true);
            // The material writes to random-write slot 1, which must match the register the
            // histogram shader uses.
            Graphics.Blit(source, destination, _cullingRendering.HistogramMaterial);
        }
        public void EnableOcclusionCulling(bool enable)
        {
            if (enable)
            {
                // Tries to stop a reset-all-layers coroutine left over from disabling.
                if (Singleton<OcclusionCullingManager>.Instance.CullingSystem != null)
                {
                    // Stop all culling coroutines, so they don't restart themselves.
                    StopCoroutine(Singleton<OcclusionCullingManager>.Instance.CullingSystem.ResetAllLayers());
                }
            }
            else
            {
                // On disable, culling is cleared and every layer reset so no part stays hidden
                // while the component is off.
                ResetVisibilitySystem();
                // Make sure all parts are visible, when the script is inactive
                if (Singleton<OcclusionCullingManager>.Instance.CullingSystem.VisibilityList.Count > 1)
                    StartCoroutine(Singleton<OcclusionCullingManager>.Instance.CullingSystem.ResetAllLayers());
            }
        }
        /// <summary>
        /// Unity calls OnEnable before Start, so the enable branch must not use fields set up in
        /// AddReference.
        /// </summary>
        public void OnEnable()
        {
            EnableOcclusionCulling(true);
        }

        public void OnDisable()
        {
            EnableOcclusionCulling(false);
        }
    }
}
