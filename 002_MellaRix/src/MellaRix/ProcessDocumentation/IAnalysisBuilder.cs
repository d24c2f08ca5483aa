using System.Collections.Generic;

namespace MellaRix.ProcessDocumentation
{
    /// <summary>
    /// Turns handling events into analysis tasks and keeps the objects, tasks and handling
    /// information that the exporters write.
    /// </summary>
    public interface IAnalysisBuilder
    {
        List<HandlingObject> HandlingObjects { get; }
        List<AnalysisTask> AnalysisTasks { get; }
        List<HandlingInformation> HandlingInformations { get; }

        AnalysisTask CreateReachedTask(HandlingObject handlingObj, SideType side, float distance, float time);
        AnalysisTask CreateGrabbedTask(HandlingObject handlingObj, SideType side);
        AnalysisTask CreateMovedTask(HandlingObject handlingObj, SideType side, float distance, float time);
        AnalysisTask CreateReleasedTask(HandlingObject handlingObj, SideType side, float distance);
        AnalysisTask CreatePositionedTask(HandlingObject handlingObj, SideType side, float distance, int HandlingPositionId);
    }
}
