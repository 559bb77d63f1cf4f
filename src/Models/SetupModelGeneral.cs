namespace Brimerel.MIP.UI.InstrumentModule.Models
{
    using System;
    using System.Collections.Generic;
    using Platform.Domain;

    /// <summary>
    /// The general tab of the instrument setup: temperature, power save and gas control with their limits.
    /// </summary>
    public class SetupModelGeneral : Platform.Common.NotifyBaseClass
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SetupModelGeneral"/> class.
        /// </summary>
        /// <param name="instrument">The instrument whose general settings these are.</param>
        public SetupModelGeneral(Instrument instrument)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the general tab is shown.
        /// </summary>
        public bool HasGeneral { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the instrument has an incubator.
        /// </summary>
        public bool HasTemperatureControl { get; set; }

        /// <summary>
        /// Gets or sets the lowest settable temperature in °C.
        /// </summary>
        public int TempLowLimit { get; set; }

        /// <summary>
        /// Gets or sets the highest settable temperature in °C.
        /// </summary>
        public int TempHighLimit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the incubator is switched on.
        /// </summary>
        public bool TemperatureInUse
        {
            get
            {
                return Get<bool>();
            }
            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// Gets or sets the incubator temperature in °C, kept within its limits.
        /// </summary>
        public double Temperature
        {
            get
            {
                return Get<double>();
            }
            set
            {
                // Clamps into [TempLowLimit, TempHighLimit]. With limits 20 and 45, setting 50
                // stores 45 and 10 stores 20. Because Min is applied last, a low limit above the
                // high limit makes every value the high limit. The limits are read only here, so
                // changing them later does not re-clamp a stored temperature.
                Set(Math.Min(Math.Max(value, TempLowLimit), TempHighLimit));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the instrument has power save control.
        /// </summary>
        public bool HasPowerControl { get; set; }

        /// <summary>
        /// Gets or sets the lowest power save delay.
        /// </summary>
        public int PowerLowLimit { get; set; }

        /// <summary>
        /// Gets or sets the highest power save delay.
        /// </summary>
        public int PowerHighLimit { get; set; }

        /// <summary>
        /// Gets or sets the power save delays to choose from.
        /// </summary>
        public List<int> PowerValueSet { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether power save is switched on.
        /// </summary>
        public bool PowerSaveInUse
        {
            get
            {
                return Get<bool>();
            }
            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the delay is entered within the limits (otherwise chosen from <see cref="PowerValueSet"/>).
        /// </summary>
        public bool PowerSaveValueModeRanged { get; set; }

        /// <summary>
        /// Gets or sets the power save mode.
        /// </summary>
        public PowerSaveMode PowerSaveMode
        {
            get
            {
                return Get<PowerSaveMode>();
            }
            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// Gets or sets the power save delay, kept within its limits.
        /// </summary>
        public int PowerDelay
        {
            get
            {
                return Get<int>();
            }
            set
            {
                // The clamp applies even when PowerSaveValueModeRanged is false. An entry from
                // PowerValueSet outside the limits is stored as the nearest limit. With limits 5
                // and 60, a choice of 120 becomes 60.
                Set(Math.Min(Math.Max(value, PowerLowLimit), PowerHighLimit));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the instrument has gas control.
        /// </summary>
        public bool HasGasControl { get; set; }

        /// <summary>
        /// Gets or sets the lowest oxygen level in %.
        /// </summary>
        public decimal OxygenLowLimit { get; set; }

        /// <summary>
        /// Gets or sets the highest oxygen level in %.
        /// </summary>
        public decimal OxygenHighLimit { get; set; }

        /// <summary>
        /// Gets or sets the lowest carbon dioxide level in %.
        /// </summary>
        public decimal CarbonDioxideLowLimit { get; set; }

        /// <summary>
        /// Gets or sets the highest carbon dioxide level in %.
        /// </summary>
        public decimal CarbonDioxideHighLimit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether oxygen is controlled.
        /// </summary>
        public bool UseOxygenControl
        {
            get
            {
                return Get<bool>();
            }
            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// Gets or sets the target oxygen level in %, kept within its limits.
        /// </summary>
        public decimal TargetOxygenLevel
        {
            get
            {
                return Get<decimal>();
            }
            set
            {
                // Same clamp order as Temperature. With limits 1.0 and 21.0, 25.5 is stored as
                // 21.0. Changing OxygenLowLimit or OxygenHighLimit later leaves an already stored
                // target unchanged.
                Set(Math.Min(Math.Max(value, OxygenLowLimit), OxygenHighLimit));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether carbon dioxide is controlled.
        /// </summary>
        public bool UseCarbonDioxideControl
        {
            get
            {
                return Get<bool>();
            }
            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// Gets or sets the target carbon dioxide level in %, kept within its limits.
        /// </summary>
        public decimal TargetCarbonDioxideLevel
        {
            get
            {
                return Get<decimal>();
            }
            set
            {
                // With limits 0.0 and 10.0, -1 is stored as 0.0 and 12.5 as 10.0. If the low limit
                // exceeds the high limit, the high limit always wins.
                Set(Math.Min(Math.Max(value, CarbonDioxideLowLimit), CarbonDioxideHighLimit));
            }
        }

        #endregion
    }
}
