/// <summary>
/// Lists license transfer roles: standard, borrow server or client, and three move roles.
/// </summary>
public enum CmLicenseTransferType
{
    StandardLicense = 0,
    BorrowServer = 1,
    BorrowClient = 2,
    MoveSender = 3,
    MoveTarget = 4,
    MoveIntermediate = 5
}
