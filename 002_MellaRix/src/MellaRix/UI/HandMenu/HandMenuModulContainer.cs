/*
 * Decides which buttons a hand menu shows. The public entry points, named after license tiers,
 * store the given ModuleElement in a static field and then pick a top-level button list by its
 * COOPType. ModusHandMenu maps a pressed button to the button list of the submenu it opens and
 * reports that submenu's HandMenuTypes through an out parameter. The private COOPType switches
 * read only the stored field, so an entry point must run before them, and the field keeps the last
 * module passed in. Every list is built fresh per call, and the Teleport and Modul submenus also
 * depend on UserPermissions at call time.
 */
using System.Collections.Generic;
using MellaRix.Licensing;
using MellaRix.Moduls;

namespace MellaRix.UI.HandMenu
{
    /// <summary>
    /// Static with no instances, so every caller shares the one stored module, and each public
    /// license method overwrites it before reading it back.
    /// </summary>
    public static class HandMenuModulContainer 
    {
        /// <summary>
        /// Set by every public license entry point and read by the private COOPType switches;
        /// nothing clears it afterwards.
        /// </summary>
        private static ModuleElement _curentModuls;
        #region ModuleLicenses

        /// <summary>
        /// ProPlusMenu and ProMenu behave the same: both store the module and return the
        /// LicenseProMenuPCVR result. For example, COOPType.Offline gives MenuFive with Teleport,
        /// Object, General, Modul and World.
        /// </summary>
        public static List<HandMenuButtonTypes> ProPlusMenu(ModuleElement moduls)
        {
            _curentModuls = moduls;
            return LicenseProMenuPCVR();
        }
        public static List<HandMenuButtonTypes> ProMenu(ModuleElement moduls)
        {
            _curentModuls = moduls;
            return LicenseProMenuPCVR();
        }
        
        /// <summary>
        /// Offline, HostWork and JoinWork give the five-button MenuFive. HostNotWork, JoinNotWork
        /// and any other value give MenuFour with WorkVR, Teleport and World. Example: a module
        /// with COOPType.HostNotWork yields MenuFour.
        /// </summary>
        private static List<HandMenuButtonTypes> LicenseProMenuPCVR()
        {
            switch (_curentModuls.COOPType)
            {
                case COOPType.Offline:
                    return MenuFive();
                    
                case COOPType.HostWork:
                    return MenuFive();
                case COOPType.HostNotWork:
                    return MenuFour();
                    
                case COOPType.JoinWork:
                    return MenuFive();
                case COOPType.JoinNotWork:
                    return MenuFour();
                    
                default:
                    return MenuFour();
            }

        }
        /// <summary>
        /// Showroom shares the Pro mapping, because LicenseShowroomMenu just forwards to
        /// LicenseProMenuPCVR; both tiers give the same list for every COOPType.
        /// </summary>
        public static List<HandMenuButtonTypes> ShowroomMenu(ModuleElement moduls)
        {
            _curentModuls = moduls;
            return LicenseShowroomMenu();
        }
        
        private static List<HandMenuButtonTypes> LicenseShowroomMenu()
        {
            return LicenseProMenuPCVR();
        }
        
        public static List<HandMenuButtonTypes> StudioMenu(ModuleElement moduls)
        {
            _curentModuls = moduls;
            return LicenseStudioMenu();
        }
        
        /// <summary>
        /// Offline and HostWork give MenuThree (MoveAll, Teleport, Measure, World), and HostNotWork
        /// gives MenuOne, which lacks Measure. Both join states and any other value give the
        /// two-button MenuSeven. Example: JoinWork returns just Teleport and World.
        /// </summary>
        private static List<HandMenuButtonTypes> LicenseStudioMenu()
        {
            switch (_curentModuls.COOPType)
            {
                case COOPType.Offline:
                    return MenuThree();
                    
                case COOPType.HostWork:
                    return MenuThree();
                case COOPType.HostNotWork:
                    return MenuOne();
                    
                case COOPType.JoinWork:
                    return MenuSeven();
                case COOPType.JoinNotWork:
                    return MenuSeven();
                    
                default:
                    return MenuSeven();
            }

        }
        /// <summary>
        /// The free tier goes through LicenseFreeMenu to FreePCVRMenu. The module is stored first
        /// because that switch reads COOPType from the static field.
        /// </summary>
        public static List<HandMenuButtonTypes> FreeMenu(ModuleElement moduls)
        {
            _curentModuls = moduls;
            return LicenseFreeMenu();
        }
        private static List<HandMenuButtonTypes> LicenseFreeMenu()
        {
            return FreePCVRMenu();
        }
        #endregion
        
