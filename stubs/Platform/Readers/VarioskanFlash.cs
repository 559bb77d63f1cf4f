// Stand-in for the Varioskan Flash reader library (Brimerel.MIP.Reader.VarioskanFlash.Domain): its capability
// values, the LumiSens procedures (calibration, alignment, scaling factor) and the dispenser wash/empty procedures.
namespace Brimerel.MIP.Reader.VarioskanFlash.Domain
{
    using System.Collections.Generic;
    using Brimerel.MIP.Platform.Common;
    using Brimerel.MIP.Platform.Domain;

    /// <summary>What a Varioskan Flash allows: LumiSens filter wheel, dispensers with 1 ml or 5 ml syringes.</summary>
    public class InstrumentCapability : InstrumentCapabilityBase
    {
        /// <summary>Initializes a new instance of the <see cref="InstrumentCapability"/> class.</summary>
        public InstrumentCapability(Instrument instrument)
            : base(instrument)
        {
            WavelengthRange = new Range<int>(200, 1000);
            EmissionWavelengthRange = new Range<int>(360, 670);
            BandwidthRange = new Range<int>(5, 100);
            DefaultWavelength = 450;
            DefaultBandwidth = 20;
            NameMaximumLength = 400;
            FilterTechnologies = new[] { FilterTechnologyTypes.Luminescence, FilterTechnologyTypes.Absorbance, FilterTechnologyTypes.FluorescenceIntensity, FilterTechnologyTypes.TimeResolvedFluorescence };
            ScalingFactorRange = new Range<decimal>(0.001m, 1000m);
            Syringes = new Dictionary<uint, uint[]> { { 1000, new uint[] { 0, 5, 10, 20 } }, { 5000, new uint[] { 0, 10, 20, 40 } } };
            DefaultPullbackVolumes = new Dictionary<uint, uint> { { 1000, 10 }, { 5000, 20 } };
            ReportTypes = new[]
            {
                ReportType.Summary, ReportType.Definition, ReportType.Pmt, ReportType.ExcitationFilter, ReportType.Emission,
                ReportType.Luminoskan, ReportType.AbsoluteLuminescence, ReportType.Dispenser, ReportType.Incubation,
                ReportType.Shaking, ReportType.ErrorLog, ReportType.MeasurementGraph, ReportType.InstrumentReportTypeSlow
            };
        }
    }

    /// <summary>Calibrates the LumiSens module and gives it its serial number.</summary>
    public class LuminoModuleCalibrationProcedure : InstrumentProcedure
    {
        /// <summary>Initializes a new instance of the <see cref="LuminoModuleCalibrationProcedure"/> class.</summary>
        public LuminoModuleCalibrationProcedure(string lumiSerial)
            : base(InstrumentAsyncProcedures.LumiSensorCalibration)
        {
            LumiSerial = lumiSerial;
        }

        /// <summary>Gets the module's serial number.</summary>
        public string LumiSerial { get; }
    }

    /// <summary>Aligns the LumiSens module on a plate type.</summary>
    public class LuminoModuleAlignProcedure : InstrumentProcedure
    {
        /// <summary>Initializes a new instance of the <see cref="LuminoModuleAlignProcedure"/> class.</summary>
        public LuminoModuleAlignProcedure(string lumiSerial, PlateTemplate plateType)
            : base(InstrumentAsyncProcedures.LumiSensorAlign)
        {
            LumiSerial = lumiSerial;
            PlateType = plateType;
        }

        /// <summary>Gets the module's serial number.</summary>
        public string LumiSerial { get; }

        /// <summary>Gets the plate in the tray.</summary>
        public PlateTemplate PlateType { get; }
    }

    /// <summary>Stores the scaling factor of the LumiSens module.</summary>
    public class LuminoModuleScalingFactor : InstrumentProcedure
    {
        /// <summary>Initializes a new instance of the <see cref="LuminoModuleScalingFactor"/> class.</summary>
        public LuminoModuleScalingFactor(string lumiSerial, float scalingFactor)
            : base(InstrumentAsyncProcedures.LumiSensorScalingFactorSave)
        {
            LumiSerial = lumiSerial;
            ScalingFactor = scalingFactor;
        }

        /// <summary>Gets the module's serial number.</summary>
        public string LumiSerial { get; }

        /// <summary>Gets the scaling factor.</summary>
        public float ScalingFactor { get; }
    }

    /// <summary>Washes dispensers, optionally soaking between cycles.</summary>
    public class WashProcedure : InstrumentProcedure
    {
        /// <summary>Initializes a new instance of the <see cref="WashProcedure"/> class.</summary>
        public WashProcedure(IList<uint> dispensers, uint washCycles, uint soakTime, InstrumentAsyncProcedures procedure)
            : base(procedure)
        {
            Dispensers = dispensers == null ? null : new List<uint>(dispensers);
            WashCycles = washCycles;
            SoakTime = soakTime;
        }

        /// <summary>Gets the dispensers to wash (a copy: the sender's list may change after sending).</summary>
        public IList<uint> Dispensers { get; }

        /// <summary>Gets the number of wash cycles.</summary>
        public uint WashCycles { get; }

        /// <summary>Gets the soak time in seconds.</summary>
        public uint SoakTime { get; }
    }

    /// <summary>Empties dispensers back into their bottles.</summary>
    public class EmptyProcedure : InstrumentProcedure
    {
        /// <summary>Initializes a new instance of the <see cref="EmptyProcedure"/> class.</summary>
        public EmptyProcedure(Dictionary<uint, uint> syringeSizes)
            : base(InstrumentAsyncProcedures.Empty)
        {
            SyringeSizes = syringeSizes;
        }

        /// <summary>Gets the syringe size in µl per dispenser to empty.</summary>
        public Dictionary<uint, uint> SyringeSizes { get; }
    }
}
