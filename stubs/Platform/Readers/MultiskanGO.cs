// Stand-in for the Multiskan GO reader library (Brimerel.MIP.Reader.MultiskanGO.Domain): its capability values.
namespace Brimerel.MIP.Reader.MultiskanGO.Domain
{
    using Brimerel.MIP.Platform.Common;
    using Brimerel.MIP.Platform.Domain;

    /// <summary>What a Multiskan GO allows.</summary>
    public class InstrumentCapability : InstrumentCapabilityBase
    {
        /// <summary>Initializes a new instance of the <see cref="InstrumentCapability"/> class.</summary>
        public InstrumentCapability(Instrument instrument)
            : base(instrument)
        {
            WavelengthRange = new Range<int>(200, 1000);
            BandwidthRange = new Range<int>(2, 5);
            DefaultWavelength = 450;
            DefaultBandwidth = 2;
            FilterTechnologies = new[] { FilterTechnologyTypes.Absorbance };
            ReportTypes = new[] { ReportType.Summary, ReportType.Absorption, ReportType.Incubation, ReportType.Shaking, ReportType.ErrorLog };
        }
    }
}