        #region Menu

        /// <summary>
        /// Reads the stored module like the other switches. Offline and JoinWork give the
        /// five-button MenuSix, JoinNotWork gives MenuFour, and HostWork, HostNotWork and unlisted
        /// values give MenuThree.
        /// </summary>
        private static List<HandMenuButtonTypes> MTMAndroidMenu()
        {
            switch (_curentModuls.COOPType)
            {
                case COOPType.Offline:
                    return MenuSix();
                    
                case COOPType.HostWork:
                    return MenuThree();
                case COOPType.HostNotWork:
                    return MenuThree();
                    
                case COOPType.JoinWork:
                    return MenuSix();
                case COOPType.JoinNotWork:
                    return MenuFour();
                    
                default:
                    return MenuThree();
            }
        }
        /// <summary>
        /// Same as MTMAndroidMenu except that Offline gives MenuThree instead of MenuSix.
        /// </summary>
        private static List<HandMenuButtonTypes> StudioAndroidMenu()
        {
            switch (_curentModuls.COOPType)
            {
                case COOPType.Offline:
                    return MenuThree();
                    
                case COOPType.HostWork:
                    return MenuThree();
                case COOPType.HostNotWork:
                    return MenuThree();
                    
                case COOPType.JoinWork:
                    return MenuSix();
                case COOPType.JoinNotWork:
                    return MenuFour();
                    
                default:
                    return MenuThree();
            }
        }
        /// <summary>
        /// Forwards unchanged to FreeSAMenu, whose mapping matches StudioAndroidMenu case for case.
        /// </summary>
        private static List<HandMenuButtonTypes> SAMenu()
        {
            return FreeSAMenu();
        }
        private static List<HandMenuButtonTypes> FreeSAMenu()
        {
            switch (_curentModuls.COOPType)
            {
                case COOPType.Offline:
                    return MenuThree();
                    
                case COOPType.HostWork:
                    return MenuThree();
                case COOPType.HostNotWork:
                    return MenuThree();
                    
                case COOPType.JoinWork:
                    return MenuSix();
                case COOPType.JoinNotWork:
                    return MenuFour();
                    
                default:
                    return MenuThree();
            }
        }
        /// <summary>
        /// Offline, HostWork and unlisted values give MenuTwo (Teleport, General, World),
        /// HostNotWork and JoinNotWork give MenuFour, and JoinWork alone gives the full MenuFive.
        /// </summary>
        private static List<HandMenuButtonTypes> FreePCVRMenu()
        {
            switch (_curentModuls.COOPType)
            {
                case COOPType.Offline:
                    return MenuTwo();
                    
                case COOPType.HostWork:
                    return MenuTwo();
                case COOPType.HostNotWork:
                    return MenuFour();
                    
                case COOPType.JoinWork:
                    return MenuFive();
                case COOPType.JoinNotWork:
                    return MenuFour();
                    
                default:
                    return MenuTwo();
            }
        }
        #endregion
        
        #region MenuList

        #region All modules möglich
        /// <summary>
        /// Every top-level list contains Teleport and ends with World. Each is expression-bodied,
        /// so every call returns a new List that the caller may change without affecting later
        /// calls.
        /// </summary>
        private static List<HandMenuButtonTypes> MenuOne() => new List<HandMenuButtonTypes>
        {
            HandMenuButtonTypes.MoveAll,
            HandMenuButtonTypes.Teleport,
            HandMenuButtonTypes.World,
        };
        private static List<HandMenuButtonTypes> MenuTwo() => new List<HandMenuButtonTypes>
        {
            HandMenuButtonTypes.Teleport,
            HandMenuButtonTypes.General,
            HandMenuButtonTypes.World,
        };
        private static List<HandMenuButtonTypes> MenuThree() => new List<HandMenuButtonTypes>
        {
            HandMenuButtonTypes.MoveAll,
            HandMenuButtonTypes.Teleport,
            HandMenuButtonTypes.Measure,
            HandMenuButtonTypes.World,
        };
        #endregion

