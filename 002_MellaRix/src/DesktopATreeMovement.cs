using CAD2VR.UnityExport.ObjectScripts;
using MellaRix;
using MellaRix.UI;
using MellaRix.UI.AssemblyTree;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Script to manage the movement of the ATree for the Desktop environment. To use it, you need at least initialize the script by the Initialize method (can be done by the MellaRix.UI.AssemblyTree.AssemblyTreeSuppress singleton instance) 
/// This script decides the speed of the movement, when it will be activated, etc. The panel of the ATree contains a defined size and based on it, decides how to treat the position when the panel activates. 
/// An important step if you want to use it in the future, it needs to be initialized.  
/// </summary>
public class DesktopATreeMovement : MonoBehaviour
{
    /// <summary>
    /// The speed when the movement is beginning
    /// </summary>
    public float speedID = 1f;

    /// <summary>
    /// Flashing Area, when is opened, look if the components are visible return True situatate the ATree in maxPoint or the ATree is closed. If the components are visible, close the ATree by the ActivationMovement method. 
    /// </summary>
    public float FlashingDistance = 100f;

    /// <summary>
    /// Set minPoint to set the end of the ATree's movement
    /// </summary>
    public float MinPoint;

    /// <summary>
    /// Set maxPoint to set the end of the ATree's movement, in comparison of the minimum point, maxPoint could be in a different direction. 
    /// </summary>
    public float MaxPoint;

    /// <summary>
    /// The transform's assembly tree view. 
    /// </summary>
    public CCAssemblyTreeView AssemblyTreeView;

    /// <summary>
    /// The assembly tree's object
    /// </summary>
    public GameObject ATreeObject;

    /// <summary>
    /// To initialize the size by the canvas.
    /// </summary>
    public Canvas ParentCanvas;

    /// <summary>
    /// The open/close button 
    /// </summary>
    public Button OpeningButton;

    /// <summary>
    /// The open/close button
    /// </summary>
    public Button ClosingButton;

    /// <summary>
    /// Describe the status that the ATree is enable or disable, to change it use the methode ActiveAssemblyTree or DeactiveAssemblyTree. 
    /// </summary>
    private bool _isEnabled;

    /// <summary>
    /// The transform of the ATree.
    /// </summary>
    private RectTransform _rTeansform;

    /// <summary>
    /// The transform of the canvas where is the ATree.
    /// </summary>
    private RectTransform _canvasRTeansform;

    /// <summary>
    /// Represent the position when the ATree is open.
    /// </summary>
    private float _maxPoint;

    /// <summary>
    /// Represent the position when the ATree is close.
    /// </summary>
    private float _minPoint;

    /// <summary>
    /// Represent the current size
    /// </summary>
    private Vector2 _size;
    private AssemblyTreeActivation _assemblyTreeActivation;

    /// <summary>
    /// To initialize the ATree, needs to give a reference (in this project it is AssemblyTreeSuppress to activate the ATree) 
    /// </summary>
    /// <param name="assemblyTreeActivation"></param>
    public void Initialize(AssemblyTreeActivation assemblyTreeActivation)
    {
        _assemblyTreeActivation = assemblyTreeActivation;
    }

    /// <summary>
    /// Check if the ATree is enable or disable, to change it use the methode ActiveAssemblyTree or DeactiveAssemblyTree. No need to send bool to True or False, it will determinate when called which bool need to send. 
    /// </summary>
    public bool IsEnabled
    {
        get
        {
            return _isEnabled;
        }
        protected set
        {
            _isEnabled = value;
            OpeningButton.gameObject.SetActive(!_isEnabled);
            ClosingButton.gameObject.SetActive(_isEnabled);


            if (ATreeObject != null)
            {
                ATreeObject.SetActive(_isEnabled);
            }
            if (_isEnabled == false && _assemblyTreeActivation.IsUsed)
            {
                _assemblyTreeActivation.IsUsed = _isEnabled;
            }
        }
    }

    #region Control Panel's ATree

