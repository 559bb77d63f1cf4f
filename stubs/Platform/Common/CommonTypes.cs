// Stand-in for the platform's common library (Brimerel.MIP.Platform.Common): NotConnectedException,
// DeviceStatus (instrument completion codes), PlatformCommonConst and the decimal digit-count extension.
namespace Brimerel.MIP.Platform.Common
{
    using System;

    /// <summary>Thrown when an instrument cannot be reached.</summary>
    public class NotConnectedException : Exception
    {
        /// <summary>Initializes a new instance of the <see cref="NotConnectedException"/> class.</summary>
        public NotConnectedException(string message)
            : base(message)
        {
        }
    }

    /// <summary>Completion codes an instrument reports for a procedure.</summary>
    public enum DeviceStatus
    {
        /// <summary>The procedure completed.</summary>
        ok = 0,

        /// <summary>The instrument is not connected.</summary>
        not_connected = 10,

        /// <summary>The instrument's check of a filter (pair) failed; the check may be skipped.</summary>
        filter_validation_failed = 22,

        /// <summary>A setting does not fit the instrument (position, range, module).</summary>
        settings_wrong_setting = 30,

        /// <summary>The excitation wavelength is not below the emission wavelength.</summary>
        invalid_side_wavelengts_delivered = 31,

        /// <summary>The instrument does not support the procedure.</summary>
        not_supported = 50,

        /// <summary>The procedure was aborted.</summary>
        procedure_aborted = 90,

        /// <summary>The instrument is running another procedure.</summary>
        instrument_busy = 91
    }

    /// <summary>Constants shared by the platform.</summary>
    public static class PlatformCommonConst
    {
        /// <summary>The smallest date the platform stores; dates at or below it count as not set.</summary>
        public static readonly DateTime DATETIME_MIN = new DateTime(1753, 1, 1);
    }

    /// <summary>Extensions on numbers.</summary>
    public static class NumberExtensions
    {
        /// <summary>Gets the number of decimal places <paramref name="value"/> needs (trailing zeros not counted).</summary>
        public static int GetNumberOfDigits(this decimal value)
        {
            var digits = 0;
            var rest = Math.Abs(value);
            while (rest != decimal.Truncate(rest) && digits < 28)
            {
                rest = (rest - decimal.Truncate(rest)) * 10;
                digits++;
            }

            return digits;
        }
    }
}
