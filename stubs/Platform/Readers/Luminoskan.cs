// Stand-in for the Luminoskan (Ascent family) reader library (Brimerel.MIP.Reader.Luminoskan.Domain): its capability values.
namespace Brimerel.MIP.Reader.Luminoskan.Domain
{
    using Brimerel.MIP.Platform.Common;
    using Brimerel.MIP.Platform.Domain;

    /// <summary>What a Luminoskan (Ascent family) allows.</summary>
    public class InstrumentCapability : InstrumentCapabilityBase
    {
        /// <summary>Initializes a new instance of the <see cref="InstrumentCapability"/> class.</summary>
        public InstrumentCapability(Instrument instrument)
            : base(instrument)
        {
            WavelengthRange = new Range<int>(350, 650);
            DefaultWavelength = 450;
            FilterTechnologies = new[] { FilterTechnologyTypes.Luminescence };
            ReportTypes = new[] { ReportType.Summary, ReportType.Luminoskan, ReportType.ErrorLog };
        }
    }
}
