/*
 * Each frame, turns this object's forward axis toward Target.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
    public Transform Target;

    void Update()
    {
        transform.LookAt(Target);    
    }
}
