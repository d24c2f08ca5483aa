/*
 * Initializes the right menu, then requests it active and immediately inactive through the
 * inherited SetActive.
 */
using UnityEngine;

namespace MellaRix.UI
{
    public class MenuRight : MenuComponent
    {
        public override void Initialize(MainMenu myMainMenu)
        {
            base.Initialize(myMainMenu);
            SetActive(true);
            SetActive(false);
        }
    
    }
}
