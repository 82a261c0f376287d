using System.Runtime.CompilerServices;
namespace Oca.Occ
{
namespace DataTypes
{
namespace Network
{
/// <summary>
/// Commands are requests; the resulting condition is reported separately through
/// OcaApplicationNetworkState.
/// </summary>
public enum OcaApplicationNetworkCommand : byte
{
	None = 0,
	Prepare = 1,
	Start = 2,
	Pause = 3,
	Stop = 4,
	Reset = 5
}
public enum OcaApplicationNetworkState : byte
{
	Unknown = 0,
	NotReady = 1,
	Readying = 2,
	Ready = 3,
	Running = 4,
	Paused = 5,
	Stopping = 6,
	Stopped = 7,
	Fault = 8
}
/// <summary>
/// Underlying values are sent as single bytes, so existing numbers must not be renumbered.
/// </summary>
public enum OcaNetworkControlProtocol : byte
{
	None = 0,
	Ocp01 = 1,
	Ocp02 = 2,
	Ocp03 = 3
}
public enum OcaNetworkMediaProtocol : byte
{
	None = 0,
	Av3 = 1,
	AvbTp = 2,
	Dante = 3,
	Cobranet = 4,
	Aes67 = 5,
	SmpteAudio = 6,
	LiveWire = 7,
	/// <summary>
	/// 65 is deliberately separated from the contiguous values so new standard protocols can be
	/// added below it.
	/// </summary>
	ExtensionPoint = 65
}
}
}
}
