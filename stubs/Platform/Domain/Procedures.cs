// Stand-in for the platform's domain (Brimerel.MIP.Platform.Domain): the procedures the module sends to an
// instrument; each holds what its constructor and methods are given.
namespace Brimerel.MIP.Platform.Domain
{
    using System;
    using System.Collections.Generic;

    /// <summary>A procedure an instrument runs.</summary>
    public interface IInstrumentProcedure
    {
        /// <summary>Gets which procedure this is; progress events carry it.</summary>
        InstrumentAsyncProcedures Procedure { get; }
    }

    /// <summary>A procedure without parameters (e.g. open or close the tray), and the base of all procedures.</summary>
    public class InstrumentProcedure : IInstrumentProcedure
    {
        /// <summary>Initializes a new instance of the <see cref="InstrumentProcedure"/> class.</summary>
        public InstrumentProcedure(InstrumentAsyncProcedures procedure)
        {
            Procedure = procedure;
        }

        /// <inheritdoc/>
        public InstrumentAsyncProcedures Procedure { get; }
    }

    /// <summary>Adds filters to and deletes filters from the filter wheels.</summary>
    public class DefineFiltersProcedure : InstrumentProcedure
    {
        /// <summary>Initializes a new instance of the <see cref="DefineFiltersProcedure"/> class.</summary>
        public DefineFiltersProcedure()
            : base(InstrumentAsyncProcedures.UpdateFilters)
        {
        }

        /// <summary>Gets the changes in the order given.</summary>
        public IList<FilterChange> Changes { get; } = new List<FilterChange>();

        /// <summary>Adds a filter, or updates the filter of that name at that position.</summary>
        public void AddFilter(uint position, uint wavelength, uint bandwidth, string name, DateTime installationDate, FilterContainerType type)
        {
            Changes.Add(new FilterChange { IsDelete = false, Position = position, Wavelength = wavelength, Bandwidth = bandwidth, Name = name, Date = installationDate, Type = type });
        }

        /// <summary>Deletes the filter of that name at that position.</summary>
        public void DeleteFilter(uint position, uint bandwidth, string name, DateTime date, FilterContainerType type)
        {
            Changes.Add(new FilterChange { IsDelete = true, Position = position, Bandwidth = bandwidth, Name = name, Date = date, Type = type });
        }
    }

    /// <summary>One change of a <see cref="DefineFiltersProcedure"/>.</summary>
    public class FilterChange
    {
        /// <summary>Gets or sets a value indicating whether the filter is deleted (else added).</summary>
        public bool IsDelete { get; set; }

        /// <summary>Gets or sets the wheel position.</summary>
        public uint Position { get; set; }

        /// <summary>Gets or sets the wavelength in nm.</summary>
        public uint Wavelength { get; set; }

        /// <summary>Gets or sets the bandwidth in nm.</summary>
        public uint Bandwidth { get; set; }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the date.</summary>
        public DateTime Date { get; set; }

        /// <summary>Gets or sets the wheel.</summary>
        public FilterContainerType Type { get; set; }
    }

    /// <summary>Adds and deletes filter pairs and luminometric filters, and changes their scaling factors.</summary>
    public class DefineFilterPairsProcedure : InstrumentProcedure
    {
        /// <summary>Initializes a new instance of the <see cref="DefineFilterPairsProcedure"/> class.</summary>
        public DefineFilterPairsProcedure()
            : base(InstrumentAsyncProcedures.UpdateFilterPairs)
        {
        }

        /// <summary>Gets or sets a value indicating whether the changes are written to the instrument.</summary>
        public bool UpdateToInstrument { get; set; }

        /// <summary>Gets or sets a value indicating whether the instrument skips its check of new pairs.</summary>
        public bool SkipFilterValidation { get; set; }

        /// <summary>Gets the changes in the order given.</summary>
        public IList<FilterPairChange> Changes { get; } = new List<FilterPairChange>();

        /// <summary>
        /// Adds a filter pair (or, with excitation position 0, a luminometric filter); for a pair already defined at
        /// these positions the instrument redefines and revalidates it.
        /// </summary>
        public void AddFilterPair(uint exPosition, uint exWavelength, uint emPosition, uint emWavelength, decimal scalingFactorNormal, decimal scalingFactorSmall, DateTime installationDate)
        {
            Changes.Add(Change(FilterPairChangeKind.Add, exPosition, exWavelength, emPosition, emWavelength, scalingFactorNormal, scalingFactorSmall, installationDate));
        }

