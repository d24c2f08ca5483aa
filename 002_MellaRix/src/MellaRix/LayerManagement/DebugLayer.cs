/*
 * Defines a MonoBehaviour component that adds no fields or behaviour of its own.
 */
using UnityEngine;

namespace MellaRix.LayerManagement
{
    public class DebugLayer : MonoBehaviour
    {

    }
}