    /// <summary>
    /// Initializes the components and instances required for the desktop ATree (Assembly Tree View) functionality.
    /// </summary>
    /// <remarks>
    /// This method sets up the necessary components, such as the RectTransform and Canvas, and subscribes to events for updating the assembly tree.
    /// </remarks>
    private void Awake()
    {
        _rTeansform = GetComponent<RectTransform>();
        _canvasRTeansform = ParentCanvas.GetComponent<RectTransform>();
        Singleton<AssemblyTreeDesktop>.Instance.RefreshAssembly += RefreshAssemblyTree;
    }

    /// <summary>
    /// Cheking the condition of the canvas's size, based on it, it takes the correct position of the ATree.
    /// </summary>
    private void Start()
    {
        UpdateCanvas();
    }

    /// <summary>
    /// Update the position of the ATree based on the size of the canvas.
    /// </summary>
    private void Update()
    {
        if (!_canvasRTeansform.sizeDelta.Equals(_size))
        {
            UpdateCanvas();
        }
    }

    /// <summary>
    /// Event to suppress the ATree (event done at OnPointerEnter/OnPointerExit from the button we want to prevent the closure of the ATree, the better should be to apply PointerEnter/PointerExit on every object what we want to prevent from closing the ATree
    /// By doing like this, we should not have the potential error when it should the object who will close it
    /// </summary>
    /// <param name="enable"></param>
    private void OnAssemblyTreeUI(bool enable)
    {
        Singleton<AssemblyTreeSuppress>.Instance.OnAssemblyTree.Invoke(enable);
    }

    #endregion

    #region Movement Assembly

    /// <summary>
    /// To deactivate the assembly tree by the button
    /// </summary>
    public void DeactiveAssemblyTree()
    {
        StartCoroutine(nameof(DeactiveATree));
    }

    /// <summary>
    /// Deactive the ATree by closing it. Set IsEnable to False
    /// </summary>
    /// <returns></returns>
    private IEnumerator DeactiveATree()
    {
        yield return ActivationClosingMovement();

        if (IsEnabled)
        {
            IsEnabled = false;
        }
    }

    /// <summary>
    /// Get the size of the panel where it shoudn be by calulating position and size. Works with the size of the canvas too and everything applied is based on that. 
    /// </summary>
    private void UpdateCanvas()
    {
        if (!_canvasRTeansform.sizeDelta.Equals(_size))
        {
            _size = _canvasRTeansform.sizeDelta;

            if (_canvasRTeansform.sizeDelta.y > 300)
            {
                var tenPercentOfY = _canvasRTeansform.sizeDelta.y / 10;
                _rTeansform.sizeDelta = new Vector2(_rTeansform.sizeDelta.x, _canvasRTeansform.sizeDelta.y - tenPercentOfY);
            }
            else
            {
                _rTeansform.sizeDelta = new Vector2(_rTeansform.sizeDelta.x, 300);
            }

            var basePosition = (_canvasRTeansform.sizeDelta.y / 2);
            var actualPosition = (_rTeansform.sizeDelta.y / 2);
            _rTeansform.localPosition = new Vector3(_rTeansform.localPosition.x, basePosition + actualPosition * -1, _rTeansform.localPosition.z);

            _maxPoint = _canvasRTeansform.localPosition.x + MaxPoint;
            _minPoint = _canvasRTeansform.localPosition.x + MinPoint;
        }
    }

