/*
 * Hand menu with no members beyond those of BaseHandMenu.
 */
using UnityEngine;

namespace MellaRix.UI
{
    public class ErgonomicsHandMenu : BaseHandMenu
    {
    }
}
