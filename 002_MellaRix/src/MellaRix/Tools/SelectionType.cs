namespace MellaRix.Tools
{
    /// <summary>
    /// What a click or tap on a part does: Selection selects it for the tools, Graspable makes it
    /// graspable for the hands.
    /// </summary>
    public enum SelectionType
    {
        Selection,
        Graspable
    }
}
