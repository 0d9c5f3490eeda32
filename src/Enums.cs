/// <summary>
/// Option sets for cloud region, connection, login, matchmaking, logging, targets and syncing, each
/// with fixed numbers.
/// </summary>
public enum CloudServerRegion
{
	EU = 0,
	US = 1,
	Asia = 2,
	Japan = 3
}

public enum ConnectionState
{
	Disconnected = 0,
	Connecting = 1,
	Connected = 2,
	Disconnecting = 3,
	InitializingApplication = 4
}

/// <summary>
/// Stored as a byte, so None takes 255, the top byte value, well away from the low numbers.
/// </summary>
public enum CustomAuthenticationType : byte
{
	Custom = 0,
	Steam = 1,
	Facebook = 2,
	None = 255
}

internal enum JoinType
{
	CreateGame = 0,
	JoinGame = 1,
	JoinRandomGame = 2
}

public enum MatchmakingMode : byte
{
	FillRoom = 0,
	SerialMatching = 1,
	RandomMatching = 2
}

/// <summary>
/// This enum and the next one number their choices in sequence, so each value is a single choice
/// and not a flag that can be combined.
/// </summary>
public enum OnSerializeRigidBody
{
	OnlyVelocity = 0,
	OnlyAngularVelocity = 1,
	All = 2
}

public enum OnSerializeTransform
{
	OnlyPosition = 0,
	OnlyRotation = 1,
	OnlyScale = 2,
	PositionAndRotation = 3,
	All = 4
}

public enum PhotonLogLevel
{
	ErrorsOnly = 0,
	Informational = 1,
	Full = 2
}

public enum PhotonTargets
{
	All = 0,
	Others = 1,
	MasterClient = 2,
	AllBuffered = 3,
	OthersBuffered = 4
}

public enum ViewSynchronization
{
	Off = 0,
	ReliableDeltaCompressed = 1,
	Unreliable = 2
}
