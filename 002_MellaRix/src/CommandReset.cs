/*
 * Records the scene as it was at import and restores it later. On import success it stores the
 * world pose and scale of the XR rig and of each top-level assembly. Reset ends isolation, resets
 * scale and clears the selection right away, then undoes every command over several frames.
 * Finally it writes the stored transforms back and reports through the callback. Reset needs an
 * import to have happened first, because SetScene fills the arrays and _sceneScaling.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix;
using MellaRix.Data.Import;
using MellaRix.Networking.NetworkFile;
using MellaRix.Selection;
using MellaRix.Tools;
using MellaRix.Tools.Isolated;
using MellaRix.Transformations;
using MellaRix.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR.Interaction.Toolkit;
using Debug = UnityEngine.Debug;

public class CommandReset : Singleton<CommandReset>
{
    private bool _isResetFinished;

    /// <summary>
    /// Parallel to _originalTransform: index 0 is the rig and index i+1 is assembly i.
    /// </summary>
    private TransformContainer[] _originalTransformContainer;
    private Transform[] _originalTransform;
    /// <summary>
    /// Stays null until SetScene runs after an import.
    /// </summary>
    private SceneScaling _sceneScaling;

    private Photon.Pun.PhotonView _photonView;

    private void Start()
    {
        Singleton<ModelImportBase>.Instance.OnImportSucceed += SetScene;
        _photonView = GetComponent<Photon.Pun.PhotonView>();
    }

    public void Reset(Action<bool> action)
    {
        // Without loaded file data the callback gets false and nothing in the scene changes.
        if (Singleton<FileManager>.Instance.GetFileData == null)
        {
            action.Invoke(false);
            return;
        }

        EndIsolation();

        _sceneScaling.ResetScale();

        Singleton<SelectionManager>.Instance.ClearSelection();
        Singleton<AssemblyTreeDesktop>.Instance.SyncWithSelectionManager();

        // The callback only receives true after the coroutine has emptied the undo stack and
        // restored the transforms.
        StartCoroutine(ClearUndoStack(action));
    }

    private void EndIsolation()
    {
        // An exception from any DeIsolate is logged and not rethrown, so Reset carries on, and
        // components after the failing one are left isolated.
        try
        {
            var isolatedComponents = Singleton<IsolatedManager>.Instance.IsolatedComponents;
            for (int i = 0; i < isolatedComponents.Count; i++)
            {
                Singleton<AssemblyTreeDesktop>.Instance.DeIsolate(isolatedComponents[i]);
            }
        }
        catch (Exception ex)
        {
            CCLogger.LogError("Error while ending isolation");
            CCLogger.LogError(ex);
        }
    }

    private void SetScene(ISceneScript scene)
    {
        _isResetFinished = true;

        IAssemblyTreeScript[] assemblies = scene.Assemblies.ToArray();
        // One extra slot holds the rig; three assemblies give arrays of length 4.
        _originalTransformContainer = new TransformContainer[assemblies.Length + 1];
        _originalTransform = new Transform[assemblies.Length + 1];      

        //RIG
        var rig = (MainCamera<VRCamera>.Instance as VRCamera).GetXRRig();
        _originalTransformContainer[0] = rig.ToTransformContainer(Space.World);
        _originalTransform[0] = rig;

        for (int i = 0; i < assemblies.Length; i++)
        {
            // Each assembly must be an AssemblyTreeScript component, because its transform is
            // taken from that cast.
            Transform t = (assemblies[i] as AssemblyTreeScript).transform;
            _originalTransformContainer[i + 1] = t.ToTransformContainer(Space.World);
            _originalTransform[i + 1] = t;
        }

        _sceneScaling = ((SceneScript)scene).GetComponent<SceneScaling>();
    }

    public IEnumerator ClearUndoStack(Action<bool> action)
    {
        var timer = new Stopwatch();
        timer.Start();

        // Undoes until the stack is empty and yields once more than 7 ms have passed. For example,
        // at about 3 ms per undo, three undos (about 9 ms) run before the frame is given up.
        while (Singleton<ICommandManager>.Instance.UndoStack.Count > 0)
        {
            (Singleton<ICommandManager>.Instance as CommandManager).ExecuteUndoLocal();
            if (timer.ElapsedMilliseconds > 7)
            {
                timer.Reset();
                yield return null;
                timer.Start();
            }
        }

        Singleton<ICommandManager>.Instance.Clear();
        SetOriginalTransformation();

        action.Invoke(true);
    }

    private void SetOriginalTransformation()
    {
        // SetScene always creates both arrays with the same length, so the exception only fires if
        // they were changed elsewhere.
        if (_originalTransformContainer.Length == _originalTransform.Length)
        {
            for (int i = 0; i < _originalTransform.Length; i++)
            {
                // Position and rotation are written in world space, while the stored scale goes to
                // localScale.
                _originalTransform[i].position = _originalTransformContainer[i].position;
                _originalTransform[i].rotation = _originalTransformContainer[i].rotation;
                _originalTransform[i].localScale = _originalTransformContainer[i].scale;
            }
        }
        else
        {
            throw new Exception("Transformation arrays have different lengths");
        }


        _isResetFinished = true;
    }
}
