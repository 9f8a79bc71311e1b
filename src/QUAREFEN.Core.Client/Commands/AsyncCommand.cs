using System;
using System.Threading.Tasks;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// Runs an action on a worker task, so the UI stays responsive while it works.
    /// </summary>
    public class AsyncCommand : ActionCommand
    {
        public AsyncCommand(Action execute, Func<bool> canExecute = null)
            : base(() => Task.Run(execute), canExecute)
        {
        }

        public void RefreshCanExecuteChanged()
        {
            RefreshCanExecute();
        }
    }

    /// <summary>
    /// Starts an asynchronous method and awaits it on the calling thread.
    /// </summary>
    public class TaskCommand : ActionCommand
    {
        public TaskCommand(Func<Task> execute)
            : base(async () => await execute())
        {
        }
    }
}
