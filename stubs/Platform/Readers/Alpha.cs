// Stand-in for the Varioskan LUX/Alpha reader library (Brimerel.MIP.Reader.Alpha.Domain): its capability values,
// those of the Varioskan Flash with the LAT modules' emission range, technologies and report groups, and the LAT
// module calibration.
namespace Brimerel.MIP.Reader.Alpha.Domain
{
    using Brimerel.MIP.Platform.Common;
    using Brimerel.MIP.Platform.Domain;

    /// <summary>What a Varioskan with LAT modules allows.</summary>
    public class InstrumentCapability : VarioskanFlash.Domain.InstrumentCapability
    {
        /// <summary>Initializes a new instance of the <see cref="InstrumentCapability"/> class.</summary>
        public InstrumentCapability(Instrument instrument)
            : base(instrument)
        {
            EmissionWavelengthRange = new Range<int>(360, 800);
            FilterTechnologies = new[] { FilterTechnologyTypes.Luminescence, FilterTechnologyTypes.Alpha, FilterTechnologyTypes.TimeResolvedFluorescence, FilterTechnologyTypes.Absorbance };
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
