namespace MellaRix.ProcessDocumentation
{
    /// <summary>Kind of step of an analysis task.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum TaskActionType
    {
        HandMove,
        Grasp,
        Release
    }

    /// <summary>Whether a hand movement reaches for an object or carries it.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum HandMovementType
    {
        Reach,
        Move
    }

    /// <summary>Body posture while a task is done.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum TaskBasePostureType
    {
        Stand,
        Sit,
        Kneel,
        Lie
    }

    /// <summary>Movement of the whole body during a task.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum BodyMovementType
    {
        Walk,
        Turn,
        Bend
    }

    /// <summary>Kind of a handled object.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum HandlingObjectType
    {
        Part,
        Tool,
        Container
    }

    /// <summary>Size class of a handled object.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum HandlingObjectDetailType
    {
        Small,
        Medium,
        Large
    }

    /// <summary>Handling-relevant property of an object (an object can have several).</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum HandlingObjectPropertyType
    {
        Fragile,
        Flexible,
        Sharp,
        Slippery
    }

    /// <summary>Grasp used on an object.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum TaskGraspingMovementType
    {
        Contact,
        Pinch,
        Power
    }

    /// <summary>Number of hands an object needs.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum TaskHandlingType
    {
        OneHanded,
        TwoHanded
    }

    /// <summary>Where an object is installed relative to the worker.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum TaskInstallationPositionType
    {
        Front,
        Above,
        Below,
        Side
    }

    /// <summary>How precisely an object is put in place.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum TaskPositionAccuracyType
    {
        Approximate,
        Loose,
        Tight
    }

    /// <summary>Where an object is put down.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum TaskPlaceType
    {
        Workbench,
        Shelf,
        Container,
        Floor
    }
}
