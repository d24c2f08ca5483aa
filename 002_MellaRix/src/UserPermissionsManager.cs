/*
 * Exposes whether co-op transmission is allowed, switching it off while the application is paused
 * and back on when it resumes.
 */
using UnityEngine;

public class UserPermissionsManager : MellaRix.Singleton<UserPermissionsManager>
{
    private bool _coopTransmission = true;
    public bool CoopTransmission { get => _coopTransmission; protected set { } }

    private void OnApplicationPause(bool pauseStatus)
    {
        _coopTransmission = !pauseStatus;
    }
}
