// Stand-in for the platform's domain (Brimerel.MIP.Platform.Domain): IInsturmentCapability (sic, the module's
// spelling) and the base the reader capabilities of Brimerel.MIP.Reader.<X>.Domain fill with their values.
namespace Brimerel.MIP.Platform.Domain
{
    using System.Collections.Generic;
    using System.Linq;
    using Brimerel.MIP.Platform.Common;

    /// <summary>What an instrument family allows: filter ranges and defaults, dispensers, scaling factors, reports.</summary>
    public interface IInsturmentCapability
    {
        /// <summary>Gets the allowed filter bandwidths in nm.</summary>
        Range<int> GetFilterBandwidthRange();

        /// <summary>Gets the allowed filter wavelengths in nm.</summary>
        Range<int> GetFilterWavelengthRange();

        /// <summary>Gets the allowed wavelengths of one wheel in nm.</summary>
        Range<int> GetFilterWavelengthRange(FilterContainerType type);

        /// <summary>Gets the longest filter name.</summary>
        int GetFilterNameMaximumLength();

        /// <summary>Gets the pattern names must match.</summary>
        string GetInstrumentStringValidationRegexp();

        /// <summary>Gets the measurement technologies of the filters.</summary>
        IEnumerable<FilterTechnologyTypes> GetFilterTechnologies();

        /// <summary>Gets the technology of a new filter.</summary>
        FilterTechnologyTypes GetDefaultFilterTechnology();

        /// <summary>Gets the allowed scaling factors of filter pairs.</summary>
        Range<decimal> GetScalingFactorRange();

        /// <summary>Gets the bandwidth of a new filter (null: filters carry none).</summary>
        int? GetFilterDefaultBandwidth();

        /// <summary>Gets the wavelength of a new filter.</summary>
        int GetFilterDefaultWavelength();

        /// <summary>Gets the syringe sizes the dispensers take.</summary>
        IEnumerable<uint> GetDispencerSyringeSizes();

        /// <summary>Gets the pull-back volumes allowed with a syringe size.</summary>
        IEnumerable<uint> GetDispencerPullbackVolumes(uint syringeSize);

        /// <summary>Gets the default pull-back volume of a syringe size.</summary>
        uint GetDefaultPullbackVolume(uint syringeSize);

        /// <summary>Gets the report groups the instrument delivers.</summary>
        IEnumerable<ReportType> GetSupportedReportTypes();
    }

    /// <summary>Base of the reader capabilities: answers from the values a reader family sets.</summary>
    public abstract class InstrumentCapabilityBase : IInsturmentCapability
    {
        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="InstrumentCapabilityBase"/> class.</summary>
        protected InstrumentCapabilityBase(Instrument instrument)
        {
            BandwidthRange = new Range<int>(2, 50);
            ScalingFactorRange = new Range<decimal>(0.01m, 100m);
            NameMaximumLength = 20;
            StringValidationRegexp = @"^[\x20-\x25\x27-\x7E]+$";
            FilterTechnologies = new[] { FilterTechnologyTypes.None };
            Syringes = new Dictionary<uint, uint[]>();
            DefaultPullbackVolumes = new Dictionary<uint, uint>();
            ReportTypes = new[] { ReportType.Summary, ReportType.ErrorLog };
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets the wavelength range of all wheels.</summary>
        protected Range<int> WavelengthRange { get; set; }

        /// <summary>Gets or sets the wavelength range of the excitation wheel.</summary>
        protected Range<int> ExcitationWavelengthRange { get; set; }

        /// <summary>Gets or sets the wavelength range of the emission wheel.</summary>
        protected Range<int> EmissionWavelengthRange { get; set; }

        /// <summary>Gets or sets the bandwidth range.</summary>
        protected Range<int> BandwidthRange { get; set; }

        /// <summary>Gets or sets the scaling factor range.</summary>
        protected Range<decimal> ScalingFactorRange { get; set; }

        /// <summary>Gets or sets the bandwidth of a new filter.</summary>
        protected int? DefaultBandwidth { get; set; }

        /// <summary>Gets or sets the wavelength of a new filter.</summary>
        protected int DefaultWavelength { get; set; }

        /// <summary>Gets or sets the longest filter name.</summary>
        protected int NameMaximumLength { get; set; }

        /// <summary>Gets or sets the name pattern.</summary>
        protected string StringValidationRegexp { get; set; }

        /// <summary>Gets or sets the filter technologies; the first is the default.</summary>
        protected FilterTechnologyTypes[] FilterTechnologies { get; set; }

        /// <summary>Gets or sets the pull-back volumes per syringe size.</summary>
        protected Dictionary<uint, uint[]> Syringes { get; set; }

        /// <summary>Gets or sets the default pull-back volume per syringe size.</summary>
        protected Dictionary<uint, uint> DefaultPullbackVolumes { get; set; }

        /// <summary>Gets or sets the supported report groups.</summary>
        protected ReportType[] ReportTypes { get; set; }

        #endregion

        #region Public Methods

        /// <inheritdoc/>
        public Range<int> GetFilterBandwidthRange()
        {
            return BandwidthRange;
        }

        /// <inheritdoc/>
        public Range<int> GetFilterWavelengthRange()
        {
            return WavelengthRange;
        }

        /// <inheritdoc/>
        public Range<int> GetFilterWavelengthRange(FilterContainerType type)
        {
            switch (type)
            {
                case FilterContainerType.Excitation:
                    return ExcitationWavelengthRange ?? WavelengthRange;
                case FilterContainerType.Emission:
                    return EmissionWavelengthRange ?? WavelengthRange;
                default:
                    return WavelengthRange;
            }
        }

        /// <inheritdoc/>
        public int GetFilterNameMaximumLength()
        {
            return NameMaximumLength;
        }

        /// <inheritdoc/>
        public string GetInstrumentStringValidationRegexp()
        {
            return StringValidationRegexp;
        }

        /// <inheritdoc/>
        public IEnumerable<FilterTechnologyTypes> GetFilterTechnologies()
        {
            return FilterTechnologies.ToList();
        }

        /// <inheritdoc/>
        public FilterTechnologyTypes GetDefaultFilterTechnology()
        {
            return FilterTechnologies.First();
        }

        /// <inheritdoc/>
        public Range<decimal> GetScalingFactorRange()
        {
            return ScalingFactorRange;
        }

        /// <inheritdoc/>
        public int? GetFilterDefaultBandwidth()
        {
            return DefaultBandwidth;
        }

        /// <inheritdoc/>
        public int GetFilterDefaultWavelength()
        {
            return DefaultWavelength;
        }

        /// <inheritdoc/>
        public IEnumerable<uint> GetDispencerSyringeSizes()
        {
            return Syringes.Keys.OrderBy(s => s).ToList();
        }

        /// <inheritdoc/>
        public IEnumerable<uint> GetDispencerPullbackVolumes(uint syringeSize)
        {
            uint[] volumes;
            return Syringes.TryGetValue(syringeSize, out volumes) ? volumes.ToList() : new List<uint>();
        }

        /// <inheritdoc/>
        public uint GetDefaultPullbackVolume(uint syringeSize)
        {
            uint volume;
            return DefaultPullbackVolumes.TryGetValue(syringeSize, out volume) ? volume : 0;
        }

        /// <inheritdoc/>
        public IEnumerable<ReportType> GetSupportedReportTypes()
        {
            return ReportTypes.ToList();
        }

        #endregion
    }
}
