using System;

namespace MellaRix.ProcessDocumentation
{
    /// <summary>
    /// An object whose handling is documented: it raises one event per handling step with its
    /// HandlingObject record and the hand. ProcessManager subscribes to all five.
    /// </summary>
    public interface IHandlingObject
    {
        /// <summary>A hand reached the object: distance in metres, duration in seconds.</summary>
        Action<HandlingObject, SideType, float, float> Reached { get; set; }

        /// <summary>A hand grasped the object.</summary>
        Action<HandlingObject, SideType> Grabbed { get; set; }

        /// <summary>The object was carried: distance in metres, duration in seconds.</summary>
        Action<HandlingObject, SideType, float, float> Moved { get; set; }

        /// <summary>The object was let go: distance in metres.</summary>
        Action<HandlingObject, SideType, float> Released { get; set; }

        /// <summary>The object was let go at a handling position: distance, position id.</summary>
        Action<HandlingObject, SideType, float, int> Positioned { get; set; }
    }
}
