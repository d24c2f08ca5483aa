/*
 * Declares the same contract in three namespaces: an IData with a settable InternalUserChanges
 * property. The v1 version spells that property userChanges in lower case, so code written against
 * one namespace does not compile against another.
 */
namespace CAD2VR.DataModel.Data.Modifications
{
    public interface IEditableData : MellaRix.IData
    {
        InternalUserChanges UserChanges { get; set; }
    }
}

namespace CAD2VR.DataModel.v1.Data.Modifications
{
    public interface IEditableData : MellaRix.IData
    {
        InternalUserChanges userChanges { get; set; }
    }
}

namespace CAD2VR.DataModel.v2.Data.Modifications
{
    public interface IEditableData : MellaRix.IData
    {
        InternalUserChanges UserChanges { get; set; }
    }
}
