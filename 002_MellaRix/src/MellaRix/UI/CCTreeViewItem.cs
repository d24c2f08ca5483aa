using CAD2VR.UnityExport.ObjectScripts;
using UIWidgets;

namespace MellaRix.UI
{
    /// <summary>
    /// An assembly tree row: the component it stands for and its selection and isolation state.
    /// </summary>
    public class CCTreeViewItem : TreeViewItem
    {
        public ComponentScript ItemObj;
        public bool IsSelected;
        public bool IsIsolated;

        public CCTreeViewItem(string name, ComponentScript itemObj, bool isSelected, bool isIsolated) : base(name)
        {
            ItemObj = itemObj;
            IsSelected = isSelected;
            IsIsolated = isIsolated;
        }
    }
}
