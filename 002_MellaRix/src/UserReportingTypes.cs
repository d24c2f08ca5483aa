/// <summary>
/// Names the user-reporting platform kinds and the four report states, starting from Idle.
/// </summary>
[System.Serializable]
public enum UserReportingPlatformType
{
    Default = 0,
    Async = 1
}

public enum UserReportingState
{
    Idle = 0,
    CreatingUserReport = 1,
    ShowingForm = 2,
    SubmittingForm = 3
}
