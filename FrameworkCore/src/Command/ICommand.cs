/*
 * Runnable commands carrying an owner; menu commands add an enabled flag.
 */
namespace Framework.Core.Command
{
	public interface ICommand
	{
		object Owner {
			get;
			set;
		}

		void Run();
	}

	public interface IMenuCommand : ICommand
	{
		bool IsEnabled {
			get;
			set;
		}
	}
}
