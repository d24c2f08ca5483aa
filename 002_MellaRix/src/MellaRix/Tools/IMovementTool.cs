using System;
using MellaRix.Transformations;

namespace MellaRix.Tools
{
    /// <summary>
    /// A tool that moves components (grab, graspable, pinch, desktop movement): the mechanic that
    /// applies its transformations, whether it is active, and the events around each movement.
    /// </summary>
    public interface IMovementTool
    {
        TransformMechanic TransformMechanic { get; }

        bool IsActive { get; }

        Action OnMovementBegin { get; set; }

        Action OnMovementEnd { get; set; }
    }

    /// <summary>Names a new copy of a component so that it differs from its siblings.</summary>
    public interface IDuplicateNameResolver
    {
        string ResolveName(int componentID, int parentID);
    }

    /// <summary>Shows a serialized field in the inspector without letting it be edited.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ReadOnlyAttribute : UnityEngine.PropertyAttribute
    {
    }
}
