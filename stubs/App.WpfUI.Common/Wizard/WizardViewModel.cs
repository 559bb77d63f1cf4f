// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.WizardViewModel, IWizardViewModel):
// moves through a wizard's steps (no WPF types, so tests can drive it): Back, Next (OnNext, only while IsValid()),
// Finish (FinishStep) and Cancel (the business object's Cancel); every move to a step calls its BeforeShow.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// What a wizard view shows and binds.
    /// </summary>
    public interface IWizardViewModel : INotifyPropertyChanged
    {
        /// <summary>Gets the current step's view model.</summary>
        object CurrentStepViewModel { get; }

        /// <summary>Gets the type of the current step's view.</summary>
        Type CurrentStepViewType { get; }
    }

    /// <summary>
    /// A wizard over a business object and its steps.
    /// </summary>
    /// <typeparam name="T">Type of the business object.</typeparam>
    public class WizardViewModel<T> : IWizardViewModel where T : class, IWizardBusinessObject
    {
        #region Fields

        private readonly List<CompleteStep<T>> _steps = new List<CompleteStep<T>>();
        private readonly RelayCommand _backCommand;
        private readonly RelayCommand _nextCommand;
        private readonly RelayCommand _finishCommand;
        private readonly RelayCommand _cancelCommand;
        private int _currentIndex = -1;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a wizard over the business object; its steps come with <see cref="ProvideSteps"/>.
        /// </summary>
        public WizardViewModel(T businessObject)
        {
            BusinessObject = businessObject;
            CanMoveBackFromLastStep = true;
            _backCommand = new RelayCommand(o => MoveBack(), o => CanMoveBack);
            _nextCommand = new RelayCommand(o => MoveNext(), o => CanMoveNext);
            _finishCommand = new RelayCommand(o => Finish(), o => CanFinish);
            _cancelCommand = new RelayCommand(o => Cancel());
            var notifying = businessObject as INotifyPropertyChanged;
            if (notifying != null)
            {
                // The steps' validity follows the business object (e.g. IsBusy while the instrument works).
                notifying.PropertyChanged += (s, e) => DispatcherHelper.ExecuteInBackground(RaiseCommandStates);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the current step changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>Gets the business object the steps work on.</summary>
        public T BusinessObject { get; private set; }

        /// <summary>Gets or sets whether Back is allowed on the last step (default true).</summary>
        public bool CanMoveBackFromLastStep { get; set; }

        /// <summary>Gets the current step (null before steps are provided).</summary>
        public CompleteStep<T> CurrentStep
        {
            get { return _currentIndex >= 0 ? _steps[_currentIndex] : null; }
        }

        /// <summary>Gets the current step's view model.</summary>
        public object CurrentStepViewModel
        {
            get { return CurrentStep != null ? CurrentStep.ViewModel : null; }
        }

        /// <summary>Gets the type of the current step's view.</summary>
        public Type CurrentStepViewType
        {
            get { return CurrentStep != null ? CurrentStep.ViewType : null; }
        }

        /// <summary>Gets the current step's display name.</summary>
        public string CurrentStepName
        {
            get { return CurrentStep != null && CurrentStep.ViewModel != null ? CurrentStep.ViewModel.DisplayName : null; }
        }

        /// <summary>Gets whether the current step is the last one.</summary>
        public bool IsOnLastStep
        {
            get { return _currentIndex >= 0 && NextIndex() < 0; }
        }

        /// <summary>Gets whether Back is possible.</summary>
        public bool CanMoveBack
        {
            get { return PreviousIndex() >= 0 && (CanMoveBackFromLastStep || !IsOnLastStep); }
        }

        /// <summary>Gets whether Next is possible: a following step exists and the current step is valid.</summary>
        public bool CanMoveNext
        {
            get { return NextIndex() >= 0 && CurrentStep.ViewModel.IsValid(); }
        }

        /// <summary>Gets whether Finish is possible: the last step is shown and valid.</summary>
        public bool CanFinish
        {
            get { return IsOnLastStep && CurrentStep.ViewModel.IsValid(); }
        }

        /// <summary>Gets the command calling <see cref="MoveBack"/>.</summary>
        public ICommand BackCommand
        {
            get { return _backCommand; }
        }

        /// <summary>Gets the command calling <see cref="MoveNext"/>.</summary>
        public ICommand NextCommand
        {
            get { return _nextCommand; }
        }

        /// <summary>Gets the command calling <see cref="Finish"/>.</summary>
        public ICommand FinishCommand
        {
            get { return _finishCommand; }
        }

        /// <summary>Gets the command calling <see cref="Cancel"/>.</summary>
        public ICommand CancelCommand
        {
            get { return _cancelCommand; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gives the wizard its steps and shows the first one.
        /// </summary>
        public void ProvideSteps(List<CompleteStep<T>> steps)
        {
            _steps.Clear();
            _steps.AddRange(steps);
            _currentIndex = -1;
            if (_steps.Count > 0)
            {
                MoveTo(0);
            }
        }

        /// <summary>
        /// Moves to the previous step when <see cref="CanMoveBack"/>.
        /// </summary>
        public void MoveBack()
        {
            if (CanMoveBack)
            {
                MoveTo(PreviousIndex());
            }
        }

        /// <summary>
        /// When <see cref="CanMoveNext"/>: calls the current step's OnNext and moves on.
        /// </summary>
        public void MoveNext()
        {
            if (CanMoveNext)
            {
                CurrentStep.ViewModel.OnNext();
                MoveTo(NextIndex());
            }
        }

        /// <summary>
        /// Finishes the wizard (<see cref="FinishStep"/>) when <see cref="CanFinish"/>.
        /// </summary>
        public void Finish()
        {
            if (CanFinish)
            {
                FinishStep();
            }
        }

        /// <summary>
        /// Cancels the wizard through the business object.
        /// </summary>
        public void Cancel()
        {
            BusinessObject.Cancel();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Does the wizard's work when it finishes; nothing unless overridden.
        /// </summary>
        protected virtual void FinishStep()
        {
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for the named property.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Private Methods

        private void MoveTo(int index)
        {
            _currentIndex = index;
            var step = _steps[index];
            step.Visited = true;
            step.ViewModel.BeforeShow();
            OnPropertyChanged("CurrentStep");
            OnPropertyChanged("CurrentStepViewModel");
            OnPropertyChanged("CurrentStepViewType");
            OnPropertyChanged("CurrentStepName");
            RaiseCommandStates();
        }

        private void RaiseCommandStates()
        {
            _backCommand.RaiseCanExecuteChanged();
            _nextCommand.RaiseCanExecuteChanged();
            _finishCommand.RaiseCanExecuteChanged();
        }

        private int NextIndex()
        {
            return _currentIndex + 1 < _steps.Count ? _currentIndex + 1 : -1;
        }

        private int PreviousIndex()
        {
            return _currentIndex - 1;
        }

        #endregion
    }
}
