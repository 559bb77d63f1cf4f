// Stand-in for the Ascent base instrument reader library (Brimerel.MIP.Reader.AscentBase.Domain): its capability values.
namespace Brimerel.MIP.Reader.AscentBase.Domain
{
    using Brimerel.MIP.Platform.Common;
    using Brimerel.MIP.Platform.Domain;

    /// <summary>What a Ascent base instrument allows.</summary>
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
