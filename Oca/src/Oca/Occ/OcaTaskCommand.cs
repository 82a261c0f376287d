/*
 * Declares byte-backed enumerations of task commands, task-manager states and task states. In
 * each, 0 (None) is what an uninitialised value holds.
 */
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
namespace Oca.Occ
{
namespace DataTypes
{
namespace Task
{
public enum OcaTaskCommand : byte
{
	None = 0,
	Prepare = 1,
	Enable = 2,
	Start = 3,
	Stop = 4,
	Abort = 5,
	Disable = 6,
	Clear = 7
}
public enum OcaTaskManagerState : byte
{
	None = 0,
	Enabled = 1,
	Disabled = 2
}
public enum OcaTaskState : byte
{
	None = 0,
	NotPrepared = 1,
	Disabled = 2,
	Enabled = 3,
	Running = 4,
	Completed = 5,
	Failed = 6,
	Stopped = 7,
	Aborted = 8
}
}
}
}
