/*
 * Declares factory methods for background processes that run an action, with overloads adding the
 * isInfinite and allowAsyncTermination flags, and for background timers with an optional interval
 * and active state.
 */
namespace Elronex.Library.Threading
{
	public interface IBackgroundFactory
	{
		IBackgroundProcess CreateBackgroundAction(System.Action processAction);
		IBackgroundProcess CreateBackgroundAction(System.Action processAction, bool isInfinite);
		IBackgroundProcess CreateBackgroundAction(System.Action processAction, bool isInfinite, bool allowAsyncTermination);
		IBackgroundTimer CreateBackgroundTimer();
		IBackgroundTimer CreateBackgroundTimer(int intervalInMilliseconds, bool isActive);
	}
}
