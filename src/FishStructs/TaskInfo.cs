/*
 * Describes one task: its id, status, a completion value stored as a string, and remaining_time.
 */
namespace FishStructs
{
	public class TaskInfo
	{
		public uint task_id;

		public uint status;

		public string complete_value;

		public uint remaining_time;
	}
}
