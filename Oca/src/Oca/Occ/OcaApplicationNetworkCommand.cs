/*
 * Declares byte-backed enumerations of network commands and network states, each defaulting to its
 * zero member, None or Unknown.
 */
using System.Runtime.CompilerServices;
namespace Oca.Occ
{
namespace DataTypes
{
namespace Network
{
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
}
}
}
