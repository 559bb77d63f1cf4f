/*
 * Second alignment step, where a plate type is chosen; it only reports whether that choice exists.
 */
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.InstrumentModule.Resources;
using Brimerel.MIP.UI.InstrumentModule.Views.Wizard;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels.Wizard
{
    using InstrumentModule = Brimerel.MIP.UI.InstrumentModule.Resources.InstrumentModule;
    public class AlignSelectPlateViewModel : WizardStepViewModelBase<InstrumentSetupViewModel>
    {
        #region Constructors

        public AlignSelectPlateViewModel(InstrumentSetupViewModel businessObject) : base(businessObject)
        {

        }

        #endregion

        #region Public Properties

        public override string DisplayName
        {
            get { return InstrumentModule.SetupLumiAlignStep2Title; }
        }
        
        #endregion

        #region Public Methods

        public override bool IsValid()
        {
            // Valid only when the business object, its SetupParameters and SelectedPlateType are
            // all non-null; each is checked in turn, so a missing parent returns false instead of
            // throwing.
            if (null != BusinessObject && null != BusinessObject.SetupParameters && null != BusinessObject.SetupParameters.SelectedPlateType)
            {
                return true;
            }

            return false;
        }

        #endregion

    }
}
