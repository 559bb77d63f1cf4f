// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.ViewModels.ChildWindowViewModelBase):
// view model of a child window shown while IsOpen; Accept closes it and hands the result to the accept callback.
using System;
using System.Windows.Input;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;

namespace Brimerel.MIP.UI.App.WpfUI.Common.ViewModels
{
    /// <summary>
    /// Base of child-window view models with accept and cancel commands.
    /// </summary>
    /// <typeparam name="T">Type of the result handed to the accept callback.</typeparam>
    public class ChildWindowViewModelBase<T> : ViewModelBase
    {
        #region Fields

        private readonly Action<T> _acceptActionCallback;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a child-window view model.
        /// </summary>
        /// <param name="acceptActionCallback">Called with <see cref="Result"/> when the window is accepted.</param>
        /// <param name="viewId">Id of the view the window belongs to.</param>
        public ChildWindowViewModelBase(Action<T> acceptActionCallback, Guid viewId)
            : base(viewId)
        {
            _acceptActionCallback = acceptActionCallback;
            AcceptCommand = new RelayCommand(Accept, o => CanExecuteAcceptCommand());
            CancelCommand = new RelayCommand(Cancel);
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets whether the child window is open (shown).</summary>
        public bool IsOpen
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        /// <summary>Gets or sets the result handed to the accept callback.</summary>
        public T Result
        {
            get { return Get<T>(); }
            set { Set(value); }
        }

        /// <summary>Gets or sets the command accepting the window (<see cref="Accept"/>).</summary>
        public ICommand AcceptCommand { get; set; }

        /// <summary>Gets or sets the command cancelling the window (<see cref="Cancel"/>).</summary>
        public ICommand CancelCommand { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns whether the window can be accepted; true unless overridden.
        /// </summary>
        public virtual bool CanExecuteAcceptCommand()
        {
            return true;
        }

        /// <summary>
        /// Closes the window and calls the accept callback with <see cref="Result"/>
        /// (a parameter of type <typeparamref name="T"/> becomes the result).
        /// </summary>
        public virtual void Accept(object parameter)
        {
            if (parameter is T)
            {
                Result = (T)parameter;
            }
            IsOpen = false;
            _acceptActionCallback?.Invoke(Result);
        }

        /// <summary>
        /// Closes the window without calling the accept callback.
        /// </summary>
        public virtual void Cancel(object parameter)
        {
            IsOpen = false;
        }

        #endregion
    }
}
