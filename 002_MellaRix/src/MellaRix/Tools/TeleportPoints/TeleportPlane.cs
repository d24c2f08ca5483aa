/*
 * Shows or hides a teleport plane. When the plane is shown close to the ground, below y 0.02, its
 * color is set fully transparent instead of faint.
 */
using MellaRix.Tools.Teleport;
using UnityEngine;

namespace MellaRix.Tools.TeleportPoints {

    public class TeleportPlane : MonoBehaviour {
        public GameObject Plane;
        public MeshRenderer PlaneMeshRenderer;
        public Color VisibleColor = new Color32(255, 255, 255, 20);
        public Color InvisibleColor = new Color32(255, 255, 255, 0);

        public void PlaneVisible(bool visible) {
            if(visible) {
                if (transform.position.y < 0.02f) {
                    // Writing sharedMaterial changes the color for every renderer that uses this
                    // material, not only this plane.
                    PlaneMeshRenderer.sharedMaterial.color = InvisibleColor;
                } else {
                    PlaneMeshRenderer.sharedMaterial.color = VisibleColor;
                }
            }
            Plane.SetActive(visible);
        }

        public void Initialize(TeleportLocations teleportLocations, bool enable) {
            PlaneVisible(enable);
        }

    }

}
