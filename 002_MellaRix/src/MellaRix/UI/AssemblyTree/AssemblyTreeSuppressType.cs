namespace MellaRix.UI.AssemblyTree
{
    /// <summary>
    /// Why the assembly tree is suppressed.
    /// </summary>
    public enum AssemblyTreeSuppressType
    {
        Isolation
    }
}
