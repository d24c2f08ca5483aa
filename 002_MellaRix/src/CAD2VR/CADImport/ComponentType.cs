namespace CAD2VR.CADImport
{
    /// <summary>
    /// Values of <c>InternalComponent.ComponentType</c> (an int, as the CAD reader reports a
    /// component's type): constants, so they compare with the stored ints directly.
    /// </summary>
    public static class ComponentType
    {
        /// <summary>An instance that holds other components.</summary>
        public const int Assembly = 0;

        /// <summary>A part (prototype) that holds the bodies.</summary>
        public const int Part = 1;

        /// <summary>A catalog: a container that only sorts components (layers, "[Unsorted]").</summary>
        public const int CATALOG = 2;

        /// <summary>A group of components made by the user.</summary>
        public const int Group = 3;
    }
}
