// Stand-in for the Multiskan FC reader library (Brimerel.MIP.Reader.MultiskanFC.Domain): its capability values.
namespace Brimerel.MIP.Reader.MultiskanFC.Domain
{
    using Brimerel.MIP.Platform.Common;
    using Brimerel.MIP.Platform.Domain;

    /// <summary>What a Multiskan FC allows.</summary>
    public class InstrumentCapability : InstrumentCapabilityBase
    {
        /// <summary>Initializes a new instance of the <see cref="InstrumentCapability"/> class.</summary>
        public InstrumentCapability(Instrument instrument)
            : base(instrument)
        {
            WavelengthRange = new Range<int>(340, 850);
            BandwidthRange = new Range<int>(2, 20);
            DefaultWavelength = 405;
            FilterTechnologies = new[] { FilterTechnologyTypes.Absorbance };
            ReportTypes = new[] { ReportType.Summary, ReportType.Fc, ReportType.Incubation, ReportType.Shaking, ReportType.ErrorLog };
        }
    }
}
