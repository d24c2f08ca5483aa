/*
 * After each successful model import, finds its child VisibleTool, including an inactive one. Show
 * and Hide forward to that tool, so they need an import to have succeeded first; before then _tool
 * is null.
 */
using MellaRix.Data.Import;
using UnityEngine;

namespace MellaRix.Tools.VisibleTool {
    public class VisibleToolManager : Singleton<VisibleToolManager> {
        private VisibleTool _tool;

        private void Start() {
            ModelImportBase.Instance.OnImportSucceed += ImportSucceed;
        }

        private void ImportSucceed(ISceneScript scene) {
            Instantiate();
        }

        private void Instantiate() {
            _tool = gameObject.GetComponentInChildren<VisibleTool>(true);
            _tool.Instantiate(this);
        }

        public void Show() {
            _tool.SetState(true);
        }

        public void Hide() {
            _tool.SetState(false);
        }
    }
}
