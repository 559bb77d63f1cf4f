/*
 * First step of the alignment flow. Before it is shown it marks the shared setup model busy and
 * sends the PlateOut command; IsValid always returns true.
 */
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.InstrumentModule.Resources;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels.Wizard
{
    using InstrumentModule = Brimerel.MIP.UI.InstrumentModule.Resources.InstrumentModule;
    public class AlignInstructionsViewModel : WizardStepViewModelBase<InstrumentSetupViewModel>
    {
        #region Constructors

        public AlignInstructionsViewModel(InstrumentSetupViewModel businessObject) : base(businessObject)
        {

        }

        #endregion

        #region Public Properties

        public override string DisplayName
        {
            get { return InstrumentModule.SetupLumiAlignStep1Title; }
        }

        #endregion

        #region Public Methods

        public override bool IsValid()
        {
            return true;
        }

        public override void BeforeShow()
        {
            // Busy is raised before sending, and the alignment result step later checks the same
            // flag in IsValid.
            BusinessObject.IsBusy = true;
            BusinessObject.SendInstrumentCmd(InstrumentAsyncProcedures.PlateOut);
        }

        #endregion



    }
}
