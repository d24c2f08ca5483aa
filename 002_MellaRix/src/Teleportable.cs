/*
 * Declares no members, so adding it to a GameObject attaches only its type.
 */
using MellaRix;
using UnityEngine;

public class Teleportable : MonoBehaviour
{
}
