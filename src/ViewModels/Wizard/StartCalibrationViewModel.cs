/*
 * Second calibration step, where a serial number is entered into TempLumiSerial. The step is valid
 * only for an acceptable serial, and OnNext copies that serial to LumiSerial.
 */
using System;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.InstrumentModule.Resources;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels.Wizard
{
    using InstrumentModule = Brimerel.MIP.UI.InstrumentModule.Resources.InstrumentModule;
    public class StartCalibrationViewModel : WizardStepViewModelBase<InstrumentSetupViewModel>
    {
        #region Private Fields

        /// <summary>
        /// Holds the same object as BusinessObject.
        /// </summary>
        private InstrumentSetupViewModel _vm;
             
        #endregion

        #region Constructors

        public StartCalibrationViewModel(InstrumentSetupViewModel businessObject)
            : base(businessObject)
        {
            _vm = businessObject;
        }

        #endregion

        #region Public Properties

        public override string DisplayName
        {
            get { return InstrumentModule.SetupLumiCalibrateStep2Title; }
        }

        #endregion

        #region Public Methods

        public override RouteModifier OnNext()
        {
            if ((null != this._vm) && (null != this._vm.SetupParameters))
            {
                // The entered serial is copied as is, untrimmed, and only when SetupParameters
                // exists.
                this._vm.SetupParameters.SetupModelLumino.LumiSerial = this._vm.SetupParameters.SetupModelLumino.TempLumiSerial;
            }
            return base.OnNext();
        }

        public override bool IsValid()
        {
            bool isValid = false;
            if ((null != this._vm) && (null != this._vm.SetupParameters))
            {
                var tempSerial = _vm.SetupParameters.SetupModelLumino.TempLumiSerial;
                // Rejects null, empty and whitespace-only input; e.g. "  12345678 " trims to
                // "12345678" and passes, while a trimmed value of eight zeros fails.
                if (!string.IsNullOrEmpty(tempSerial) && (!string.IsNullOrEmpty(tempSerial.Trim())))
                {
                    isValid = (!tempSerial.Trim().Equals("00000000"));
                }
            }
            return isValid;
        }

        #endregion
    }
}
