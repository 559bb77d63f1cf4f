/*
 * Final step of the alignment flow: when shown it starts alignment and a plate scan on the shared
 * setup model, and it stays invalid while that model is busy.
 */
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.InstrumentModule.Resources;
using Brimerel.MIP.UI.InstrumentModule.Models;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels.Wizard
{
    using InstrumentModule = Brimerel.MIP.UI.InstrumentModule.Resources.InstrumentModule;
    public class AlignResultViewModel : WizardStepViewModelBase<InstrumentSetupViewModel>
    {

        #region Constructors

        public AlignResultViewModel(InstrumentSetupViewModel businessObject) : base(businessObject)
        {

        }

        #endregion

        #region Public Properties

        public override string DisplayName
        {
            get { return InstrumentModule.SetupLumiAlignStep3Title; }
        }

        #endregion

        #region Public Methods

        public override bool IsValid()
        {
            // Stays false until something else clears IsBusy, which BeforeShow has just set.
            return !BusinessObject.IsBusy;
        }

        public override void BeforeShow()
        {
            // Cancel is disabled and both results are reset to InProgress before any command is
            // sent; Align is sent before Scan.
            BusinessObject.CanCancel = false;
            BusinessObject.IsBusy = true;
            BusinessObject.SetupParameters.SetupModelLumino.LumiAlignmentResult = AliCaliResult.InProgress;
            BusinessObject.SetupParameters.SetupModelLumino.LumiCalibrationResult = AliCaliResult.InProgress;
            BusinessObject.SendInstrumentCmd(InstrumentAsyncProcedures.Align);
            //scan the plate!
            BusinessObject.SendInstrumentCmd(InstrumentAsyncProcedures.Scan);
        }

        #endregion

    }
}
