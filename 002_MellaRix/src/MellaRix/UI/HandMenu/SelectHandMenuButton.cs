/*
 * A MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

namespace MellaRix.UI.HandMenu
{
	public class SelectHandMenuButton : MonoBehaviour
	{
		
	}
}
