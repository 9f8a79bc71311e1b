using System;
using System.Threading.Tasks;
using System.Windows.Input;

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
    public class TaskCommand : ICommand
    {
        private readonly Func<Task> execute;

        public TaskCommand(Func<Task> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public async void Execute(object parameter)
        {
            await execute();
        }
    }
}
