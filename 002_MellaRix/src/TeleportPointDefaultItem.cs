/*
 * Shows one teleport point as a list row with an editable name, a view button and a remove button.
 * Initialize must be called once with the owning list and the point; it fills the field and wires
 * the three listeners. Finishing an edit renames the point through TeleportPointChange, keeping
 * its existing ID.
 */
using MellaRix.Tools.Teleport;
using MellaRix.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TeleportPointDefaultItem : MonoBehaviour
{
    public Button ButtonRemove;
    public Button ButtonViewer;
    public TMP_Text Label;
    public TMP_Text Placeholder;
    public TMP_InputField Inputfield;
    private PointTeleport _teleportPoint;
    private TeleportPointsUI _teleportPointsUI;

    public void Initialize(TeleportPointsUI teleportPointsUI, PointTeleport teleportPoint)
    {
        _teleportPoint = teleportPoint;
        _teleportPointsUI = teleportPointsUI;
        // The placeholder reference is always replaced by the input field's own placeholder text,
        // whatever was assigned in the Inspector.
        Placeholder = Inputfield.placeholder.GetComponent<TMP_Text>();
        Inputfield.text = _teleportPoint.Name;
        Placeholder.text = "Empty field";
        ButtonRemove.onClick.AddListener(RemoveTeleportPoint);
        ButtonViewer.onClick.AddListener(ViewerTeleportPoint);
        Inputfield.onEndEdit.AddListener(EndEdit);
    }

    private void ViewerTeleportPoint()
    {
        TeleportToolManager.Instance.ViewerTeleportPoint(_teleportPoint);
    }

    private void EndEdit(string namePoint)
    {
        _teleportPoint.TeleportPointChange(_teleportPoint.PointID, namePoint);
    }

    private void RemoveTeleportPoint()
    {
        // The removal event goes out first. The row is then detached so its parent's layout drops
        // it at once, since Destroy only takes effect at the end of the frame. Last, the list
        // forgets the point.
        TeleportToolManager.Instance.OnRemoveTeleportPoint.Invoke(_teleportPoint);
        transform.SetParent(null);
        Destroy(gameObject);
        _teleportPointsUI.RemoveTeleportPoints(_teleportPoint);
    }

}
