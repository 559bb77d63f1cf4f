// Stand-in for the platform's common library (Brimerel.MIP.Platform.Common): Range<T>, an inclusive range of
// values (filter wavelengths, bandwidths, scaling factors).
namespace Brimerel.MIP.Platform.Common
{
    using System;

    /// <summary>An inclusive range from <see cref="Min"/> to <see cref="Max"/>.</summary>
    public class Range<T> where T : IComparable<T>
    {
        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="Range{T}"/> class.</summary>
        public Range(T min, T max)
        {
            Min = min;
            Max = max;
        }

        #endregion

        #region Properties

        /// <summary>Gets the smallest allowed value.</summary>
        public T Min { get; }

        /// <summary>Gets the largest allowed value.</summary>
        public T Max { get; }

        #endregion

        #region Public Methods

        /// <summary>Tells whether <paramref name="value"/> lies within the range.</summary>
        public bool Contains(T value)
        {
            return value.CompareTo(Min) >= 0 && value.CompareTo(Max) <= 0;
        }

        #endregion
    }
}
