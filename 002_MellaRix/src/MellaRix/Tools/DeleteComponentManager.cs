/*
 * Scene singleton that, on every successful model import, finds the child DeleteComponentTool
 * (inactive ones included) and hands it a back-reference. DeleteComponents forwards to that tool,
 * so it needs an import to have succeeded first.
 */
using MellaRix.Data.Import;
using UnityEngine;

namespace MellaRix.Tools
{
    public class DeleteComponentManager : Singleton<DeleteComponentManager>
    {
        private DeleteComponentTool _tool;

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
            _tool = gameObject.GetComponentInChildren<DeleteComponentTool>(true);
            _tool.Instantiate(this);
        }

        public void DeleteComponents()
        {
            _tool.DeleteComponents();
        }
    }
}
