using System;
using System.Windows.Input;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// Runs an action on the calling thread; without a can-execute function it is always enabled.
    /// WPF asks CanExecute again whenever it requeries commands or RefreshCanExecute is called.
    /// </summary>
    public class ActionCommand : ICommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public ActionCommand(Action execute, Func<bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute();
        }

        public void Execute(object parameter)
        {
            execute();
        }

        public void RefreshCanExecute()
        {
            CommandManager.InvalidateRequerySuggested();
        }
    }

    /// <summary>
    /// Runs an action with the command parameter, cast to <typeparamref name="T"/>.
    /// </summary>
    public class ActionCommand<T> : ICommand
    {
        private readonly Action<T> execute;

        public ActionCommand(Action<T> execute)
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

        public void Execute(object parameter)
        {
            execute((T)parameter);
        }
    }
}
