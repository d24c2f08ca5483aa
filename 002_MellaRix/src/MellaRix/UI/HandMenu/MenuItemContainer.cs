/*
 * Pairs a module with its hand-menu scripts, keyed by HandMenuTypes; the dictionary starts empty.
 */
using System.Collections.Generic;
using MellaRix.Moduls;

namespace MellaRix.UI.HandMenu
{
    public class MenuItemContainer
    {
        public ModuleElement Modul;
        public Dictionary<HandMenuTypes, HandMenuScript> Menus = new Dictionary<HandMenuTypes, HandMenuScript>();
        
    }
}
