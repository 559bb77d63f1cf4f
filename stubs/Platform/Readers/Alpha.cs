// Stand-in for the Varioskan LUX/Alpha reader library (Brimerel.MIP.Reader.Alpha.Domain): its capability values
// and the LAT module calibration.
namespace Brimerel.MIP.Reader.Alpha.Domain
{
    using System.Collections.Generic;
    using Brimerel.MIP.Platform.Common;
    using Brimerel.MIP.Platform.Domain;

    /// <summary>What a Varioskan with LAT modules allows.</summary>
    public class InstrumentCapability : InstrumentCapabilityBase
    {
        /// <summary>Initializes a new instance of the <see cref="InstrumentCapability"/> class.</summary>
        public InstrumentCapability(Instrument instrument)
            : base(instrument)
        {
            WavelengthRange = new Range<int>(200, 1000);
            EmissionWavelengthRange = new Range<int>(360, 800);
            BandwidthRange = new Range<int>(5, 100);
            DefaultWavelength = 450;
            DefaultBandwidth = 20;
            NameMaximumLength = 400;
            FilterTechnologies = new[] { FilterTechnologyTypes.Luminescence, FilterTechnologyTypes.Alpha, FilterTechnologyTypes.TimeResolvedFluorescence, FilterTechnologyTypes.Absorbance };
            ScalingFactorRange = new Range<decimal>(0.001m, 1000m);
            Syringes = new Dictionary<uint, uint[]> { { 1000, new uint[] { 0, 5, 10, 20 } }, { 5000, new uint[] { 0, 10, 20, 40 } } };
            DefaultPullbackVolumes = new Dictionary<uint, uint> { { 1000, 10 }, { 5000, 20 } };
            ReportTypes = new[]
            {
                ReportType.Summary, ReportType.Definition, ReportType.Pmt, ReportType.Luminoskan, ReportType.Alpha,
                ReportType.AlphaSFilter, ReportType.AbsoluteLuminescence, ReportType.Dispenser, ReportType.Incubation,
                ReportType.ErrorLog, ReportType.MeasurementGraph, ReportType.InstrumentReportTypeSlow
            };
        }
    }

    /// <summary>Calibrates the LAT module and gives it and its TRF and Alpha modules their serial numbers.</summary>
    public class LATModuleCalibrationProcedure : InstrumentProcedure
    {
        /// <summary>Initializes a new instance of the <see cref="LATModuleCalibrationProcedure"/> class.</summary>
        public LATModuleCalibrationProcedure(string lumiSerial, string latTrfSerial, string latAlphaSerial)
            : base(InstrumentAsyncProcedures.LumiSensorCalibrationAscent)
        {
            LumiSerial = lumiSerial;
            LatTrfSerial = latTrfSerial;
            LatAlphaSerial = latAlphaSerial;
        }

        /// <summary>Gets the LAT module's serial number.</summary>
        public string LumiSerial { get; }

        /// <summary>Gets the TRF module's serial number.</summary>
        public string LatTrfSerial { get; }

        /// <summary>Gets the Alpha module's serial number.</summary>
        public string LatAlphaSerial { get; }
    }
}
