// Stand-in for Microsoft.WindowsAPICodePack.Taskbar, which NuGet does not serve here and which works
// only on Windows. It holds just what SamFirm calls; there is no taskbar button to draw on under Mono,
// so both calls do nothing.
namespace Microsoft.WindowsAPICodePack.Taskbar
{
	public enum TaskbarProgressBarState
	{
		Normal,
		Paused
	}

	public class TaskbarManager
	{
		public static TaskbarManager Instance { get; } = new TaskbarManager();

		public void SetProgressValue(int currentValue, int maximumValue)
		{
		}

		public void SetProgressState(TaskbarProgressBarState state)
		{
		}
	}
}
