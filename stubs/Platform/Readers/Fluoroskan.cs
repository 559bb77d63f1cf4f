// Stand-in for the Fluoroskan (Ascent family) reader library (Brimerel.MIP.Reader.Fluoroskan.Domain): its capability values,
// those of the Ascent base instrument.
namespace Brimerel.MIP.Reader.Fluoroskan.Domain
{
    using Brimerel.MIP.Platform.Domain;

    /// <summary>What a Fluoroskan (Ascent family) allows: what the Ascent base instrument allows.</summary>
    public class InstrumentCapability : AscentBase.Domain.InstrumentCapability
    {
        /// <summary>Initializes a new instance of the <see cref="InstrumentCapability"/> class.</summary>
        public InstrumentCapability(Instrument instrument)
            : base(instrument)
        {
        }
    }
}
