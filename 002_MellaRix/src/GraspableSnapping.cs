/*
 * MonoBehaviour whose Initialize method receives a GraspableMovementPreview and changes no state.
 */
using Leap.Unity.Infix;
using UnityEngine;

using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Tools;

public class GraspableSnapping : MonoBehaviour
{
    public void Initialize(GraspableMovementPreview graspableMovementPreview)
    {
    }
}
