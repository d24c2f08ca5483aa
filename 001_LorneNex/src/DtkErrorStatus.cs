/*
 * Defines the status codes that the interfaces below report, for example through
 * IDtk_Body.GetBodyStatus. Zero is the only no-error value. The other codes fall into numeric
 * bands by subject: general faults below zero, and topology and per-format read or write problems
 * in the positive hundreds and thousands. Members are not listed in numeric order, and no two
 * share a value, so a raw integer matches at most one name.
 */
namespace LorneNex
{
	/// <summary>
	/// Because this is a C# enum, casting any int gives a DtkErrorStatus even when no member has
	/// that value, so check Enum.IsDefined before relying on a name.
	/// </summary>
	public enum DtkErrorStatus {
		/// <summary>
		/// This warning is listed first but has one of the largest values, so a member's place in
		/// the list says nothing about its size.
		/// </summary>
		dtkWarningUuidMismatch = 30000,
		/// <summary>
		/// General faults run from -1000 down to -1013, one step per member.
		/// </summary>
		dtkErrorTypeNotsupported = -1000,
		dtkErrorUnspecified = -1001,
		dtkErrorCannotCompute = -1002,
		dtkErrorNullPointer = -1003,
		dtkErrorOnlyOneOuterSupported = -1004,
		dtkErrorOutOfRange = -1005,
		dtkErrorNotYetImplemented = -1006,
		dtkErrorNotProcessed = -1007,
		dtkErrorObsoleteFunction = -1008,
		dtkErrorAttributeNotFound = -1009,
		/// <summary>
		/// The sign does not separate errors from warnings: this warning and
		/// dtkWarningNoEntitiesWritten are negative, while dtkErrorUserBreak is positive.
		/// </summary>
		dtkWarningInvalidArgument = -1010,
		dtkErrorInvalidComponent = -1011,
		dtkErrorInvalidNode = -1012,
		dtkErrorOutOfTime = -1013,
		/// <summary>
		/// A second negative band runs from -37 up to -1 with gaps; for example, no member lies
		/// between -22 and -15.
		/// </summary>
		dtkErrorInvalidClientCode = -37,
		dtkErrorUnavailableWriter = -36,
		dtkErrorComponentAlreadyLoaded = -35,
		dtkErrorEmptyFile = -34,
		dtkErrorCorruptedEntity = -33,
		dtkWarningNoEntitiesWritten = -32,
		dtkErrorCorruptedFile = -31,
		dtkErrorUnknownFileType = -30,
		dtkErrorUnavailableReader = -29,
		dtkErrorFileNotExist = -28,
		dtkErrorVersionNotSupported = -27,
		dtkErrorAPINotStarted = -26,
		dtkErrorAPIAlreadyStarted = -25,
		dtkErrorLibraryVersion = -24,
		dtkErrorOpenOutputFile = -23,
		dtkErrorOpenInputFile = -22,
		dtkErrorSchemaNotFound = -15,
		dtkErrorOpenConfigFile = -13,
		dtkErrorOutputFile = -6,
		dtkErrorInputFile = -5,
		dtkErrorLicence = -4,
		dtkErrorOpenFiles = -2,
		dtkErrorAllocation = -1,
		/// <summary>
		/// Compare results against this member rather than testing for a negative value, because
		/// positive codes also report problems.
		/// </summary>
		dtkNoError = 0,
		dtkErrorUserBreak = 1,
		/// <summary>
		/// Topology codes fill 200 to 218 with no gaps.
		/// </summary>
		dtkTopologyErrorUnknown = 200,
		dtkErrorTopologyUnread = 201,
		dtkWarningNonManifoldTopology = 202,
		dtkWarningTopologyIncomplete = 203,
		dtkTopologyLoopIsVertex = 204,
		dtkTopologyBodyIsOpen = 205,
		dtkTopologyBodyIsClosed = 206,
		dtkTopologyFaceIsWire = 207,
		dtkTopologyFaceAsSeveralOuter = 208,
		dtkTopologyInvalidId = 209,
		dtkTopologyFaceHasNo3DGeom = 210,
		dtkTopologyBodyIsEmpty = 211,
		dtkTopologyFaceIsUnbounded = 212,
		dtkTopologyShellHasNoFaces = 213,
		dtkTopologyFaceHasNoUVGeom = 214,
		dtkTopologyFaceHasNoSurface = 215,
		dtkWarningDegeneratePoint = 216,
		dtkTopologyBodyHasClosedandOpenShell = 217,
		dtkTopologyFaceHasOpenTrimBoundary = 218,
		dtkCatiaV4_3dReadErrorUnknown = 1000,
		dtkCatiaV4_3dReadErrorFileInvalid = 1001,
		dtkCatiaV4_3dReadErrorNoModel = 1002,
		dtkCatiaV4_3dReadErrorIncompleteFile = 1003,
		dtkCatiaV4_3dReadErrorInventory = 1004,
		dtkCatiaV4_3dReadBadEntityNumber = 1005,
		dtkCatiaV4_3dReadErrorDataEntity = 1006,
		dtkCatiaV4_3dReadUVCurveInternalDegenered = 1007,
		dtkCatiaV5_3dReadErrorUnknown = 2000,
		dtkCatiaV5_3dReadErrorFileInvalid = 2001,
		dtkCatiaV5_3dReadErrorWrongId = 2002,
		dtkCatiaV5_3dReadErrorEmptyBlock = 2003,
		dtkCatiaV5_3dReadErrorInvalidBlock = 2004,
		dtkCatiaV5_3dReadErrorReadingVisibilityBlock = 2005,
		dtkCatiaV5_3dReadErrorReadingGeometricalBlock = 2006,
		dtkCatiaV5_3dReadErrorReadingSpecBlock = 2007,
		dtkCatiaV5_3dReadErrorInvalidContext = 2008,
		dtkCatiaV5_3dReadWarningRelaseUnderR7 = 2051,
		dtkCatiaV5_3dReadFdtErrorUnknown = 2100,
		dtkCatiaV5_2dReadErrorUnknown = 2200,
		dtkCgrReadErrorUnknown = 2300,
		dtkCgrReadingError = 2301,
		dtkCgrColorNotFound = 2302,
		dtkCgrBlocEmpty = 2303,
		dtkCatiaV5_3dWriteTooMuchEntities = 2400,
		dtkCatiaV5_3dWriteNoEntities = 2401,
		dtkInventor_3dReadErrorUnknown = 3000,
		dtkInventor_3dReadErrorFileInvalid = 3001,
		dtkInventor_3dReadErrorFileVersion = 3002,
		dtkInventor_3dIAssembly = 3003,
		dtkIgesReadErrorUnknown = 3300,
		dtkIgesReadingError = 3301,
		dtkAcisReadingError = 3302,
		dtkTessellationWarnigEmptyData = 4000,
		dtkTessellationNotStarted = 4001,
		dtkUg3dReadErrorUnknown = 10000,
		dtkUg3dReadErrorFileCorrupt = 10922,
		dtkXmt3dReadErrorUnknown = 11000,
		dtkXmt3dReadErrorFileCorrupt = 11922,
		dtkSe3dReadErrorUnknown = 12000,
		dtkSe3dReadErrorFileCorrupt = 12922,
		dtkSw3dReadErrorUnknown = 13000,
		dtkSw3dReadErrorFileCorrupt = 13922,
		/// <summary>
		/// These three codes lie in the 10000 band next to dtkUg3dReadErrorUnknown, although they
		/// are listed after the 13000 codes.
		/// </summary>
		dtkSw3dReadErrorMissingConfiguration = 10001,
		dtkSw3dReadWarningFlexibleConfiguration = 10002,
		dtkSw3dReadWarningMissingXml = 10003,
		dtkCatiaV6_3dReadErrorFileInvalid = 20000,
		dtkCatiaV6_3dErrorCreateSimLink = 20001,
		dtkPlmXml3dReadErrorFileInvalid = 40000,
		dtkSe2dReadWarningOnlyEmfAvailable = 15000,
		dtkPdf3dWriteUnavailablePointingNode = 45000,
		dtkPdf3dWriteUnavailablePointedNode = 45001,
		dtkDwgWriteHiddenEntity = 46000,
		dtkDwgWriteEmptyBody = 46001,
	}
}
