/*
 * Hand menu for teleport points that adds nothing to BaseHandMenu.
 */
using MellaRix.UI;
using UnityEngine;

namespace MellaRix.Tools.TeleportPoints {
    public class TeleportHandMenu : BaseHandMenu {

    }
}
