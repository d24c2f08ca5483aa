/*
 * Unity event whose listeners receive a scene script and an exception.
 */
using UnityEngine.Events;
using MellaRix;
using System;

namespace CAD2VR.UnityExport.Events
{
    public class UnityExportFinished : UnityEvent<ISceneScript, Exception>
    {
    }
}
