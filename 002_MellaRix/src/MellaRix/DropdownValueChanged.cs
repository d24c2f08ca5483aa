using System;
using UnityEngine.Events;

namespace MellaRix
{
    /// <summary>
    /// Raised with the index of the newly selected dropdown option.
    /// </summary>
    [Serializable]
    public class DropdownValueChanged : UnityEvent<int>
    {
    }
}
