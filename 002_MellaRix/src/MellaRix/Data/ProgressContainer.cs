/*
 * Plain holder for one progress update: a percentage and two status lines. The parameterless
 * constructor starts at zero with empty texts.
 */
namespace MellaRix.Data
{
    public class ProgressContainer
    {
        public float Percent;
        public string StatusTopline;
        public string StatusSubline;
        
        public ProgressContainer()
        {
            Percent = 0f;
            StatusTopline = "";
            StatusSubline = "";
        }
        
        public ProgressContainer(float percent, string statusTopline, string statusSubline)
        {
            Percent = percent;
            StatusTopline = statusTopline;
            StatusSubline = statusSubline;
        }
    }
}
