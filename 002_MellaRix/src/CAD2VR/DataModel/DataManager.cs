/*
 * Holds the active scene, a connector that resolves assembly IDs to data, and a factory built over
 * that scene. GetFactory and GetReader build the factory lazily and rebuild it whenever the scene
 * object has been replaced. Every rebuild hands the factory's data map to the connector, so ID
 * lookups follow the current scene.
 */
using System;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.Modifications;
using MellaRix;
using UnityEngine;
using Object = UnityEngine.Object;

namespace CAD2VR.DataModel
{
    public class DataManager : Singleton<DataManager>
    {
        private InternalScene _scene = new InternalScene();
        private DataConnector _connector = new DataConnector();
        
        private SceneFactory _factory;
        /// <summary>
        /// Drops scene, connector and factory, so the next GetFactory call builds a fresh factory
        /// over an empty scene.
        /// </summary>
        public void Clear()
        {
            _scene = new InternalScene();
            _connector = new DataConnector();
            _factory = null;
        }
        public SceneFactory GetFactory()
        {
            if (_factory == null || _factory.GetScene() != _scene)
            {
                RecalculateFactory();
            }

            return _factory;
        }

        public void RecalculateFactory()
        {
            var s = new SceneFactory(_scene);
            _connector.SetData(s.GetDataMap());
            _factory = s;
        }

        public SceneReader GetReader()
        {
            return GetFactory();
        }

        public void SetScene(InternalScene scene)
        {
            if (scene == null)
            {
                throw new ArgumentNullException(nameof(scene));
            }

            _scene = scene;
            RecalculateFactory();
        }

        public void AddConnector(int assemblyId, IData data)
        {
            // An ID already bound to editable data is left as it is, so a later call cannot
            // replace it.
            if (_connector.GetData(assemblyId) as IEditableData != null)
            {
                return;
            }

            _connector.AddConnection(assemblyId, data);
        }

        public InternalUserChanges EditComponent(int assemblyId)
        {
            IData data = _connector.GetData(assemblyId);
            if (!(data is IEditableData))
            {
                Debug.Log($"component = {assemblyId}");
                throw new Exception($"Data is not editable");
            }
            
            IEditableData component = data as IEditableData;
            // User changes are created on the first edit and reused afterwards, so repeated calls
            // return the same object.
            if (component.UserChanges == null)
            {
                component.UserChanges = new InternalUserChanges();
            }

            return component.UserChanges;
        }
    }
}
