// Stand-in for Prism's DelegateCommand, written from its callers.
namespace Prism.Commands
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// A command that runs an action with its parameter.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;

        /// <summary>
        /// Creates the command over <paramref name="execute"/>.
        /// </summary>
        public DelegateCommand(Action<T> execute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        /// <inheritdoc/>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        /// <inheritdoc/>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Runs the action with <paramref name="parameter"/>.
        /// </summary>
        public void Execute(T parameter)
        {
            _execute(parameter);
        }

        void ICommand.Execute(object parameter)
        {
            Execute(parameter == null ? default(T) : (T)parameter);
        }
    }
}
