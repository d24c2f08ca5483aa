using MellaRix;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script need to be attached to button to suppress the expansion of the assembly tree. Using a specific system, the movement could be interruptible. 
/// </summary>
public class ButtonsAssemblyTree : MonoBehaviour, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler
{
    public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        Singleton<MellaRix.UI.AssemblyTree.AssemblyTreeSuppress>.Instance.OnAssemblyTree.Invoke(true);
    }

    public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        Singleton<MellaRix.UI.AssemblyTree.AssemblyTreeSuppress>.Instance.OnAssemblyTree.Invoke(false);
    }

    private void OnDisable()
    {
        Singleton<MellaRix.UI.AssemblyTree.AssemblyTreeSuppress>.Instance.OnAssemblyTree.Invoke(false);
    }
}