    /// <summary>
    /// System to calcule the movement from one point to our destination point. Examinate if the components are visible and have choice after if we need to move or not with the speed (set by speedID).
    /// Based on max and min value, you could situatate in any direction. You don't need to know which point is the "best", the script will calculate it for you. 
    /// </summary>
    /// <returns></returns>
    /// <exception cref="System.ArgumentOutOfRangeException"></exception>
    private IEnumerator ActivationClosingMovement()
    {
        UpdateCanvas();

        if (_minPoint == _maxPoint)
        {
            throw new System.ArgumentOutOfRangeException($"The two points must have a different value.");
        }

        var isVisibleComponents = AssemblyTreeView.GetVisibleComponents().Count > 0;

        var isReversePosition = _maxPoint > _minPoint;

        float newPosition = _rTeansform.localPosition.x;

        if (isVisibleComponents)
        {
            _rTeansform.localPosition = new Vector3(_maxPoint, _rTeansform.localPosition.y, _rTeansform.localPosition.z);
            newPosition = _maxPoint;
        }

        while (true)
        {
            float coherence = 1f;
            bool isFinished = (_rTeansform.localPosition.x > _minPoint);

            if (isReversePosition)
            {
                coherence = -1f;
                isFinished = (_rTeansform.localPosition.x < _minPoint);
            }

            newPosition += speedID * coherence * Time.deltaTime;

            _rTeansform.localPosition = new Vector3(newPosition, _rTeansform.localPosition.y, _rTeansform.localPosition.z);

            if (isFinished)
            {
                _rTeansform.localPosition = new Vector3(_minPoint, _rTeansform.localPosition.y, _rTeansform.localPosition.z);
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// To activate the assembly tree, call the StartCoroutine method from Unity with the string
    /// </summary>
    public void ActiveAssemblyTree()
    {
        StartCoroutine(nameof(ActiveATree));
    }

    /// <summary>
    /// Activate the ATree by opening it. Set IsEnable to True.
    /// </summary>
    /// <returns></returns>
    private IEnumerator ActiveATree()
    {
        if (!IsEnabled)
        {
            IsEnabled = true;
        }
        yield return ActivationOpeningMovement();
    }

    /// <summary>
    /// System to calcule the movement from one point to our destination point. Examinate if the components are visible and have choice after if we need to move or not with the speed (set by speedID).
    /// Based on max and min value, you could situatate in any direction. You don't need to know which point is the "best", the script will calculate it for you. 
    /// If no components are visible, the ATree only moves by the flashing distance and closes again.
    /// </summary>
    /// <returns></returns>
    /// <exception cref="System.ArgumentOutOfRangeException"></exception>
    private IEnumerator ActivationOpeningMovement()
    {
        UpdateCanvas();

        if (_minPoint == _maxPoint)
        {
            throw new System.ArgumentOutOfRangeException($"The two points must have a different value.");
        }

        _rTeansform.localPosition = new Vector3(_minPoint, _rTeansform.localPosition.y, _rTeansform.localPosition.z);

        var isReversePosition = _maxPoint < _minPoint;

        float newPosition = _minPoint;

        bool isVisibleComponents = AssemblyTreeView.GetVisibleComponents().Count > 0;

        while (true)
        {
            float finishPoint = _maxPoint;
            float coherence = 1f;

            if (!isVisibleComponents)
            {
                finishPoint = _minPoint + FlashingDistance;
            }

            var isFinished = (_rTeansform.localPosition.x > finishPoint);

            if (isReversePosition)
            {
                coherence = -1f;
                if (!isVisibleComponents)
                {
                    finishPoint = _minPoint - FlashingDistance;
                }
                isFinished = (_rTeansform.localPosition.x < finishPoint);
            }

            newPosition += speedID * coherence * Time.deltaTime;

            _rTeansform.localPosition = new Vector3(newPosition, _rTeansform.localPosition.y, _rTeansform.localPosition.z);

            if (isFinished)
            {
                if (!isVisibleComponents)
                {
                    yield return DeactiveATree();
                }
                else
                {
                    _rTeansform.localPosition = new Vector3(_maxPoint, _rTeansform.localPosition.y, _rTeansform.localPosition.z);
                }

                yield break;
            }
            yield return null;
        }
    }

    #endregion

    #region Refresh Assembly Tree's Event

    public void RefreshAssemblyTree(SceneScript sceneScript, Action p)
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(SetNewAssemblyTree(sceneScript, p));
        }
    }

    private IEnumerator SetNewAssemblyTree(SceneScript sceneScript, Action p)
    {
        yield return (Singleton<AssemblyTreeDesktop>.Instance.RefreshAssemblyTree(sceneScript.Assemblies.ToArray()));
        p.Invoke();
    }
    #endregion
}