        #region NotModuls
        /// <summary>
        /// WorkVR takes the place of the module buttons. This is the JoinNotWork result in every
        /// COOPType mapping except the Studio one, which returns MenuSeven instead.
        /// </summary>
        private static List<HandMenuButtonTypes> MenuFour() => new List<HandMenuButtonTypes>
        {
            HandMenuButtonTypes.WorkVR,
            HandMenuButtonTypes.Teleport,
            HandMenuButtonTypes.World,
        };
        #endregion

        #region ModulsOn

        /// <summary>
        /// MenuFive and MenuSix hold the same five buttons in the same order. They are the only
        /// top-level lists with Object and Modul, the buttons ModusHandMenu turns into the object
        /// and module submenus.
        /// </summary>
        private static List<HandMenuButtonTypes> MenuFive() => new List<HandMenuButtonTypes>()
        {
            HandMenuButtonTypes.Teleport,
            HandMenuButtonTypes.Object,
            HandMenuButtonTypes.General,
            HandMenuButtonTypes.Modul,
            HandMenuButtonTypes.World,
        };
        private static List<HandMenuButtonTypes> MenuSix() => new List<HandMenuButtonTypes>
        {
            HandMenuButtonTypes.Teleport,
            HandMenuButtonTypes.Object,
            HandMenuButtonTypes.General,
            HandMenuButtonTypes.Modul,
            HandMenuButtonTypes.World,
        };

        #endregion

        #region TempModuls
        /// <summary>
        /// The smallest list, at two buttons; only the Studio mapping returns it.
        /// </summary>
        private static List<HandMenuButtonTypes> MenuSeven() => new List<HandMenuButtonTypes>
        {
            HandMenuButtonTypes.Teleport,
            HandMenuButtonTypes.World,
        };
        #endregion


