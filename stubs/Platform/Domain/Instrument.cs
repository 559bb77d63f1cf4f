// Stand-in for the platform's domain (Brimerel.MIP.Platform.Domain): Instrument with its type info
// (InstrumentTypeInfo, deliberately not named InstrumentType: the module has an enum of that name),
// InstrumentInfo and InstrumentIdentification (the instrument types the application supports).
namespace Brimerel.MIP.Platform.Domain
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>Type of an instrument: product and variant.</summary>
    public class InstrumentTypeInfo
    {
        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="InstrumentTypeInfo"/> class.</summary>
        public InstrumentTypeInfo(int id, short productId, string identifier)
        {
            Id = id;
            ProductId = productId;
            Identifier = identifier;
        }

        #endregion

        #region Properties

        /// <summary>Gets the platform's id of the type.</summary>
        public int Id { get; }

        /// <summary>Gets the product id (3001, 3020, 357, 1510, 374, ...).</summary>
        public short ProductId { get; }

        /// <summary>Gets the variant name.</summary>
        public string Identifier { get; }

        #endregion
    }

    /// <summary>The instrument types the application knows.</summary>
    public static class InstrumentIdentification
    {
        #region Fields

        /// <summary>Varioskan Flash.</summary>
        public static readonly InstrumentTypeInfo VarioskanFlash = new InstrumentTypeInfo(1, 3001, "Varioskan Flash");

        /// <summary>Varioskan LUX (LAT modules, Alpha capability).</summary>
        public static readonly InstrumentTypeInfo VarioskanLux = new InstrumentTypeInfo(2, 3020, "Varioskan LUX");

        /// <summary>Multiskan FC.</summary>
        public static readonly InstrumentTypeInfo MultiskanFC = new InstrumentTypeInfo(3, 357, "Multiskan FC");

        /// <summary>Multiskan GO.</summary>
        public static readonly InstrumentTypeInfo MultiskanGO = new InstrumentTypeInfo(4, 1510, "Multiskan GO");

        /// <summary>Multiskan Sky.</summary>
        public static readonly InstrumentTypeInfo MultiskanSky = new InstrumentTypeInfo(5, 1530, "Multiskan Sky");

        /// <summary>accuSkan GO.</summary>
        public static readonly InstrumentTypeInfo AccuSkanGO = new InstrumentTypeInfo(6, 1540, "accuSkan GO");

        /// <summary>Fluoroskan (Ascent family).</summary>
        public static readonly InstrumentTypeInfo Fluoroskan = new InstrumentTypeInfo(7, 374, "Fluoroskan");

        /// <summary>Fluoroskan FL (Ascent family, fluorescence and luminescence).</summary>
        public static readonly InstrumentTypeInfo FluoroskanFL = new InstrumentTypeInfo(8, 374, "Fluoroskan FL");

        /// <summary>Luminoskan (Ascent family).</summary>
        public static readonly InstrumentTypeInfo Luminoskan = new InstrumentTypeInfo(9, 392, "Luminoskan");

        /// <summary>Ascent base instrument.</summary>
        public static readonly InstrumentTypeInfo AscentBase = new InstrumentTypeInfo(10, 3233, "Ascent & Base");

        #endregion

        #region Public Methods

        /// <summary>Gets the ids of the instrument types the application supports.</summary>
        public static IList<int> GetSupportedInstrumentTypes()
        {
            return new[] { VarioskanFlash, VarioskanLux, MultiskanFC, MultiskanGO, MultiskanSky, AccuSkanGO, Fluoroskan, FluoroskanFL, Luminoskan, AscentBase }
                .Select(t => t.Id).ToList();
        }

        #endregion
    }

    /// <summary>Serial number and state of an instrument the service currently sees.</summary>
    public class InstrumentInfo
    {
        /// <summary>Gets or sets the serial number.</summary>
        public string SerialNumber { get; set; }

        /// <summary>Gets or sets the state.</summary>
        public InstrumentState State { get; set; }
    }

    /// <summary>An instrument with its configuration: modules, filter wheels, dispensers and extra settings.</summary>
    public class Instrument
    {
        #region Properties

        /// <summary>Gets or sets the serial number.</summary>
        public string SerialNumber { get; set; }

        /// <summary>Gets or sets the user-given name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the type.</summary>
        public InstrumentTypeInfo InstrumentType { get; set; }

        /// <summary>Gets or sets the communication protocol description (XML with a <c>type</c> attribute).</summary>
        public string CommProtocol { get; set; }

        /// <summary>Gets or sets a value indicating whether the instrument is a software simulator.</summary>
        public bool IsSimulator { get; set; }

        /// <summary>Gets or sets the incubator set temperature in tenths of °C (0 = off).</summary>
        public int IncubatorSetTemperature { get; set; }

        /// <summary>Gets or sets the auto-prime volume of the dispensers.</summary>
        public AutoPrimeVolume AutoPrimeSetting { get; set; }

        /// <summary>Gets or sets the modules.</summary>
        public IList<InstrumentModule> InstrumentModules { get; set; } = new List<InstrumentModule>();

        /// <summary>Gets or sets the dispensers.</summary>
        public IList<DispenserParameters> Dispensers { get; set; } = new List<DispenserParameters>();

        /// <summary>Gets or sets the extra settings.</summary>
        public ExtraInstrumentSettings ExtraSettings { get; set; } = new ExtraInstrumentSettings();

        #endregion

        #region Public Methods

        /// <summary>Gets the extra settings.</summary>
        public ExtraInstrumentSettings GetExtraSettings()
        {
            return ExtraSettings;
        }

        /// <summary>Gets the dispenser parameters.</summary>
        public IEnumerable<IDispenserParameters> GetDispenserParameters()
        {
            return Dispensers.Cast<IDispenserParameters>().ToList();
        }

        /// <summary>Gets the modules.</summary>
        public IEnumerable<InstrumentModule> GetInstrumentModules(bool includeFromDetectionOnly, bool includeSubModules)
        {
            var modules = includeSubModules ? AllModules() : InstrumentModules;
            return modules.Where(m => includeFromDetectionOnly || !m.IsFromDetectionOnly).ToList();
        }

        /// <summary>Gets the display names of all modules.</summary>
        public IEnumerable<string> GetModuleDisplayNames()
        {
            return AllModules().Select(m => m.Name).Where(n => !string.IsNullOrEmpty(n)).ToList();
        }

        /// <summary>Gets the filter wheels of all modules.</summary>
        public IList<FilterContainer> GetFilterContainers()
        {
            return AllModules().SelectMany(m => m.FilterContainers).ToList();
        }

        /// <summary>Gets the filter pair definitions of all modules.</summary>
        public IEnumerable<FilterPairContainer> GetFilterPairContainers()
        {
            return AllModules().SelectMany(m => m.FilterPairContainers).ToList();
        }

        /// <summary>Tells whether an incubator is installed.</summary>
        public bool IsIncubatorInstalled()
        {
            return AllModules().Any(m => m.Kind == InstrumentModuleKind.Incubator);
        }

        /// <summary>Tells whether a gas control is installed.</summary>
        public bool IsGasControlInstalled()
        {
            return AllModules().Any(m => m.Kind == InstrumentModuleKind.GasControl);
        }

        /// <summary>Creates a deep copy.</summary>
        public Instrument Copy()
        {
            var copy = (Instrument)MemberwiseClone();
            copy.InstrumentModules = InstrumentModules.Select(m => m.Copy()).ToList();
            copy.Dispensers = Dispensers.Select(d => d.Copy()).ToList();
            copy.ExtraSettings = ExtraSettings.Copy();
            return copy;
        }

        #endregion

        #region Methods

        private IEnumerable<InstrumentModule> AllModules()
        {
            return Flatten(InstrumentModules);
        }

        private static IEnumerable<InstrumentModule> Flatten(IEnumerable<InstrumentModule> modules)
        {
            return modules.SelectMany(m => new[] { m }.Concat(Flatten(m.InstrumentModules)));
        }

        #endregion
    }

    /// <summary>A module of an instrument (optics, LumiSens, LAT, dispenser, incubator, ...).</summary>
    public class InstrumentModule
    {
        #region Properties

        /// <summary>Gets or sets the display name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the kind.</summary>
        public InstrumentModuleKind Kind { get; set; }

        /// <summary>Gets or sets the serial number.</summary>
        public string SerialNumber { get; set; }

        /// <summary>Gets or sets the date of the last calibration (null if never calibrated).</summary>
        public DateTime? CalibrationDate { get; set; }

        /// <summary>Gets or sets a value indicating whether the module was only detected, not configured.</summary>
        public bool IsFromDetectionOnly { get; set; }

        /// <summary>Gets or sets the filter wheels.</summary>
        public IList<FilterContainer> FilterContainers { get; set; } = new List<FilterContainer>();

        /// <summary>Gets or sets the filter pair definitions.</summary>
        public IList<FilterPairContainer> FilterPairContainers { get; set; } = new List<FilterPairContainer>();

        /// <summary>Gets or sets the sub-modules.</summary>
        public IList<InstrumentModule> InstrumentModules { get; set; } = new List<InstrumentModule>();

        #endregion

        #region Public Methods

        /// <summary>Tells whether this is a luminometric module (LumiSens or LAT).</summary>
        public bool IsLuminoModule()
        {
            return Kind == InstrumentModuleKind.Luminometric || Kind == InstrumentModuleKind.Lat;
        }

        /// <summary>Tells whether this is the TRF module of a LAT module.</summary>
        public bool IsLATTRFModule()
        {
            return Kind == InstrumentModuleKind.LatTrf;
        }

        /// <summary>Tells whether this is the Alpha module of a LAT module.</summary>
        public bool IsLATAlphaModule()
        {
            return Kind == InstrumentModuleKind.LatAlpha;
        }

        /// <summary>Creates a deep copy.</summary>
        public InstrumentModule Copy()
        {
            var copy = (InstrumentModule)MemberwiseClone();
            copy.FilterContainers = FilterContainers.Copy();
            copy.FilterPairContainers = FilterPairContainers.Select(c => c.Copy()).ToList();
            copy.InstrumentModules = InstrumentModules.Select(m => m.Copy()).ToList();
            return copy;
        }

        #endregion
    }
}
