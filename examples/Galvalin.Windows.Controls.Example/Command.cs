using System;
using System.Windows.Input;

namespace Galvalin.Windows.Controls.Example
{
    /// <summary>
    /// Runs the given action; every command of the example is one.
    /// </summary>
    public class Command : ICommand
    {
        private readonly Action<object> execute;

        public Command(Action<object> execute)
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
            execute(parameter);
        }
    }
}
