/*
 * Singleton component with no members of its own that requires a PhotonView on the same object.
 */
using Photon.Pun;
using UnityEngine;

namespace MellaRix.Tools
{
	[RequireComponent(typeof(PhotonView))]
	public class GroupingMesh : Singleton<GroupingMesh>
	{
	}
}