        #endregion
        #region TOP Menus
        /// <summary>
        /// The checks run in order and the first true one wins: a PRO license, then
        /// UserPermissions.IsJoinerWork, then a Showroom license each select the list with Add and
        /// Delete. TeleportMenuNormal is returned only when all three fail.
        /// </summary>
        private static List<HandMenuButtonTypes> TeleportMenu()
        {
            if (UserPermissions.IsWithPROLicense())
                return TeleportMenuEdit();
            if (UserPermissions.IsJoinerWork)
                return TeleportMenuEdit();
            if (UserPermissions.IsCurentLicense(LicenseType.Showroom))
                return TeleportMenuEdit();

            return TeleportMenuNormal();
        }
        /// <summary>
        /// Every submenu list from here on ends with Main followed by Back.
        /// </summary>
        private static List<HandMenuButtonTypes> TeleportMenuEdit() => new List<HandMenuButtonTypes>()
        {
            HandMenuButtonTypes.Free,
            HandMenuButtonTypes.TextPanel,

            HandMenuButtonTypes.Prev,
            HandMenuButtonTypes.Next,
            HandMenuButtonTypes.Add,
            HandMenuButtonTypes.Delete,

            HandMenuButtonTypes.Main,
            HandMenuButtonTypes.Back,
        };
        /// <summary>
        /// Same as the edit list without Add and Delete.
        /// </summary>
        private static List<HandMenuButtonTypes> TeleportMenuNormal() => new List<HandMenuButtonTypes>()
        {
            HandMenuButtonTypes.Free,
            HandMenuButtonTypes.TextPanel,
            HandMenuButtonTypes.Prev,
            HandMenuButtonTypes.Next,

            HandMenuButtonTypes.Main,
            HandMenuButtonTypes.Back,
        };
        private static List<HandMenuButtonTypes> ColorToolMenu() => new List<HandMenuButtonTypes>()
        {
            HandMenuButtonTypes.ColorWhite,
            HandMenuButtonTypes.ColorYellow,
            HandMenuButtonTypes.ColorGreen,
            HandMenuButtonTypes.ColorBlue,
            HandMenuButtonTypes.ColorRed,

            HandMenuButtonTypes.ColorTransparent,
            HandMenuButtonTypes.ColorReset,

            HandMenuButtonTypes.Main,
            HandMenuButtonTypes.Back
        };
        /// <summary>
        /// Opened by the Ergonomics button. Its Calibration button opens ErgonomyMenu, whose Height
        /// button opens ErgonomyHeightMenu, giving the chain Modul, Ergonomics, Calibration,
        /// Height.
        /// </summary>
        private static List<HandMenuButtonTypes> ErgonomyCalibrationMenu() => new List<HandMenuButtonTypes>()
        {
            HandMenuButtonTypes.TextPanel,

            HandMenuButtonTypes.Calibration,
            HandMenuButtonTypes.Main,
            HandMenuButtonTypes.Back,
        };
        /// <summary>
        /// Places each F entry next to its M counterpart (F5 beside M5, and so on), then MyHeight
        /// before the navigation pair.
        /// </summary>
        private static List<HandMenuButtonTypes> ErgonomyHeightMenu() => new List<HandMenuButtonTypes>()
        {
            HandMenuButtonTypes.F5,
            HandMenuButtonTypes.M5,
            HandMenuButtonTypes.F50,
            HandMenuButtonTypes.M50,
            HandMenuButtonTypes.F95,
            HandMenuButtonTypes.M95,

            HandMenuButtonTypes.MyHeight,
            HandMenuButtonTypes.Main,
            HandMenuButtonTypes.Back,
        };
        private static List<HandMenuButtonTypes> ErgonomyMenu() => new List<HandMenuButtonTypes>()
        {
            HandMenuButtonTypes.Reach,
            HandMenuButtonTypes.View,
            HandMenuButtonTypes.Height,

            HandMenuButtonTypes.ScreenShot,
            HandMenuButtonTypes.Main,
            HandMenuButtonTypes.Back,
        };
        private static List<HandMenuButtonTypes> GeneralMenu() => new List<HandMenuButtonTypes>()
        {
            HandMenuButtonTypes.MoveAll,
            HandMenuButtonTypes.Measure,
            HandMenuButtonTypes.Section,
            HandMenuButtonTypes.ScreenShot,

            HandMenuButtonTypes.Main,
            HandMenuButtonTypes.Back,
        };
        /// <summary>
        /// Reset, Undo and Redo are listed here but have no case in ModusHandMenu, so passing them
        /// there yields HandMenuTypes.None and an empty list.
        /// </summary>
        private static List<HandMenuButtonTypes> ObjectMenu() => new List<HandMenuButtonTypes>
        {
            HandMenuButtonTypes.Pinch,
            HandMenuButtonTypes.Grab,
            HandMenuButtonTypes.Visible,

            HandMenuButtonTypes.Color,
            HandMenuButtonTypes.Duplicate,
            HandMenuButtonTypes.Scaling,

            HandMenuButtonTypes.Reset,
            HandMenuButtonTypes.Undo,
            HandMenuButtonTypes.Redo,

            HandMenuButtonTypes.Main,
            HandMenuButtonTypes.Back,
        };
        /// <summary>
        /// Built step by step instead of with an initializer so the MTMModul entry can depend on
        /// UserPermissions.IsMTMModule at call time. With the module the list is Ergonomics,
        /// MTMModul, Main, Back (four entries); without it there are three.
        /// </summary>
        private static List<HandMenuButtonTypes> ModulsMenu()
        {
            List<HandMenuButtonTypes> list = new List<HandMenuButtonTypes>();
    
            list.Add(HandMenuButtonTypes.Ergonomics);
    
            if (UserPermissions.IsMTMModule())
            {
                list.Add(HandMenuButtonTypes.MTMModul);
            }
    
            list.Add(HandMenuButtonTypes.Main);
            list.Add(HandMenuButtonTypes.Back);
            
            return list;
        }
        private static List<HandMenuButtonTypes> VisibleToolMenu() => new List<HandMenuButtonTypes>() 
        {
            HandMenuButtonTypes.InfoBounds,
            HandMenuButtonTypes.OnVisible,
            HandMenuButtonTypes.OffVisible,
            HandMenuButtonTypes.OnIsolation,
            HandMenuButtonTypes.OffIsolation,

            HandMenuButtonTypes.Main,
            HandMenuButtonTypes.Back,
        };
        /// <summary>
        /// Opened by the World button that ends every top-level list; Exit sits just before the
        /// navigation pair.
        /// </summary>
        private static List<HandMenuButtonTypes> SessionMenu() => new List<HandMenuButtonTypes>()
            {
                HandMenuButtonTypes.Import,
                HandMenuButtonTypes.COOP,
                HandMenuButtonTypes.Settings,

                HandMenuButtonTypes.Exit,
                HandMenuButtonTypes.Main,
                HandMenuButtonTypes.Back,
        };
        private static List<HandMenuButtonTypes> MTMMenu() => new List<HandMenuButtonTypes>
        {
            HandMenuButtonTypes.MTMReport,
            HandMenuButtonTypes.MTMGrab,
            HandMenuButtonTypes.MTMFree,

                HandMenuButtonTypes.Main,
                HandMenuButtonTypes.Back,
        };
        #endregion
        
