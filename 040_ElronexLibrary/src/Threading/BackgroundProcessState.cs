/*
 * The states BackgroundProcess.State reports: no live thread, running, or terminated but still
 * alive.
 */
namespace Elronex.Library.Threading
{
	public enum BackgroundProcessState
	{
		Stopped,
		Running,
		Terminating
	}
}
