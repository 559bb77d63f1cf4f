// Stand-in for the instrument service (device server): applies a procedure to a simulated instrument as the
// device would — filters, filter pairs and scaling factors, dispenser configuration, extra settings, LumiSens/LAT
// serials and dates, stepper and tray positions, wash/empty — and says whether it succeeded and why not.
namespace Brimerel.MIP.Platform.Simulation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Brimerel.MIP.Platform.Common;
    using Brimerel.MIP.Platform.Domain;
    using Brimerel.MIP.Reader.VarioskanFlash.Domain;
    using Alpha = Brimerel.MIP.Reader.Alpha.Domain;

    /// <summary>Outcome of a procedure.</summary>
    internal sealed class ProcedureResult
    {
        public bool Success { get; private set; }

        public DeviceStatus Code { get; private set; }

        public string Message { get; private set; }

        public bool ChangesConfiguration { get; private set; }

        public IList<ReportData> ReportDatas { get; private set; } = new List<ReportData>();

        public static ProcedureResult Ok(string message, bool changesConfiguration = true, IList<ReportData> reports = null)
        {
            return new ProcedureResult { Success = true, Code = DeviceStatus.ok, Message = message, ChangesConfiguration = changesConfiguration, ReportDatas = reports ?? new List<ReportData>() };
        }

        public static ProcedureResult Fail(DeviceStatus code, string message)
        {
            return new ProcedureResult { Success = false, Code = code, Message = message };
        }
    }

    /// <summary>Applies procedures to simulated instruments. Callers hold the store's lock except around <see cref="RunAsync"/>.</summary>
    internal static class ProcedureRunner
    {
        #region Fields

        private const int StepsPerTurn = 800;

        private const int MinimumStokesShift = 20;

        private static readonly InstrumentState[] OperableStates =
        {
            InstrumentState.Ready, InstrumentState.Online, InstrumentState.Connected, InstrumentState.Initialized
        };

        #endregion

        #region Methods

        internal static ProcedureResult CheckInstrument(SimulatedInstrument instrument, string serialNumber)
        {
            if (instrument == null)
            {
                return ProcedureResult.Fail(DeviceStatus.not_connected, "Instrument " + serialNumber + " is not known.");
            }

            if (!instrument.IsDetected || !OperableStates.Contains(instrument.State))
            {
                return ProcedureResult.Fail(DeviceStatus.not_connected, "Instrument " + serialNumber + " is not connected (" + instrument.State + ").");
            }

            return instrument.IsRunningProcedure
                ? ProcedureResult.Fail(DeviceStatus.instrument_busy, "Instrument " + serialNumber + " is running another procedure.")
                : null;
        }

        internal static ProcedureResult Apply(SimulatedInstrument simulated, IInstrumentProcedure procedure)
        {
            var instrument = simulated.Instrument;
            switch (procedure)
            {
                case DefineFiltersProcedure filters:
                    return ApplyFilters(instrument, filters);
                case DefineFilterPairsProcedure pairs:
                    return ApplyFilterPairs(instrument, pairs);
                case UpdateDispenserConfigurationProcedure dispensers:
                    return ApplyDispensers(instrument, dispensers);
                case ExtraDataUpdateProcedure extra:
                    return ApplyExtraData(instrument, extra);
                case PositionStepperProcedure stepper:
                    return MoveStepper(simulated, stepper);
                case LuminoModuleCalibrationProcedure calibration:
                    return Calibrate(instrument, calibration.LumiSerial, null, null);
                case Alpha.LATModuleCalibrationProcedure calibration:
                    return Calibrate(instrument, calibration.LumiSerial, calibration.LatTrfSerial, calibration.LatAlphaSerial);
                case LuminoModuleAlignProcedure align:
                    return Align(simulated, align);
                case LuminoModuleScalingFactor factor:
                    return SaveScalingFactor(instrument, factor);
            }

            switch (procedure.Procedure)
            {
                case InstrumentAsyncProcedures.AlignOpenTray:
                    simulated.IsTrayOut = true;
                    return ProcedureResult.Ok("Tray opened.", false);
                case InstrumentAsyncProcedures.AlignCloseTray:
                    simulated.IsTrayOut = false;
                    return ProcedureResult.Ok("Tray closed.", false);
                default:
                    return ProcedureResult.Fail(DeviceStatus.not_supported, "The instrument does not support the procedure " + procedure.Procedure + ".");
            }
        }

        internal static ProcedureResult Validate(SimulatedInstrument simulated, IInstrumentProcedure procedure)
        {
            var wash = procedure as WashProcedure;
            if (wash != null)
            {
                if (wash.Dispensers == null || wash.Dispensers.Count == 0 || wash.WashCycles == 0)
                {
                    return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "A wash needs at least one dispenser and one cycle.");
                }

                var missing = wash.Dispensers.Where(d => Dispenser(simulated.Instrument, d) == null).ToList();
                return missing.Any()
                    ? ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "Dispenser " + string.Join(", ", missing) + " is not installed.")
                    : ProcedureResult.Ok("Wash started.", false);
            }

            var empty = procedure as EmptyProcedure;
            if (empty != null)
            {
                foreach (var syringe in empty.SyringeSizes)
                {
                    var dispenser = Dispenser(simulated.Instrument, syringe.Key);
                    if (dispenser == null || dispenser.SyringeSize != syringe.Value)
                    {
                        return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "Dispenser " + syringe.Key + " with a " + syringe.Value + " µl syringe is not installed.");
                    }
                }

                return ProcedureResult.Ok("Emptying started.", false);
            }

            var reports = ((GetReportsProcedure)procedure).ReportTypes ?? new List<ReportType>();
            return ProcedureResult.Ok("Report data collected.", false, ReportBuilder.Build(simulated, reports));
        }

        internal static async Task<ProcedureResult> RunAsync(SimulatedInstrument simulated, IInstrumentProcedure procedure, IList<ReportData> reports, SimulatedInstrumentStore store, CancellationToken abort)
        {
            var aborted = ProcedureResult.Fail(DeviceStatus.procedure_aborted, "The procedure was aborted.");
            var wash = procedure as WashProcedure;
            if (wash != null)
            {
                for (var cycle = 0; cycle < wash.WashCycles; cycle++)
                {
                    await Task.Delay(store.StepDelay);
                    if (wash.SoakTime > 0)
                    {
                        await Task.Delay(store.StepDelay);
                    }

                    if (abort.IsCancellationRequested)
                    {
                        return aborted;
                    }
                }

                lock (store.SyncRoot)
                {
                    simulated.FilledDispensers.UnionWith(wash.Dispensers);
                }

                return ProcedureResult.Ok("Dispenser " + string.Join(", ", wash.Dispensers) + " washed in " + wash.WashCycles + " cycles.", false);
            }

            var empty = procedure as EmptyProcedure;
            if (empty != null)
            {
                foreach (var dispenser in empty.SyringeSizes.Keys)
                {
                    await Task.Delay(store.StepDelay);
                    if (abort.IsCancellationRequested)
                    {
                        return aborted;
                    }

                    lock (store.SyncRoot)
                    {
                        simulated.FilledDispensers.Remove(dispenser);
                    }
                }

                return ProcedureResult.Ok("Dispenser " + string.Join(", ", empty.SyringeSizes.Keys) + " emptied.", false);
            }

            await Task.Delay(store.StepDelay);
            return abort.IsCancellationRequested ? aborted : ProcedureResult.Ok("Report data collected.", false, reports);
        }

        internal static IInsturmentCapability CapabilityOf(Instrument instrument)
        {
            var productId = instrument.InstrumentType == null ? 0 : instrument.InstrumentType.ProductId;
            switch (productId)
            {
                case 3001:
                    return new InstrumentCapability(instrument);
                case 3020:
                    return new Alpha.InstrumentCapability(instrument);
                case 357:
                    return new Reader.MultiskanFC.Domain.InstrumentCapability(instrument);
                case 1510:
                case 1530:
                case 1540:
                    return new Reader.MultiskanGO.Domain.InstrumentCapability(instrument);
            }

            switch ((instrument.InstrumentType?.Identifier ?? string.Empty).Replace("&", string.Empty).Replace(" ", string.Empty))
            {
                case "AscentBase":
                    return new Reader.AscentBase.Domain.InstrumentCapability(instrument);
                case "Fluoroskan":
                    return new Reader.Fluoroskan.Domain.InstrumentCapability(instrument);
                case "FluoroskanFL":
                    return new Reader.FluoroskanFL.Domain.InstrumentCapability(instrument);
                case "Luminoskan":
                    return new Reader.Luminoskan.Domain.InstrumentCapability(instrument);
                default:
                    return null;
            }
        }

        private static DispenserParameters Dispenser(Instrument instrument, uint dispenser)
        {
            return instrument.Dispensers.FirstOrDefault(d => d.Dispenser == dispenser);
        }

        private static string WheelName(FilterContainerType type)
        {
            return type == FilterContainerType.Emission ? "emission wheel" : type == FilterContainerType.Excitation ? "excitation wheel" : "shared wheel";
        }

        private static ProcedureResult ApplyFilters(Instrument instrument, DefineFiltersProcedure procedure)
        {
            var capability = CapabilityOf(instrument);
            var containers = instrument.GetFilterContainers();
            var work = containers.ToDictionary(c => c, c => c.Filters.Select(f => f.Copy()).ToList());
            foreach (var change in procedure.Changes)
            {
                var container = containers.FirstOrDefault(c => c.Type == change.Type);
                if (container == null)
                {
                    return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "The instrument has no " + WheelName(change.Type) + ".");
                }

                var filters = work[container];
                var position = (int)change.Position;
                var existing = filters.FirstOrDefault(f => f.Position == position);
                if (change.IsDelete)
                {
                    if (existing == null || existing.Name != change.Name)
                    {
                        return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "There is no filter \"" + change.Name + "\" at position " + position + " of the " + WheelName(container.Type) + ".");
                    }

                    filters.Remove(existing);
                    continue;
                }

                if (position < 1 || position > container.NumSlots)
                {
                    return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "The " + WheelName(container.Type) + " has no position " + position + " (1 to " + container.NumSlots + ").");
                }

                var range = capability?.GetFilterWavelengthRange(container.Type);
                if (range != null && !range.Contains((int)change.Wavelength))
                {
                    return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, change.Wavelength + " nm is outside the " + range.Min + " to " + range.Max + " nm of the " + WheelName(container.Type) + ".");
                }

                if (existing != null && existing.Name != change.Name)
                {
                    return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "Position " + position + " of the " + WheelName(container.Type) + " holds the filter \"" + existing.Name + "\".");
                }

                if (existing == null)
                {
                    existing = new Filter { Id = Guid.NewGuid(), Name = change.Name, Position = position };
                    filters.Add(existing);
                }

                existing.Wavelength = (int)change.Wavelength;
                existing.Bandwidth = change.Bandwidth == 0 ? (int?)null : (int)change.Bandwidth;
                existing.InstallationDate = change.Date;
            }

            foreach (var entry in work)
            {
                entry.Key.Filters = entry.Value.OrderBy(f => f.Position).ToList();
            }

            return ProcedureResult.Ok(procedure.Changes.Count + " filter change(s) applied.");
        }

        private static ProcedureResult ApplyFilterPairs(Instrument instrument, DefineFilterPairsProcedure procedure)
        {
            if (!procedure.UpdateToInstrument)
            {
                return ProcedureResult.Ok("Filter pairs left unchanged.", false);
            }

            var pairContainer = instrument.GetFilterPairContainers().FirstOrDefault();
            var containers = instrument.GetFilterContainers();
            var ex = containers.FirstOrDefault(c => c.Type == FilterContainerType.Excitation);
            var em = containers.FirstOrDefault(c => c.Type == FilterContainerType.Emission);
            if (pairContainer == null || ex == null || em == null)
            {
                return ProcedureResult.Fail(DeviceStatus.not_supported, "The instrument has no filter pairs.");
            }

            var range = CapabilityOf(instrument)?.GetScalingFactorRange();
            var pairs = pairContainer.FilterPairs.Select(p => p.Copy()).ToList();
            var exFilters = ex.Filters.Select(f => f.Copy()).ToList();
            var emFilters = em.Filters.Select(f => f.Copy()).ToList();
            foreach (var change in procedure.Changes)
            {
                int exPosition = (int)change.ExPosition, emPosition = (int)change.EmPosition;
                int exWavelength = (int)change.ExWavelength, emWavelength = (int)change.EmWavelength;
                var lumino = exPosition == 0;
                var place = "excitation position " + exPosition + ", emission position " + emPosition;
                var pair = pairs.FirstOrDefault(p => p.ExcitationPosition == exPosition && p.EmissionPosition == emPosition);
                if (change.Kind != FilterPairChangeKind.Add && pair == null)
                {
                    return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "No filter pair is defined at " + place + ".");
                }

                if (change.Kind == FilterPairChangeKind.Delete)
                {
                    pairs.Remove(pair);
                    continue;
                }

                if (range != null && (!range.Contains(change.ScalingFactorNormal) || (!lumino && !range.Contains(change.ScalingFactorSmall))))
                {
                    return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "Scaling factors must lie between " + range.Min + " and " + range.Max + ".");
                }

                if (change.Kind == FilterPairChangeKind.ScalingFactors)
                {
                    pair.ScalingFactorNormal = change.ScalingFactorNormal;
                    pair.ScalingFactorSmall = change.ScalingFactorSmall;
                    continue;
                }

                pairs.Remove(pair);
                var openPosition = lumino && emPosition == em.NumSlots + 1 && emWavelength == 0;
                if ((!lumino && (exPosition < 1 || exPosition > ex.NumSlots)) || (!openPosition && (emPosition < 1 || emPosition > em.NumSlots)))
                {
                    return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "The wheels have no " + place + ".");
                }

                if (!lumino && exWavelength >= emWavelength)
                {
                    return ProcedureResult.Fail(DeviceStatus.invalid_side_wavelengts_delivered, "The excitation wavelength (" + exWavelength + " nm) must be below the emission wavelength (" + emWavelength + " nm).");
                }

                var wrongFilter = (lumino ? null : Install(ex, exFilters, exPosition, exWavelength, change.Date))
                    ?? (openPosition ? null : Install(em, emFilters, emPosition, emWavelength, change.Date));
                if (wrongFilter != null)
                {
                    return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, wrongFilter);
                }

                if (!lumino && !procedure.SkipFilterValidation && emWavelength - exWavelength < MinimumStokesShift)
                {
                    return ProcedureResult.Fail(DeviceStatus.filter_validation_failed, "Validation of the filter pair " + exWavelength + "/" + emWavelength + " nm failed: excitation light reaches the detector.");
                }

                pairs.Add(new FilterPair
                {
                    Id = Guid.NewGuid(),
                    Name = lumino ? (openPosition ? "Open" : "Lum " + emWavelength) : exWavelength + "/" + emWavelength,
                    InstallationDate = change.Date,
                    ExcitationPosition = exPosition,
                    ExcitationWavelength = exWavelength,
                    EmissionPosition = emPosition,
                    EmissionWavelength = emWavelength,
                    ScalingFactorNormal = change.ScalingFactorNormal,
                    ScalingFactorSmall = change.ScalingFactorSmall
                });
            }

            pairContainer.FilterPairs = pairs.OrderBy(p => p.ExcitationPosition).ThenBy(p => p.EmissionPosition).ToList();
            ex.Filters = exFilters.OrderBy(f => f.Position).ToList();
            em.Filters = emFilters.OrderBy(f => f.Position).ToList();
            return ProcedureResult.Ok(procedure.Changes.Count + " filter pair change(s) applied.");
        }

        private static string Install(FilterContainer container, List<Filter> filters, int position, int wavelength, DateTime date)
        {
            var filter = filters.FirstOrDefault(f => f.Position == position);
            if (filter == null)
            {
                var prefix = container.Type == FilterContainerType.Excitation ? "Ex " : "Em ";
                filters.Add(new Filter { Id = Guid.NewGuid(), Name = prefix + wavelength, Position = position, Wavelength = wavelength, InstallationDate = date });
                return null;
            }

            return filter.Wavelength == wavelength
                ? null
                : "Position " + position + " of the " + WheelName(container.Type) + " holds a " + filter.Wavelength + " nm filter, not " + wavelength + " nm.";
        }

        private static ProcedureResult ApplyDispensers(Instrument instrument, UpdateDispenserConfigurationProcedure procedure)
        {
            var capability = CapabilityOf(instrument);
            foreach (var configuration in procedure.Configurations)
            {
                var dispenser = Dispenser(instrument, configuration.Dispenser);
                if (dispenser == null)
                {
                    return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "Dispenser " + configuration.Dispenser + " is not installed.");
                }

                var syringe = configuration.UpdateSyringeSize ? configuration.SyringeSize : dispenser.SyringeSize;
                var pullBack = configuration.UpdatePullBackVolume ? configuration.PullBackVolume : dispenser.PullBackVolume;
                if (capability != null && !capability.GetDispencerSyringeSizes().Contains(syringe))
                {
                    return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "Dispenser " + configuration.Dispenser + " takes no " + syringe + " µl syringe.");
                }

                if (capability != null && !capability.GetDispencerPullbackVolumes(syringe).Contains(pullBack))
                {
                    return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "A pull-back volume of " + pullBack + " µl is not allowed with a " + syringe + " µl syringe.");
                }
            }

            foreach (var configuration in procedure.Configurations)
            {
                var dispenser = Dispenser(instrument, configuration.Dispenser);
                dispenser.SyringeSize = configuration.UpdateSyringeSize ? configuration.SyringeSize : dispenser.SyringeSize;
                dispenser.TipType = configuration.UpdateTipType ? configuration.TipType : dispenser.TipType;
                dispenser.PullBackVolume = configuration.UpdatePullBackVolume ? configuration.PullBackVolume : dispenser.PullBackVolume;
                dispenser.WhenSet = DateTime.Now;
            }

            return ProcedureResult.Ok(procedure.Configurations.Count + " dispenser(s) configured.");
        }

        private static ProcedureResult ApplyExtraData(Instrument instrument, ExtraDataUpdateProcedure procedure)
        {
            switch (procedure.Procedure)
            {
                case InstrumentAsyncProcedures.UpdateAutoPrimeVolume:
                    if (!instrument.Dispensers.Any())
                    {
                        return ProcedureResult.Fail(DeviceStatus.not_supported, "The instrument has no dispensers.");
                    }

                    instrument.AutoPrimeSetting = procedure.AutoPrimeVolume;
                    return ProcedureResult.Ok("Auto-prime volume set.");
                case InstrumentAsyncProcedures.UpdatePower:
                    instrument.ExtraSettings.PowerSave = procedure.PowerSave?.Copy();
                    return ProcedureResult.Ok("Power save set.");
                case InstrumentAsyncProcedures.UpdateTemperature:
                    if (procedure.Temperature != 0 && !instrument.IsIncubatorInstalled())
                    {
                        return ProcedureResult.Fail(DeviceStatus.not_supported, "The instrument has no incubator.");
                    }

                    if (procedure.Temperature < 0 || procedure.Temperature > 650)
                    {
                        return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "The incubator cannot reach " + (procedure.Temperature / 10.0) + " °C.");
                    }

                    instrument.IncubatorSetTemperature = procedure.Temperature;
                    return ProcedureResult.Ok("Incubator temperature set.");
                default:
                    if (!instrument.IsGasControlInstalled())
                    {
                        return ProcedureResult.Fail(DeviceStatus.not_supported, "The instrument has no gas control.");
                    }

                    if (procedure.OxygenLevel < 0 || procedure.OxygenLevel > 210 || procedure.CarbonDioxideLevel < 0 || procedure.CarbonDioxideLevel > 200)
                    {
                        return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "Gas levels must lie between 0 and 21 % (oxygen) and 0 and 20 % (carbon dioxide).");
                    }

                    instrument.ExtraSettings.GasControlOxygenLevel = procedure.OxygenLevel ?? 0;
                    instrument.ExtraSettings.GasControlCarbonDioxideLevel = procedure.CarbonDioxideLevel ?? 0;
                    return ProcedureResult.Ok("Gas levels set.");
            }
        }

        private static ProcedureResult MoveStepper(SimulatedInstrument simulated, PositionStepperProcedure procedure)
        {
            if (!simulated.StepperPositions.ContainsKey(procedure.StepperNumber))
            {
                return ProcedureResult.Fail(DeviceStatus.not_supported, "The instrument has no stepper " + procedure.StepperNumber + ".");
            }

            if (procedure.Position < 0 || procedure.Position >= StepsPerTurn)
            {
                return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "Stepper position " + procedure.Position + " is outside 0 to " + (StepsPerTurn - 1) + ".");
            }

            simulated.StepperPositions[procedure.StepperNumber] = procedure.Position;
            return ProcedureResult.Ok("Stepper " + procedure.StepperNumber + " at position " + procedure.Position + ".", false);
        }

        private static InstrumentModule LuminoModule(Instrument instrument)
        {
            return instrument.GetInstrumentModules(true, false).FirstOrDefault(m => m.IsLuminoModule());
        }

        private static ProcedureResult Calibrate(Instrument instrument, string serial, string trfSerial, string alphaSerial)
        {
            var module = LuminoModule(instrument);
            if (module == null)
            {
                return ProcedureResult.Fail(DeviceStatus.not_supported, "The instrument has no luminometric module.");
            }

            var trf = module.InstrumentModules.FirstOrDefault(m => m.IsLATTRFModule());
            var alpha = module.InstrumentModules.FirstOrDefault(m => m.IsLATAlphaModule());
            if (string.IsNullOrWhiteSpace(serial) || (!string.IsNullOrWhiteSpace(trfSerial) && trf == null) || (!string.IsNullOrWhiteSpace(alphaSerial) && alpha == null))
            {
                return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "The serial numbers do not fit the installed modules.");
            }

            foreach (var entry in new[] { Tuple.Create(module, serial), Tuple.Create(trf, trfSerial), Tuple.Create(alpha, alphaSerial) })
            {
                if (entry.Item1 != null && !string.IsNullOrWhiteSpace(entry.Item2))
                {
                    entry.Item1.SerialNumber = entry.Item2;
                    entry.Item1.IsFromDetectionOnly = false;
                    entry.Item1.CalibrationDate = DateTime.Now;
                }
            }

            return ProcedureResult.Ok("Module " + serial + " calibrated.");
        }

        private static ProcedureResult Align(SimulatedInstrument simulated, LuminoModuleAlignProcedure procedure)
        {
            var module = LuminoModule(simulated.Instrument);
            if (module == null || module.SerialNumber != procedure.LumiSerial)
            {
                return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "No luminometric module " + procedure.LumiSerial + " is installed.");
            }

            if (procedure.PlateType == null || procedure.PlateType.WellCount != 384)
            {
                return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "The alignment needs a 384-well plate.");
            }

            if (simulated.IsTrayOut)
            {
                return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "The tray is open.");
            }

            simulated.Instrument.ExtraSettings.LuminoAlignmentDate = DateTime.Now;
            return ProcedureResult.Ok("Module " + procedure.LumiSerial + " aligned on " + procedure.PlateType.Name + ".");
        }

        private static ProcedureResult SaveScalingFactor(Instrument instrument, LuminoModuleScalingFactor procedure)
        {
            var module = LuminoModule(instrument);
            if (module == null || module.SerialNumber != procedure.LumiSerial)
            {
                return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "No luminometric module " + procedure.LumiSerial + " is installed.");
            }

            if (!(procedure.ScalingFactor > 0) || float.IsInfinity(procedure.ScalingFactor))
            {
                return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, "The scaling factor must be positive.");
            }

            instrument.ExtraSettings.LuminoScalingFactory = procedure.ScalingFactor;
            return ProcedureResult.Ok("Scaling factor " + procedure.ScalingFactor + " stored.");
        }

        #endregion
    }
}
