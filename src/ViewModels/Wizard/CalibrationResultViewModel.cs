/*
 * Final calibration step: when shown it disables cancel, marks the shared setup model busy and
 * sends the Calibrate command.
 */
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.InstrumentModule.Resources;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels.Wizard
{
    using InstrumentModule = Brimerel.MIP.UI.InstrumentModule.Resources.InstrumentModule;
    public class CalibrationResultViewModel : WizardStepViewModelBase<InstrumentSetupViewModel>
    {

        #region Constructors

        public CalibrationResultViewModel(InstrumentSetupViewModel businessObject) : base(businessObject)
        {

        }

        #endregion

        #region Public Properties

        public override string DisplayName
        {
            get { return InstrumentModule.SetupLumiCalibrateStep3Title; }
        }

        #endregion

        #region Public Methods

        public override bool IsValid()
        {
            // Invalid for as long as IsBusy stays set, which BeforeShow does right before the
            // command, so the step waits on whatever clears the flag.
            return !BusinessObject.IsBusy;
        }

        public override void BeforeShow()
        {
            BusinessObject.CanCancel = false;
            BusinessObject.IsBusy = true;
            BusinessObject.SendInstrumentCmd(InstrumentAsyncProcedures.Calibrate);
        }

        #endregion

    }
}
