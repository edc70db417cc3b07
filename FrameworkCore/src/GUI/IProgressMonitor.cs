/*
 * Reports task progress in steps, with reset, completion, a cancel flag and a task name.
 */
namespace Framework.Core.GUI {
	public interface IProgressMonitor
	{
		void BeginTask(string taskName, int totalStepsCount);
		void Reset(int totalStepsCount);
		void Worked(int stepCount);
		void Done();
		bool Canceled {get; set;}
		string TaskName {get;set;}
	}

}