        /// <summary>Deletes a filter pair (or luminometric filter).</summary>
        public void DeleteFilter(uint exPosition, uint exWavelength, uint emPosition, uint emWavelength, decimal scalingFactorNormal, decimal scalingFactorSmall, DateTime installationDate)
        {
            Changes.Add(Change(FilterPairChangeKind.Delete, exPosition, exWavelength, emPosition, emWavelength, scalingFactorNormal, scalingFactorSmall, installationDate));
        }

        /// <summary>Changes the scaling factors of a filter pair (or luminometric filter).</summary>
        public void ChangeFilterPairScalingFactors(uint exPosition, uint emPosition, decimal scalingFactorNormal, decimal scalingFactorSmall, DateTime timeStamp)
        {
            Changes.Add(Change(FilterPairChangeKind.ScalingFactors, exPosition, 0, emPosition, 0, scalingFactorNormal, scalingFactorSmall, timeStamp));
        }

        private static FilterPairChange Change(FilterPairChangeKind kind, uint exPosition, uint exWavelength, uint emPosition, uint emWavelength, decimal normal, decimal small, DateTime date)
        {
            return new FilterPairChange
            {
                Kind = kind,
                ExPosition = exPosition,
                ExWavelength = exWavelength,
                EmPosition = emPosition,
                EmWavelength = emWavelength,
                ScalingFactorNormal = normal,
                ScalingFactorSmall = small,
                Date = date
            };
        }
    }

    /// <summary>Kind of a <see cref="FilterPairChange"/>.</summary>
    public enum FilterPairChangeKind
    {
        /// <summary>Add a pair.</summary>
        Add,

        /// <summary>Delete a pair.</summary>
        Delete,

        /// <summary>Change the scaling factors of a pair.</summary>
        ScalingFactors
    }

    /// <summary>One change of a <see cref="DefineFilterPairsProcedure"/>.</summary>
    public class FilterPairChange
    {
        /// <summary>Gets or sets the kind.</summary>
        public FilterPairChangeKind Kind { get; set; }

        /// <summary>Gets or sets the excitation position.</summary>
        public uint ExPosition { get; set; }

        /// <summary>Gets or sets the excitation wavelength.</summary>
        public uint ExWavelength { get; set; }

        /// <summary>Gets or sets the emission position.</summary>
        public uint EmPosition { get; set; }

        /// <summary>Gets or sets the emission wavelength.</summary>
        public uint EmWavelength { get; set; }

        /// <summary>Gets or sets the normal-beam scaling factor.</summary>
        public decimal ScalingFactorNormal { get; set; }

        /// <summary>Gets or sets the small-beam scaling factor.</summary>
        public decimal ScalingFactorSmall { get; set; }

        /// <summary>Gets or sets the installation date or time stamp.</summary>
        public DateTime Date { get; set; }
    }

    /// <summary>Changes the configuration of dispensers.</summary>
    public class UpdateDispenserConfigurationProcedure : InstrumentProcedure
    {
        /// <summary>Initializes a new instance of the <see cref="UpdateDispenserConfigurationProcedure"/> class.</summary>
        public UpdateDispenserConfigurationProcedure()
            : base(InstrumentAsyncProcedures.DispenserUpdate)
        {
        }

        /// <summary>Gets the configurations, one per dispenser to change.</summary>
        public IList<DispenserConfiguration> Configurations { get; } = new List<DispenserConfiguration>();

        /// <summary>Adds the configuration of one dispenser.</summary>
        public void AddDispenserConfigurationProcedure(uint dispenser, bool updateSyringeSize, uint syringeSize, bool updateTipType, uint tipType, bool updatePullBackVolume, uint pullBackVolume)
        {
            Configurations.Add(new DispenserConfiguration
            {
                Dispenser = dispenser,
                UpdateSyringeSize = updateSyringeSize,
                SyringeSize = syringeSize,
                UpdateTipType = updateTipType,
                TipType = tipType,
                UpdatePullBackVolume = updatePullBackVolume,
                PullBackVolume = pullBackVolume
            });
        }
    }

