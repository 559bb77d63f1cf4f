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
		private static List<CompleteStep<InstrumentSetupViewModel>> _stepList;
		private WizardViewModel<InstrumentSetupViewModel> _wizModel;
		private InstrumentSetupViewModel _vm;
		private Window _dialogWindow;

		public SetupWizardViewModel(InstrumentSetupViewModel vm, Window oWindow, bool calibrateWizard)
			: base(System.Guid.Empty)
		{
			_vm = vm;
			this.CancelCmd = new RelayCommand(_ => Cancel());
			_dialogWindow = oWindow;

			//setup the wizard viewmodels
			this._vm.CanCancel = true;
			this._vm.CanFinish = false;

			_wizModel = new WizardViewModel<InstrumentSetupViewModel>(this._vm);

			//give the wizard the steps.
			_wizModel.ProvideSteps(CreateSteps(vm, calibrateWizard));
			WizardVM = _wizModel;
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

		private static List<CompleteStep<InstrumentSetupViewModel>> CreateSteps(InstrumentSetupViewModel viewModel, bool calibWizard)
		{
			if (calibWizard)
			{
				CalibrateInstructionsViewModel instruct1vm = new CalibrateInstructionsViewModel(viewModel);
				Wizard.StartCalibrationViewModel starvm = new Wizard.StartCalibrationViewModel(viewModel);
				Wizard.CalibrationResultViewModel stepscanvm = new Wizard.CalibrationResultViewModel(viewModel);
				_stepList = new List<CompleteStep<InstrumentSetupViewModel>>
				{
					new CompleteStep<InstrumentSetupViewModel> { ViewModel = instruct1vm, ViewType = typeof(CalibrateInstructionView), Visited = true }
					, new CompleteStep<InstrumentSetupViewModel> { ViewModel = starvm, ViewType = typeof(StartCalibrationView), Visited = false }
					, new CompleteStep<InstrumentSetupViewModel> { ViewModel = stepscanvm, ViewType = typeof(CalibrationResultView) }
				};
			}
			else
			{
				var instructvm = new AlignInstructionsViewModel(viewModel);
				var scanvm = new AlignSelectPlateViewModel(viewModel);
				var anotherscanvm = new AlignResultViewModel(viewModel);

				_stepList = new List<CompleteStep<InstrumentSetupViewModel>>
				{
					new CompleteStep<InstrumentSetupViewModel> { ViewModel = instructvm, ViewType = typeof(AlignInstructionView), Visited = true }
					, new CompleteStep<InstrumentSetupViewModel> { ViewModel = scanvm, ViewType = typeof(AlignSelectPlateView), Visited = false }
					, new CompleteStep<InstrumentSetupViewModel> { ViewModel = anotherscanvm, ViewType = typeof(AlignResultView) }
				};
			}
			return _stepList;
		}
	}
}
