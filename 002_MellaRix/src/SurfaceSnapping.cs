/*
 * A MonoBehaviour whose Start and Update methods both have empty bodies, so per-frame hooks run
 * without effect.
 */
using UnityEngine;

public class SurfaceSnapping : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
