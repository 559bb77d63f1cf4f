// Stand-in for the platform's domain (Brimerel.MIP.Platform.Domain): extra instrument settings, power save,
// dispenser parameters and plate templates.
namespace Brimerel.MIP.Platform.Domain
{
    using System;

    /// <summary>Settings of an instrument beyond its modules.</summary>
    public class ExtraInstrumentSettings
    {
        /// <summary>Gets or sets the power save setting (null if never set).</summary>
        public PowerSave PowerSave { get; set; }

        /// <summary>Gets or sets the oxygen target in tenths of % (0 = off).</summary>
        public int GasControlOxygenLevel { get; set; }

        /// <summary>Gets or sets the carbon dioxide target in tenths of % (0 = off).</summary>
        public int GasControlCarbonDioxideLevel { get; set; }

        /// <summary>Gets or sets the scaling factor of the luminometric module.</summary>
        public float LuminoScalingFactory { get; set; }

        /// <summary>Gets or sets the date of the last alignment of the luminometric module.</summary>
        public DateTime LuminoAlignmentDate { get; set; }

        /// <summary>Creates a copy.</summary>
        public ExtraInstrumentSettings Copy()
        {
            var copy = (ExtraInstrumentSettings)MemberwiseClone();
            copy.PowerSave = PowerSave?.Copy();
            return copy;
        }
    }

    /// <summary>Power save setting; two settings are equal when mode and delay are.</summary>
    public class PowerSave : IEquatable<PowerSave>
    {
        /// <summary>Gets or sets the mode.</summary>
        public PowerSaveMode Mode { get; set; }

        /// <summary>Gets or sets the delay in minutes before power save starts.</summary>
        public uint UiDelay { get; set; }

        /// <summary>Compares two settings by value.</summary>
        public static bool operator ==(PowerSave left, PowerSave right)
        {
            return Equals(left, right);
        }

        /// <summary>Compares two settings by value.</summary>
        public static bool operator !=(PowerSave left, PowerSave right)
        {
            return !Equals(left, right);
        }

        /// <summary>Compares with another setting by value.</summary>
        public bool Equals(PowerSave other)
        {
            return !ReferenceEquals(other, null) && Mode == other.Mode && UiDelay == other.UiDelay;
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            return Equals(obj as PowerSave);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            return ((int)Mode * 397) ^ (int)UiDelay;
        }

        /// <summary>Creates a copy.</summary>
        public PowerSave Copy()
        {
            return (PowerSave)MemberwiseClone();
        }
    }

    /// <summary>Configuration of one dispenser.</summary>
    public interface IDispenserParameters
    {
        /// <summary>Gets the dispenser number.</summary>
        uint Dispenser { get; }

        /// <summary>Gets the name.</summary>
        string Name { get; }

        /// <summary>Gets the syringe size in µl.</summary>
        uint SyringeSize { get; }

        /// <summary>Gets the tip type (tip diameter in hundredths of mm).</summary>
        uint TipType { get; }

        /// <summary>Gets the pull-back volume in µl.</summary>
        uint PullBackVolume { get; }

        /// <summary>Gets the tip position.</summary>
        InstrumentTipPosition TipPosition { get; }

        /// <summary>Gets the aspirate speed.</summary>
        uint AspirateSpeed { get; }

        /// <summary>Gets the start speed.</summary>
        uint StartSpeed { get; }

        /// <summary>Gets the top speed.</summary>
        uint TopSpeed { get; }

        /// <summary>Gets the cut-off speed.</summary>
        uint CutOffSpeed { get; }

        /// <summary>Gets the slope.</summary>
        uint Slope { get; }

        /// <summary>Gets when the configuration was set.</summary>
        DateTime WhenSet { get; }
    }

    /// <summary>Configuration of one dispenser.</summary>
    public class DispenserParameters : IDispenserParameters
    {
        /// <summary>Gets or sets the dispenser number.</summary>
        public uint Dispenser { get; set; }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the syringe size in µl.</summary>
        public uint SyringeSize { get; set; }

        /// <summary>Gets or sets the tip type (tip diameter in hundredths of mm).</summary>
        public uint TipType { get; set; }

        /// <summary>Gets or sets the pull-back volume in µl.</summary>
        public uint PullBackVolume { get; set; }

        /// <summary>Gets or sets the tip position.</summary>
        public InstrumentTipPosition TipPosition { get; set; }

        /// <summary>Gets or sets the aspirate speed.</summary>
        public uint AspirateSpeed { get; set; }

        /// <summary>Gets or sets the start speed.</summary>
        public uint StartSpeed { get; set; }

        /// <summary>Gets or sets the top speed.</summary>
        public uint TopSpeed { get; set; }

        /// <summary>Gets or sets the cut-off speed.</summary>
        public uint CutOffSpeed { get; set; }

        /// <summary>Gets or sets the slope.</summary>
        public uint Slope { get; set; }

        /// <summary>Gets or sets when the configuration was set.</summary>
        public DateTime WhenSet { get; set; }

        /// <summary>Creates a copy.</summary>
        public DispenserParameters Copy()
        {
            return (DispenserParameters)MemberwiseClone();
        }
    }

    /// <summary>A plate type.</summary>
    public class PlateTemplate
    {
        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the number of wells.</summary>
        public int WellCount { get; set; }

        /// <summary>Creates a copy.</summary>
        public PlateTemplate Copy()
        {
            return (PlateTemplate)MemberwiseClone();
        }
    }
}
