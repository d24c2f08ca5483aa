/*
 * Declares a singleton type with no members of its own beyond what Singleton<WebRTCFileManager>
 * provides.
 */
using AOT;
using TMPro;
using Unity.WebRTC;
using UnityEngine;

namespace MellaRix.Networking.NetworksBridge
{
    public class WebRTCFileManager : Singleton<WebRTCFileManager>
    {
    }
}
