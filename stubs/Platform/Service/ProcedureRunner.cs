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

    /// <summary>
    /// Outcome of a procedure.
    /// </summary>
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
            return new ProcedureResult { Code = code, Message = message };
        }
    }

    /// <summary>
    /// Applies procedures to simulated instruments. Callers hold the store's lock except around <see cref="RunAsync"/>.
    /// </summary>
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
            if (instrument == null || !instrument.IsDetected || !OperableStates.Contains(instrument.State))
            {
                return ProcedureResult.Fail(DeviceStatus.not_connected, "Instrument " + serialNumber + " is not connected.");
            }

            return instrument.IsRunningProcedure ? ProcedureResult.Fail(DeviceStatus.instrument_busy, "Instrument " + serialNumber + " is busy.") : null;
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
                    if (!simulated.StepperPositions.ContainsKey(stepper.StepperNumber) || stepper.Position < 0 || stepper.Position >= StepsPerTurn)
                    {
                        return Wrong("Stepper " + stepper.StepperNumber + " cannot move to " + stepper.Position + ".");
                    }

                    simulated.StepperPositions[stepper.StepperNumber] = stepper.Position;
                    return ProcedureResult.Ok("Stepper moved.", false);
                case LuminoModuleCalibrationProcedure calibration:
                    return Calibrate(instrument, calibration.LumiSerial, null, null);
                case Alpha.LATModuleCalibrationProcedure calibration:
                    return Calibrate(instrument, calibration.LumiSerial, calibration.LatTrfSerial, calibration.LatAlphaSerial);
                case LuminoModuleAlignProcedure align:
                    if (LuminoModule(instrument)?.SerialNumber != align.LumiSerial || align.PlateType?.WellCount != 384 || simulated.IsTrayOut)
                    {
                        return Wrong("Alignment needs module " + align.LumiSerial + ", a 384-well plate and the tray closed.");
                    }

                    instrument.ExtraSettings.LuminoAlignmentDate = DateTime.Now;
                    return ProcedureResult.Ok("Module aligned on " + align.PlateType.Name + ".");
                case LuminoModuleScalingFactor factor:
                    if (LuminoModule(instrument)?.SerialNumber != factor.LumiSerial || !(factor.ScalingFactor > 0))
                    {
                        return Wrong("Module " + factor.LumiSerial + " cannot take the scaling factor " + factor.ScalingFactor + ".");
                    }

                    instrument.ExtraSettings.LuminoScalingFactory = factor.ScalingFactor;
                    return ProcedureResult.Ok("Scaling factor stored.");
            }

            switch (procedure.Procedure)
            {
                case InstrumentAsyncProcedures.AlignOpenTray:
                case InstrumentAsyncProcedures.AlignCloseTray:
                    simulated.IsTrayOut = procedure.Procedure == InstrumentAsyncProcedures.AlignOpenTray;
                    return ProcedureResult.Ok(simulated.IsTrayOut ? "Tray opened." : "Tray closed.", false);
                default:
                    return ProcedureResult.Fail(DeviceStatus.not_supported, "Procedure " + procedure.Procedure + " is not supported.");
            }
        }

        internal static ProcedureResult Validate(SimulatedInstrument simulated, IInstrumentProcedure procedure)
        {
            var wash = procedure as WashProcedure;
            var empty = procedure as EmptyProcedure;
            if (wash != null || empty != null)
            {
                var dispensers = wash != null ? wash.Dispensers.Distinct().ToDictionary(d => d, d => Dispenser(simulated.Instrument, d)?.SyringeSize ?? 0) : empty.SyringeSizes;
                var wrong = dispensers.Where(d => Dispenser(simulated.Instrument, d.Key)?.SyringeSize != d.Value).Select(d => d.Key).ToList();
                if (wrong.Any() || !dispensers.Any() || wash?.WashCycles == 0)
                {
                    return Wrong("Dispenser " + string.Join(", ", wrong) + " is not installed as given.");
                }

                return ProcedureResult.Ok("Started.", false);
            }

            // Asked for no particular part, the instrument answers its whole report.
            var reports = ((GetReportsProcedure)procedure).ReportTypes;
            if (reports == null || reports.Count == 0)
            {
                reports = CapabilityOf(simulated.Instrument)?.GetSupportedReportTypes().ToList() ?? new List<ReportType>();
            }

            return ProcedureResult.Ok("Report data collected.", false, ReportBuilder.Build(simulated, reports));
        }

        internal static async Task<ProcedureResult> RunAsync(SimulatedInstrument simulated, IInstrumentProcedure procedure, IList<ReportData> reports, SimulatedInstrumentStore store, CancellationToken abort)
        {
            var wash = procedure as WashProcedure;
            var empty = procedure as EmptyProcedure;
            var steps = wash != null ? wash.WashCycles * (wash.SoakTime > 0 ? 2 : 1) : empty != null ? empty.SyringeSizes.Count : 1;
            for (var step = 0; step < steps; step++)
            {
                await Task.Delay(store.StepDelay);
                if (abort.IsCancellationRequested)
                {
                    return ProcedureResult.Fail(DeviceStatus.procedure_aborted, "The procedure was aborted.");
                }
            }

            lock (store.SyncRoot)
            {
                if (wash != null)
                {
                    simulated.FilledDispensers.UnionWith(wash.Dispensers);
                    return ProcedureResult.Ok("Dispenser " + string.Join(", ", wash.Dispensers) + " washed in " + wash.WashCycles + " cycles.", false);
                }

                if (empty != null)
                {
                    simulated.FilledDispensers.ExceptWith(empty.SyringeSizes.Keys);
                    return ProcedureResult.Ok("Dispenser " + string.Join(", ", empty.SyringeSizes.Keys) + " emptied.", false);
                }
            }

            return ProcedureResult.Ok("Report data collected.", false, reports);
        }

        internal static IInsturmentCapability CapabilityOf(Instrument instrument)
        {
            switch (instrument.InstrumentType == null ? 0 : instrument.InstrumentType.ProductId)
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

        private static ProcedureResult Wrong(string message)
        {
            return ProcedureResult.Fail(DeviceStatus.settings_wrong_setting, message);
        }

        private static DispenserParameters Dispenser(Instrument instrument, uint dispenser)
        {
            return instrument.Dispensers.FirstOrDefault(d => d.Dispenser == dispenser);
        }

        private static InstrumentModule LuminoModule(Instrument instrument)
        {
            return instrument.GetInstrumentModules(true, false).FirstOrDefault(m => m.IsLuminoModule());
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
                    return Wrong("The instrument has no " + WheelName(change.Type) + ".");
                }

                var filters = work[container];
                var position = (int)change.Position;
                var existing = filters.FirstOrDefault(f => f.Position == position);
                var at = " at position " + position + " of the " + WheelName(container.Type);
                if (change.IsDelete)
                {
                    // The module sends the whole definition again on every apply: a filter already gone stays gone.
                    if (existing != null && existing.Name == change.Name)
                    {
                        filters.Remove(existing);
                    }

                    continue;
                }

                var range = capability?.GetFilterWavelengthRange(container.Type);
                if (position < 1 || position > container.NumSlots || (range != null && !range.Contains((int)change.Wavelength)))
                {
                    return Wrong("A " + change.Wavelength + " nm filter cannot be placed" + at + ".");
                }

                if (existing != null && existing.Name != change.Name)
                {
                    return Wrong("The filter \"" + existing.Name + "\" is" + at + ".");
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
            var ex = instrument.GetFilterContainers().FirstOrDefault(c => c.Type == FilterContainerType.Excitation);
            var em = instrument.GetFilterContainers().FirstOrDefault(c => c.Type == FilterContainerType.Emission);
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
                var open = lumino && emPosition == em.NumSlots + 1 && emWavelength == 0;
                var place = "excitation position " + exPosition + ", emission position " + emPosition;
                var pair = pairs.FirstOrDefault(p => p.ExcitationPosition == exPosition && p.EmissionPosition == emPosition);
                if (change.Kind != FilterPairChangeKind.Add && pair == null)
                {
                    return Wrong("No filter pair is defined at " + place + ".");
                }

                pairs.Remove(pair);
                if (change.Kind == FilterPairChangeKind.Delete)
                {
                    // A wheel filter that no pair uses any more leaves with the pair, as the module drops it from its wheels.
                    exFilters.RemoveAll(f => f.Position == exPosition && pairs.All(p => p.ExcitationPosition != exPosition));
                    emFilters.RemoveAll(f => f.Position == emPosition && pairs.All(p => p.EmissionPosition != emPosition));
                    continue;
                }

                if (range != null && (!range.Contains(change.ScalingFactorNormal) || (!lumino && !range.Contains(change.ScalingFactorSmall))))
                {
                    return Wrong("Scaling factors must lie between " + range.Min + " and " + range.Max + ".");
                }

                if (change.Kind == FilterPairChangeKind.ScalingFactors)
                {
                    pair.ScalingFactorNormal = change.ScalingFactorNormal;
                    pair.ScalingFactorSmall = change.ScalingFactorSmall;
                    pairs.Add(pair);
                    continue;
                }

                if ((!lumino && (exPosition < 1 || exPosition > ex.NumSlots)) || (!open && (emPosition < 1 || emPosition > em.NumSlots)))
                {
                    return Wrong("The wheels have no " + place + ".");
                }

                if (!lumino && exWavelength >= emWavelength)
                {
                    return ProcedureResult.Fail(DeviceStatus.invalid_side_wavelengts_delivered, "The excitation wavelength must be below the emission wavelength.");
                }

                var misfit = (lumino ? null : Install(ex, exFilters, exPosition, exWavelength, change.Date)) ?? (open ? null : Install(em, emFilters, emPosition, emWavelength, change.Date));
                if (misfit != null)
                {
                    return Wrong(misfit);
                }

                if (!lumino && !procedure.SkipFilterValidation && emWavelength - exWavelength < MinimumStokesShift)
                {
                    return ProcedureResult.Fail(DeviceStatus.filter_validation_failed, "Validation of the filter pair " + exWavelength + "/" + emWavelength + " nm failed: excitation light reaches the detector.");
                }

                pairs.Add(new FilterPair
                {
                    Id = Guid.NewGuid(),
                    Name = lumino ? (open ? "Open" : "Lum " + emWavelength) : exWavelength + "/" + emWavelength,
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
            }

            return filter == null || filter.Wavelength == wavelength ? null : "Position " + position + " of the " + WheelName(container.Type) + " holds a " + filter.Wavelength + " nm filter.";
        }

        private static ProcedureResult ApplyDispensers(Instrument instrument, UpdateDispenserConfigurationProcedure procedure)
        {
            var capability = CapabilityOf(instrument);
            foreach (var configuration in procedure.Configurations)
            {
                var dispenser = Dispenser(instrument, configuration.Dispenser);
                var syringe = configuration.UpdateSyringeSize ? configuration.SyringeSize : dispenser?.SyringeSize ?? 0;
                var pullBack = configuration.UpdatePullBackVolume ? configuration.PullBackVolume : dispenser?.PullBackVolume ?? 0;
                if (dispenser == null || (capability != null && !capability.GetDispencerPullbackVolumes(syringe).Contains(pullBack)))
                {
                    return Wrong("Dispenser " + configuration.Dispenser + " cannot take a " + syringe + " µl syringe with " + pullBack + " µl pull-back.");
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

                    instrument.IncubatorSetTemperature = procedure.Temperature;
                    return ProcedureResult.Ok("Incubator temperature set.");
                default:
                    if (!instrument.IsGasControlInstalled())
                    {
                        return ProcedureResult.Fail(DeviceStatus.not_supported, "The instrument has no gas control.");
                    }

                    instrument.ExtraSettings.GasControlOxygenLevel = procedure.OxygenLevel ?? 0;
                    instrument.ExtraSettings.GasControlCarbonDioxideLevel = procedure.CarbonDioxideLevel ?? 0;
                    return ProcedureResult.Ok("Gas levels set.");
            }
        }

        private static ProcedureResult Calibrate(Instrument instrument, string serial, string trfSerial, string alphaSerial)
        {
            var module = LuminoModule(instrument);
            var trf = module?.InstrumentModules.FirstOrDefault(m => m.IsLATTRFModule());
            var alpha = module?.InstrumentModules.FirstOrDefault(m => m.IsLATAlphaModule());
            if (module == null || string.IsNullOrWhiteSpace(serial) || (!string.IsNullOrWhiteSpace(trfSerial) && trf == null) || (!string.IsNullOrWhiteSpace(alphaSerial) && alpha == null))
            {
                return Wrong("The serial numbers do not fit the installed luminometric modules.");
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

        #endregion
    }
}
