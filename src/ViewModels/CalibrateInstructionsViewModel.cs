/*
 * First wizard step of the calibration flow, built by SetupWizardViewModel when calibrateWizard is
 * true. It only supplies the step title from resources and never blocks the wizard, since IsValid
 * always returns true.
 */
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.InstrumentModule.Resources;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels
{
    using InstrumentModule = Brimerel.MIP.UI.InstrumentModule.Resources.InstrumentModule;
    public class CalibrateInstructionsViewModel : WizardStepViewModelBase<InstrumentSetupViewModel>
    {

        #region Constructor

        public CalibrateInstructionsViewModel(InstrumentSetupViewModel businessObject) : base(businessObject)
        {

        }

        #endregion

        #region Public Properties

        public override string DisplayName
        {
            get { return InstrumentModule.SetupLumiCalibrateStep1Title; }
        }

        #endregion

        #region Public Methods

        public override bool IsValid()
        {
            return true;
        }

        #endregion
    }
}