        /// <summary>
        /// Maps a pressed button to the submenu it opens and sets menuType on every path, as out
        /// requires. Buttons that open nothing, Main and Back included, reach the default:
        /// HandMenuTypes.None with a new empty list, never null. It does not read _curentModuls, so
        /// it works without a prior license call, though the Teleport and Modul lists consult
        /// UserPermissions.
        /// </summary>
        public static List<HandMenuButtonTypes> ModusHandMenu(HandMenuButtonTypes type, out HandMenuTypes menuType)
        {
            switch (type)
            {
                case HandMenuButtonTypes.Teleport:
                    var teleportMenu = TeleportMenu();
                    menuType = HandMenuTypes.Teleport;
                    return teleportMenu;
                    
                case HandMenuButtonTypes.Object:
                    var objectMenu = ObjectMenu();
                    menuType = HandMenuTypes.ObjectTools;
                    return objectMenu;
                    
                case HandMenuButtonTypes.General:
                    var genetalMenu = GeneralMenu();
                    menuType = HandMenuTypes.GeneralTools;
                    return genetalMenu;
                    
                case HandMenuButtonTypes.Modul:
                    var modulMenu = ModulsMenu();
                    menuType = HandMenuTypes.ModulSelection;
                    return modulMenu;
                    
                // The Ergonomics button opens the calibration step, not the ergonomics tools; the
                // Calibration button is the one that opens ErgonomyMenu.
                case HandMenuButtonTypes.Ergonomics:
                    var ergoCalibration = ErgonomyCalibrationMenu();
                    menuType = HandMenuTypes.ErgoCalibration;
                    return ergoCalibration;
                    
                case HandMenuButtonTypes.Calibration:
                    var ergoMenu = ErgonomyMenu();
                    menuType = HandMenuTypes.Ergo;
                    return ergoMenu;
                    
                case HandMenuButtonTypes.Height:
                    var ergoHeight = ErgonomyHeightMenu();
                    menuType = HandMenuTypes.ErgoHeight;
                    return ergoHeight;

                case HandMenuButtonTypes.Color:
                    var colorTool = ColorToolMenu();
                    menuType = HandMenuTypes.ColorTool;
                    return colorTool;
                    
                case HandMenuButtonTypes.Visible:
                    var visibleTool = VisibleToolMenu();
                    menuType = HandMenuTypes.VisibleTool;
                    return visibleTool;
                    
                case HandMenuButtonTypes.World:
                    var sessionTool = SessionMenu();
                    menuType = HandMenuTypes.Session;
                    return sessionTool;
                    
                case HandMenuButtonTypes.MTMModul:
                    var mtmTool = MTMMenu();
                    menuType = HandMenuTypes.MTM;
                    return mtmTool;
                    
                default:
                    menuType = HandMenuTypes.None;
                    return new List<HandMenuButtonTypes>();
            }
        }
    }
}
