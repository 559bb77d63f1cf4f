// Stand-in for the Fluoroskan FL (Ascent family) reader library (Brimerel.MIP.Reader.FluoroskanFL.Domain): its capability values,
// those of the Ascent base instrument with luminescence added.
namespace Brimerel.MIP.Reader.FluoroskanFL.Domain
{
    using Brimerel.MIP.Platform.Domain;

    /// <summary>What a Fluoroskan FL (Ascent family) allows.</summary>
    public class InstrumentCapability : AscentBase.Domain.InstrumentCapability
    {
        /// <summary>Initializes a new instance of the <see cref="InstrumentCapability"/> class.</summary>
        public InstrumentCapability(Instrument instrument)
            : base(instrument)
        {
            FilterTechnologies = new[] { FilterTechnologyTypes.FluorescenceIntensity, FilterTechnologyTypes.Luminescence };
            ReportTypes = new[] { ReportType.Summary, ReportType.ExcitationFilter, ReportType.Emission, ReportType.Luminoskan, ReportType.ErrorLog };
        }
    }
}
