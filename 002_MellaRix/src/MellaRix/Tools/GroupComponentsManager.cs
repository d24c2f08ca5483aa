/*
 * Scene singleton that, on every successful model import, finds the child GroupComponentsTool
 * (inactive ones included) and hands it a back-reference. GroupComponents forwards to that tool,
 * so it needs an import to have succeeded first.
 */
using MellaRix.Data.Import;
using MellaRix.Selection;

namespace MellaRix.Tools
{
    public class GroupComponentsManager : Singleton<GroupComponentsManager>
    {
        private GroupComponentsTool _tool;

        private void Start()
        {
            ModelImportBase.Instance.OnImportSucceed += ImportSucceed;
        }

        private void ImportSucceed(ISceneScript scene)
        {
            Instantiate();
        }

        private void Instantiate()
        {
            _tool = gameObject.GetComponentInChildren<GroupComponentsTool>(true);
            _tool.Instantiate(this);
        }

        public void GroupComponents()
        {
            _tool.GroupComponents();
        }
    }
}
