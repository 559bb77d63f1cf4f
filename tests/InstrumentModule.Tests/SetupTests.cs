// Tests of the instrument setup's rules that Mono reaches: SetupModel's per-product defaults, the
// general values kept within those limits, the dispenser settings' validation and change detection, the calibration
// and alignment wizard steps' checks. Opening the setup itself cannot run under Mono: SetupModel.InitializeDevice
// creates FilterContainerWizardViewModel, whose DialogWindow field (a WPF window) keeps that class from loading.
using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.Simulation;
using Brimerel.MIP.UI.InstrumentModule.Models;
using Brimerel.MIP.UI.InstrumentModule.ViewModels;
using Brimerel.MIP.UI.InstrumentModule.ViewModels.Wizard;
using Xunit;
using Varioskan = Brimerel.MIP.Reader.VarioskanFlash.Domain;

// The setup models' change tracker (SetupBase) is shared by all of them: no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brimerel.MIP.UI.InstrumentModule.Tests
{
    public class SetupTests
    {
        #region Tests

        [Fact]
        public void SetupModelTakesEachProductsLimits()
        {
            var factory = new SimulatedFacadeFactory();
            var settings = factory.GetSettingsFacade(string.Empty);
            // The default store holds the five instruments listed below, in this order.
            var setups = factory.Store.Instruments.Select(i => new SetupModel(new InstrumentModel { Instrument = i.Instrument }, settings)).ToList();

            // Varioskan Flash, Varioskan LUX (LAT), Multiskan FC, Multiskan GO, Fluoroskan FL (AscentBase protocol).
            Assert.Equal(new[] { 45, 45, 50, 45, 45 }, setups.Select(s => s.SetupModelGeneral.TempHighLimit));
            Assert.All(setups, s => Assert.Equal(10, s.SetupModelGeneral.TempLowLimit));
            Assert.Equal(new[] { 20.0m, 15.0m, 20.0m, 20.0m, 20.0m }, setups.Select(s => s.SetupModelGeneral.CarbonDioxideHighLimit));
            Assert.Equal(new[] { false, true, false, false, false }, setups.Select(s => s.SetupModelLumino.IsLatModule));
            Assert.All(setups, s => Assert.True(s.SetupModelGeneral.HasGeneral && s.SetupModelReport.HasReports));
        }

        [Fact]
        public void GeneralValuesOutsideTheirLimitsAreKeptWithinThem()
        {
            var factory = new SimulatedFacadeFactory();
            // This is the Varioskan LUX, whose limits are 45 °C for temperature and 15.0 for
            // carbon dioxide.
            var lux = new SetupModel(new InstrumentModel { Instrument = factory.Store.Find("3020-0107").Instrument }, factory.GetSettingsFacade(string.Empty));
            var general = lux.SetupModelGeneral;

            general.Temperature = 80;
            general.TargetCarbonDioxideLevel = 18.5m;
            general.TargetOxygenLevel = 0.5m;
            general.PowerDelay = 90;
            // Each value is held at its nearest limit: 80 becomes 45, 18.5 becomes 15.0, 0.5
            // becomes 1.0, and 90 becomes 60.
            Assert.Equal(new[] { 45m, 15.0m, 1.0m, 60m }, new[] { (decimal)general.Temperature, general.TargetCarbonDioxideLevel, general.TargetOxygenLevel, general.PowerDelay });

            // Values below the limit are raised as well: 5 becomes the low limit of 10.
            general.Temperature = 5;
            Assert.Equal(10, general.Temperature);
            // A value within the limits is kept as set, fraction included.
            general.Temperature = 37.5;
            Assert.Equal(37.5, general.Temperature);
        }

        [Fact]
        public void PullBackVolumeOutsideTheSyringesVolumesIsAValidationError()
        {
            var dispenser = Dispenser();
            var changed = new List<string>();
            dispenser.ErrorsChanged += (s, e) => changed.Add(e.PropertyName);

            // 40 µl is offered for the 5000 µl syringe only.
            dispenser.PullBackVolume = new ComboMember { Id = 3, ValueUInt = 40 };
            Assert.True(dispenser.HasErrors);
            // Errors are keyed by the property name as a string.
            Assert.Equal(new[] { Resources.InstrumentModule.ValidationErrorGeneral }, dispenser.GetErrors("PullBackVolume").Cast<string>());
            Assert.Contains("PullBackVolume", changed);

            // What a combo box sets while its item list is refilled.
            dispenser.PullBackVolume = null;
            // A null selection counts as an error, not as a missing value.
            Assert.True(dispenser.HasErrors);

            // The last volume offered for the 1000 µl syringe is valid.
            dispenser.PullBackVolume = dispenser.PullBackVolumeSource.Last();
            Assert.False(dispenser.HasErrors);
        }

        [Fact]
        public void ChangingTheSyringeOffersItsPullBackVolumesAndMarksTheDispenserChanged()
        {
            var dispenser = Dispenser();
            // The clone taken before any change is the baseline that Equals compares against.
            var original = (SetupDispenserParameters)dispenser.Clone();
            Assert.True(original.Equals(dispenser));
            // Reset clears what the setup marked on the shared tracker, so IsDirty below reflects
            // only the syringe change.
            dispenser.Instance.Reset();

            // Choosing 5000 µl refills the pull-back list to 0, 10, 20 and 40 and selects 20.
            dispenser.SyringeSize = dispenser.SyringeSizeSource.Single(s => s.ValueUInt == 5000);

            Assert.Equal(new uint[] { 0, 10, 20, 40 }, dispenser.PullBackVolumeSource.Select(v => v.ValueUInt));
            Assert.Equal(20u, dispenser.PullBackVolume.ValueUInt);
            Assert.False(dispenser.HasErrors);
            Assert.True(dispenser.Instance.IsDirty);

            // SendInstrumentCmd(DispenserUpdate) sends the dispensers that differ from their clone taken on opening.
            Assert.False(original.Equals(dispenser));
            // The clone kept its own values, so it is a separate copy.
            Assert.Equal(new uint[] { 1000, 10 }, new[] { original.SyringeSize.ValueUInt, original.PullBackVolume.ValueUInt });

            // Combo members compare alike both ways: one with a text differs from one without.
            var plain = new ComboMember { Id = 1, ValueUInt = 10 };
            var text = new ComboMember { Id = 1, ValueUInt = 10, ValueStr = "10 µl" };
            Assert.False(plain.Equals(text));
            Assert.False(text.Equals(plain));
        }

        [Fact]
        public void WizardStepsGoOnOnlyWithARealSerialOrAChosenPlate()
        {
            var factory = new SimulatedFacadeFactory();
            var instrument = factory.Store.Find("3001-0451").Instrument;
            var setup = new InstrumentSetupViewModel
            {
                SetupParameters = new SetupModel(new InstrumentModel { Instrument = instrument }, factory.GetSettingsFacade(string.Empty))
            };
            var lumino = setup.SetupParameters.SetupModelLumino;
            // This is the current serial; the step must replace it with the one typed in.
            lumino.LumiSerial = "L2041-17";

            var start = new StartCalibrationViewModel(setup);
            // A blank serial is refused, and so is one of only zeros, even when padded with
            // spaces.
            foreach (var serial in new[] { "  ", " 00000000 " })
            {
                lumino.TempLumiSerial = serial;
                Assert.False(start.IsValid());
            }

            lumino.TempLumiSerial = "L2077-05";
            Assert.True(start.IsValid());
            // OnNext copies the typed serial into LumiSerial.
            start.OnNext();
            Assert.Equal("L2077-05", lumino.LumiSerial);

            var plate = new AlignSelectPlateViewModel(setup);
            Assert.False(plate.IsValid());
            var template = DefaultInstruments.CreatePlateTemplates()[0];
            setup.SetupParameters.SelectedPlateType = template;
            // A null selection, as a combo box sets while it is refilled, keeps the chosen
            // template.
            setup.SetupParameters.SelectedPlateType = null;
            Assert.Same(template, setup.SetupParameters.SelectedPlateType);
            Assert.True(plate.IsValid());

            var result = new CalibrationResultViewModel(setup);
            // The result step cannot go on while the setup is busy.
            setup.IsBusy = true;
            Assert.False(result.IsValid());
            setup.IsBusy = false;
            Assert.True(result.IsValid());
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Dispenser 1 of the Varioskan Flash (1000 µl syringe, 0.4 mm tip, 10 µl pull-back) set up as
        /// SetupModel.CreateVarioskanParameters sets it up, with change tracking on afterwards.
        /// </summary>
        private static SetupDispenserParameters Dispenser()
        {
            var capability = new Varioskan.InstrumentCapability(new SimulatedFacadeFactory().Store.Find("3001-0451").Instrument);
            var sources = new SetupModelDispenser();
            var dispenser = new SetupDispenserParameters(capability) { Dispenser = 1 };
            // Tracking is off while the initial values are set, so they do not count as changes.
            dispenser.Instance.IsTracking = false;
            // The sources are filled before the values are chosen, because a selection must be one
            // of the offered items to pass validation.
            sources.GetSyringeSizeSource(capability).ToList().ForEach(dispenser.SyringeSizeSource.Add);
            // The 1000 passed here must match the syringe chosen on the next line.
            sources.GetPullBackVolumeSource(1000, capability).ToList().ForEach(dispenser.PullBackVolumeSource.Add);
            dispenser.SyringeSize = dispenser.SyringeSizeSource.Single(s => s.ValueUInt == 1000);
            dispenser.TipType = sources.GetTipTypeSource()[0];
            dispenser.PullBackVolume = dispenser.PullBackVolumeSource.Single(v => v.ValueUInt == 10);
            dispenser.Instance.IsTracking = true;
            return dispenser;
        }

        #endregion
    }
}
