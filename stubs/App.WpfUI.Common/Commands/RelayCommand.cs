// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.Commands.RelayCommand):
// an ICommand over an execute action and an optional can-execute predicate.
using System;
using System.Windows.Input;

namespace Brimerel.MIP.UI.App.WpfUI.Common.Commands
{
    /// <summary>
    /// Command that runs a delegate; <see cref="CanExecuteChanged"/> is raised by <see cref="RaiseCanExecuteChanged"/>
    /// and, where WPF runs, whenever WPF re-queries its commands.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Fields

        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;
        private EventHandler _canExecuteChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a command that can always execute.
        /// </summary>
        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Initializes a command that can execute while <paramref name="canExecute"/> says so.
        /// </summary>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the result of <see cref="CanExecute"/> may have changed.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                _canExecuteChanged += value;
                WpfBridge.RequerySuggested(value, true);
            }
            remove
            {
                _canExecuteChanged -= value;
                WpfBridge.RequerySuggested(value, false);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns whether the command can execute with the parameter.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        /// <summary>
        /// Executes the command with the parameter.
        /// </summary>
        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        /// <summary>
        /// Raises <see cref="CanExecuteChanged"/>.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            _canExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
