/*
 * Lets the master send the world pose of the scene root and of each loaded assembly to one joining
 * player. The master serializes an array whose first entry is the root, tagged with ID -1,
 * followed by one entry per assembly. It sends that array by RPC only to that player. The receiver
 * applies the root first and then each assembly it can find by ID.
 */
using System.Collections.Generic;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using ProtoBuf;
using MellaRix.Transformations;
using Photon.Pun;
using Photon.Realtime;

namespace MellaRix.Networking
{
    public class SceneTransformSynchronization : Singleton<SceneTransformSynchronization>, ISynchronizable
    {
        [ProtoContract]
        private struct SceneTransformData
        {
            /// <summary>
            /// ProtoMember numbers are the wire tags; all clients need the same numbering to read
            /// each other's data.
            /// </summary>
            [ProtoMember(1)] public int AssemblyID;

            [ProtoMember(2)] public TransformContainer TransformContainer;

            public SceneTransformData(int assemblyID, TransformContainer transformContainer)
            {
                AssemblyID = assemblyID;
                TransformContainer = transformContainer;
            }
        }

        private PhotonView _photonView;

        private void Start()
        {
            _photonView = GetComponent<PhotonView>();
        }

        public void Synchronize(int actorNumber)
        {
            // Only the owning master answers; other callers return without sending.
            if (!_photonView.IsMine || !UserPermissions.IsMaster)
                return;

            // A null serialization result is sent as an empty array, which SetSceneTransformation
            // ignores.
            var transformData = GetSceneTransformData() ?? new byte[0];
            Player networkPlayer = Singleton<NetworkUserManager>.Instance.GetNetworkUser(actorNumber).Player;
            _photonView.RPC("LocalSceneSynchronization", networkPlayer, transformData);
        }

        private byte[] GetSceneTransformData()
        {
            SceneScript sceneScript = Singleton<UnityObjectManager>.Instance.SceneRoot;
            List<IAssemblyTreeScript> assembliesList = sceneScript.Assemblies;
            // One slot more than the assembly count for the root: two assemblies give a length-3
            // array with the root at index 0.
            SceneTransformData[] sceneTransformData = new SceneTransformData[assembliesList.Count + 1];

            sceneTransformData[0] = new SceneTransformData(-1, new TransformContainer(
                sceneScript.transform.position, sceneScript.transform.rotation, sceneScript.transform.localScale));
            
            for (int i = 0; i < assembliesList.Count; i++)
            {
                // Requires every entry to be an AssemblyTreeScript, since only that type is read
                // for AssemblyID.
                AssemblyTreeScript assembly = (AssemblyTreeScript) assembliesList[i];
                sceneTransformData[i+1] = new SceneTransformData(assembly.AssemblyID, new TransformContainer(
                assembly.transform.position, assembly.transform.rotation, assembly.transform.localScale));
            }

            return NetworkUtility.Serialize(sceneTransformData);
        }

        private void SetSceneTransformation(byte[] transformData)
        {
            if (transformData.Length == 0)
            {
                return;
            }

            var sceneScript = Singleton<UnityObjectManager>.Instance.SceneRoot;
            SceneTransformData[] sceneTransformData = NetworkUtility.Deserialize<SceneTransformData[]>(transformData);
            // The root is applied before the assemblies, so their world poses set afterwards are
            // not shifted by a later root move.
            sceneScript.transform.position = sceneTransformData[0].TransformContainer.position;
            sceneScript.transform.rotation = sceneTransformData[0].TransformContainer.rotation;
            sceneScript.transform.localScale = sceneTransformData[0].TransformContainer.scale;

            for (int i = 1; i < sceneTransformData.Length; i++)
            {
                // IDs this client cannot find are skipped while the remaining entries still apply.
                var script = Singleton<UnityObjectManager>.Instance.GetByID(sceneTransformData[i].AssemblyID);
                if (script == null)
                {
                    continue;
                }

                script.transform.position = sceneTransformData[i].TransformContainer.position;
                script.transform.rotation = sceneTransformData[i].TransformContainer.rotation;
                script.transform.localScale = sceneTransformData[i].TransformContainer.scale;
            }
        }

        [PunRPC]
        public void LocalSceneSynchronization(byte[] data)
        {
            SetSceneTransformation(data);
        }
    }
}
