// Stand-in for the platform's domain (Brimerel.MIP.Platform.Domain): filters, filter pairs, their containers
// (filter wheels) with the deep copies the view models diff against, and the ToObservable extension.
namespace Brimerel.MIP.Platform.Domain
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>A filter in a wheel position.</summary>
    public class Filter
    {
        /// <summary>Gets or sets the id.</summary>
        public Guid Id { get; set; }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the wheel position (1-based).</summary>
        public int Position { get; set; }

        /// <summary>Gets or sets the centre wavelength in nm.</summary>
        public int Wavelength { get; set; }

        /// <summary>Gets or sets the bandwidth in nm (null when not given).</summary>
        public int? Bandwidth { get; set; }

        /// <summary>Gets or sets the installation date.</summary>
        public DateTime InstallationDate { get; set; }

        /// <summary>Creates a copy.</summary>
        public Filter Copy()
        {
            return (Filter)MemberwiseClone();
        }
    }

    /// <summary>A filter pair (excitation and emission filter) or, with excitation position 0, a luminometric filter.</summary>
    public class FilterPair
    {
        /// <summary>Gets or sets the id.</summary>
        public Guid Id { get; set; }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the installation date.</summary>
        public DateTime InstallationDate { get; set; }

        /// <summary>Gets or sets the excitation wheel position (0 for a luminometric filter).</summary>
        public int ExcitationPosition { get; set; }

        /// <summary>Gets or sets the excitation wavelength in nm (0 for a luminometric filter).</summary>
        public int ExcitationWavelength { get; set; }

        /// <summary>Gets or sets the emission wheel position.</summary>
        public int EmissionPosition { get; set; }

        /// <summary>Gets or sets the emission wavelength in nm (0 for the open position).</summary>
        public int EmissionWavelength { get; set; }

        /// <summary>Gets or sets the scaling factor for the normal beam.</summary>
        public decimal ScalingFactorNormal { get; set; }

        /// <summary>Gets or sets the scaling factor for the small beam.</summary>
        public decimal ScalingFactorSmall { get; set; }

        /// <summary>Creates a copy.</summary>
        public FilterPair Copy()
        {
            return (FilterPair)MemberwiseClone();
        }
    }

    /// <summary>A filter wheel.</summary>
    public class FilterContainer
    {
        /// <summary>Gets or sets the id.</summary>
        public Guid Id { get; set; }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the role of the wheel.</summary>
        public FilterContainerType Type { get; set; }

        /// <summary>Gets or sets the number of filter positions.</summary>
        public int NumSlots { get; set; }

        /// <summary>Gets or sets the filters.</summary>
        public IList<Filter> Filters { get; set; } = new List<Filter>();

        /// <summary>Creates a deep copy.</summary>
        public FilterContainer Copy()
        {
            var copy = (FilterContainer)MemberwiseClone();
            copy.Filters = Filters.Select(f => f.Copy()).ToList();
            return copy;
        }
    }

    /// <summary>The filter pairs and luminometric filters defined on a fluorometer.</summary>
    public class FilterPairContainer
    {
        /// <summary>Gets or sets the number of pair slots.</summary>
        public int NumSlots { get; set; }

        /// <summary>Gets or sets the filter pairs.</summary>
        public IList<FilterPair> FilterPairs { get; set; } = new List<FilterPair>();

        /// <summary>Creates a deep copy.</summary>
        public FilterPairContainer Copy()
        {
            var copy = (FilterPairContainer)MemberwiseClone();
            copy.FilterPairs = FilterPairs.Select(p => p.Copy()).ToList();
            return copy;
        }
    }

    /// <summary>Extensions on domain collections.</summary>
    public static class DomainCollectionExtensions
    {
        /// <summary>Creates a deep copy of a list of filter containers.</summary>
        public static IList<FilterContainer> Copy(this IList<FilterContainer> containers)
        {
            return containers.Select(c => c.Copy()).ToList();
        }

        /// <summary>Creates an observable collection holding <paramref name="source"/>.</summary>
        public static ObservableCollection<T> ToObservable<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }
    }
}
