namespace CAD2VR.DataModel.Data.Rendered
{
    /// <summary>
    /// State of a mesh's data relative to the import (stored with the mesh in the file).
    /// </summary>
    public enum InternalDataState
    {
        /// <summary>As imported.</summary>
        Original = 0,

        /// <summary>Changed after the import (merged, regrouped or edited).</summary>
        Modified = 1
    }
}
