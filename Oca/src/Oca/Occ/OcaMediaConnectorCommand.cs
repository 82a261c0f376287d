/*
 * Declares byte-backed enumerations of stream cast modes, connector commands and connector states.
 */
using System.Runtime.CompilerServices;
namespace Oca.Occ
{
namespace DataTypes
{
namespace Network
{
namespace MediaConnection
{
public enum OcaMediaStreamCastMode : byte
{
	None = 0,
	Unicast = 1,
	Multicast = 2
}
}
}
}
}
namespace Oca.Occ
{
namespace DataTypes
{
namespace Network
{
namespace MediaConnector
{
public enum OcaMediaConnectorCommand : byte
{
	None = 0,
	Start = 1,
	Pause = 2
}
public enum OcaMediaConnectorState : byte
{
	/// <summary>
	/// Stopped is 0, so a default-initialised connector state reads as Stopped.
	/// </summary>
	Stopped = 0,
	SettingUp = 1,
	Running = 2,
	Paused = 3,
	Fault = 4
}
}
}
}
}
