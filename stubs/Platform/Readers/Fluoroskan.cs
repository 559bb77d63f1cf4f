// Stand-in for the Fluoroskan (Ascent family) reader library (Brimerel.MIP.Reader.Fluoroskan.Domain): its capability values.
namespace Brimerel.MIP.Reader.Fluoroskan.Domain
{
    using Brimerel.MIP.Platform.Common;
    using Brimerel.MIP.Platform.Domain;

    /// <summary>What a Fluoroskan (Ascent family) allows.</summary>
    public class InstrumentCapability : InstrumentCapabilityBase
    {
        /// <summary>Initializes a new instance of the <see cref="InstrumentCapability"/> class.</summary>
        public InstrumentCapability(Instrument instrument)
            : base(instrument)
        {
            WavelengthRange = new Range<int>(320, 750);
            ExcitationWavelengthRange = new Range<int>(320, 700);
            EmissionWavelengthRange = new Range<int>(350, 750);
            DefaultWavelength = 485;
            FilterTechnologies = new[] { FilterTechnologyTypes.FluorescenceIntensity };
            ReportTypes = new[] { ReportType.Summary, ReportType.ExcitationFilter, ReportType.Emission, ReportType.ErrorLog };
        }
    }
}