    /// <summary>The configuration of one dispenser in an <see cref="UpdateDispenserConfigurationProcedure"/>.</summary>
    public class DispenserConfiguration
    {
        /// <summary>Gets or sets the dispenser number.</summary>
        public uint Dispenser { get; set; }

        /// <summary>Gets or sets a value indicating whether the syringe size changes.</summary>
        public bool UpdateSyringeSize { get; set; }

        /// <summary>Gets or sets the syringe size in µl.</summary>
        public uint SyringeSize { get; set; }

        /// <summary>Gets or sets a value indicating whether the tip type changes.</summary>
        public bool UpdateTipType { get; set; }

        /// <summary>Gets or sets the tip type.</summary>
        public uint TipType { get; set; }

        /// <summary>Gets or sets a value indicating whether the pull-back volume changes.</summary>
        public bool UpdatePullBackVolume { get; set; }

        /// <summary>Gets or sets the pull-back volume in µl.</summary>
        public uint PullBackVolume { get; set; }
    }

    /// <summary>Changes one extra setting: auto-prime volume, power save, incubator temperature or gas levels.</summary>
    public class ExtraDataUpdateProcedure : InstrumentProcedure
    {
        /// <summary>Initializes a new instance changing the auto-prime volume.</summary>
        public ExtraDataUpdateProcedure(AutoPrimeVolume autoPrimeVolume)
            : base(InstrumentAsyncProcedures.UpdateAutoPrimeVolume)
        {
            AutoPrimeVolume = autoPrimeVolume;
        }

        /// <summary>Initializes a new instance changing power save.</summary>
        public ExtraDataUpdateProcedure(PowerSave powerSave)
            : base(InstrumentAsyncProcedures.UpdatePower)
        {
            PowerSave = powerSave;
        }

        /// <summary>Initializes a new instance changing the incubator temperature.</summary>
        public ExtraDataUpdateProcedure(short temperature)
            : base(InstrumentAsyncProcedures.UpdateTemperature)
        {
            Temperature = temperature;
        }

        /// <summary>Initializes a new instance changing the gas levels.</summary>
        public ExtraDataUpdateProcedure(int? oxygenLevel, int? carbonDioxideLevel)
            : base(InstrumentAsyncProcedures.UpdateGasSettings)
        {
            OxygenLevel = oxygenLevel;
            CarbonDioxideLevel = carbonDioxideLevel;
        }

        /// <summary>Gets the auto-prime volume.</summary>
        public AutoPrimeVolume AutoPrimeVolume { get; }

        /// <summary>Gets the power save setting.</summary>
        public PowerSave PowerSave { get; }

        /// <summary>Gets the temperature in tenths of °C.</summary>
        public short Temperature { get; }

        /// <summary>Gets the oxygen level in tenths of %.</summary>
        public int? OxygenLevel { get; }

        /// <summary>Gets the carbon dioxide level in tenths of %.</summary>
        public int? CarbonDioxideLevel { get; }
    }

    /// <summary>Asks the instrument for report data.</summary>
    public class GetReportsProcedure : InstrumentProcedure
    {
        /// <summary>Initializes a new instance of the <see cref="GetReportsProcedure"/> class.</summary>
        public GetReportsProcedure(IList<ReportType> reportTypes)
            : base(InstrumentAsyncProcedures.BuildReport)
        {
            ReportTypes = reportTypes;
        }

        /// <summary>Gets the report groups wanted.</summary>
        public IList<ReportType> ReportTypes { get; }
    }

    /// <summary>Moves a stepper (e.g. a filter wheel) to a position.</summary>
    public class PositionStepperProcedure : InstrumentProcedure
    {
        /// <summary>Initializes a new instance of the <see cref="PositionStepperProcedure"/> class.</summary>
        public PositionStepperProcedure(int stepperNumber, int position)
            : base(InstrumentAsyncProcedures.FilterPositionStepperUpdate)
        {
            StepperNumber = stepperNumber;
            Position = position;
        }

        /// <summary>Gets the stepper.</summary>
        public int StepperNumber { get; }

        /// <summary>Gets the position in steps.</summary>
        public int Position { get; }
    }
}
