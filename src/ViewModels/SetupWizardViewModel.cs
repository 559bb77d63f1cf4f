/*
 * Hosts the instrument setup wizard in a dialog window and chooses between a three-step
 * calibration flow and a three-step alignment flow. The constructor sets the shared
 * InstrumentSetupViewModel to cancellable but not finishable, builds the steps through
 * CreateSteps, and exposes the resulting WizardViewModel through the WizardVM dependency property
 * for binding. Finish and Cancel both clear IsBusy on that shared model and then close the dialog;
 * Finish also stamps the alignment date when alignment succeeded.
 */
using System.Collections.Generic;
using System.Windows;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using Brimerel.MIP.UI.App.WpfUI.Common.Controls;
using Brimerel.MIP.UI.InstrumentModule.ViewModels.Wizard;
using Brimerel.MIP.UI.InstrumentModule.Views.Wizard;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels
{
	public class SetupWizardViewModel : DependencyObjectViewModelBase
	{
		public static readonly DependencyProperty WizardVMProperty = DependencyProperty.Register("WizardVM", typeof(IWizardViewModel), typeof(SetupWizardView));
		/// <summary>
		/// Static, so every instance shares it and each CreateSteps call replaces the list left by
		/// the previous wizard.
		/// </summary>
		private static List<CompleteStep<InstrumentSetupViewModel>> _stepList;
		private WizardViewModel<InstrumentSetupViewModel> _wizardViewModel;
		private InstrumentSetupViewModel _vm;
		private Window _dialogWindow;

		public SetupWizardViewModel(InstrumentSetupViewModel vm, Window dialogWindow, bool calibrateWizard)
			: base(System.Guid.Empty)
		{
			_vm = vm;
			this.CancelCmd = new RelayCommand(_ => Cancel());
			_dialogWindow = dialogWindow;

			//setup the wizard viewmodels
			this._vm.CanCancel = true;
			this._vm.CanFinish = false;

			// The wizard and every step receive the same _vm, so flags such as IsBusy and
			// CanCancel set by one step are seen by all.
			_wizardViewModel = new WizardViewModel<InstrumentSetupViewModel>(this._vm);

			//give the wizard the steps.
			_wizardViewModel.ProvideSteps(CreateSteps(vm, calibrateWizard));
			WizardVM = _wizardViewModel;
		}

		public RelayCommand CancelCmd { get; private set; }

		public IWizardViewModel WizardVM
		{
			get { return (IWizardViewModel)GetValue(WizardVMProperty); }
			set { SetValue(WizardVMProperty, value); }
		}

		public void Finish(InstrumentsViewModel vm)
		{
			if (null != _vm)
			{
				// Update Alignment Date
				if (_vm.SetupParameters != null && _vm.SetupParameters.SetupModelLumino.LumiAlignmentResult == Models.AliCaliResult.Succeeded)
				{
					// Runs only when SetupParameters exists and the alignment result is Succeeded;
					// the date is the local time at finish.
					_vm.SetupParameters.SetupModelLumino.LumiAlignDate = System.DateTime.Now;
				}

				{
					_vm.IsBusy = false;
				}
			}
			this.Close();
		}
		
		public override void Close()
		{
			// Without a dialog window, Close does nothing.
			if (null != _dialogWindow)
			{
				_dialogWindow.Close();
			}
		}

		public void Cancel()
		{
			if (null != this._vm)
			{
				this._vm.IsBusy = false;
			}
			this.Close();
		}

		private static List<CompleteStep<InstrumentSetupViewModel>> CreateSteps(InstrumentSetupViewModel viewModel, bool calibrateWizard)
		{
			// Either flow marks only its first step as visited; the third step keeps the default
			// value of Visited.
			if (calibrateWizard)
			{
				CalibrateInstructionsViewModel calibrateInstructionsViewModel = new CalibrateInstructionsViewModel(viewModel);
				Wizard.StartCalibrationViewModel startCalibrationViewModel = new Wizard.StartCalibrationViewModel(viewModel);
				Wizard.CalibrationResultViewModel calibrationResultViewModel = new Wizard.CalibrationResultViewModel(viewModel);
				_stepList = new List<CompleteStep<InstrumentSetupViewModel>>
				{
					new CompleteStep<InstrumentSetupViewModel> { ViewModel = calibrateInstructionsViewModel, ViewType = typeof(CalibrateInstructionView), Visited = true }
					, new CompleteStep<InstrumentSetupViewModel> { ViewModel = startCalibrationViewModel, ViewType = typeof(StartCalibrationView), Visited = false }
					, new CompleteStep<InstrumentSetupViewModel> { ViewModel = calibrationResultViewModel, ViewType = typeof(CalibrationResultView) }
				};
			}
			else
			{
				var alignInstructionsViewModel = new AlignInstructionsViewModel(viewModel);
				var alignSelectPlateViewModel = new AlignSelectPlateViewModel(viewModel);
				var alignResultViewModel = new AlignResultViewModel(viewModel);

				_stepList = new List<CompleteStep<InstrumentSetupViewModel>>
				{
					new CompleteStep<InstrumentSetupViewModel> { ViewModel = alignInstructionsViewModel, ViewType = typeof(AlignInstructionView), Visited = true }
					, new CompleteStep<InstrumentSetupViewModel> { ViewModel = alignSelectPlateViewModel, ViewType = typeof(AlignSelectPlateView), Visited = false }
					, new CompleteStep<InstrumentSetupViewModel> { ViewModel = alignResultViewModel, ViewType = typeof(AlignResultView) }
				};
			}
			// The returned list is the same object now held in the static field.
			return _stepList;
		}
	}
}
