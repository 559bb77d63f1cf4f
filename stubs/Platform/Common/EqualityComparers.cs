// Stand-in for the platform's common library (Brimerel.MIP.Platform.Common): equality comparers for filter
// containers and filter pair containers (same filters / pairs, compared by value).
namespace Brimerel.MIP.Platform.Common
{
    using System.Collections.Generic;
    using System.Linq;
    using Brimerel.MIP.Platform.Domain;

    /// <summary>Compares lists of filter containers: equal when each container (matched by id) holds the same filters.</summary>
    public class FilterContainerFilterEqualityComparer : IEqualityComparer<IList<FilterContainer>>
    {
        /// <summary>Compares two lists of filter containers.</summary>
        public bool Equals(IList<FilterContainer> x, IList<FilterContainer> y)
        {
            if (x == null || y == null)
            {
                return x == y;
            }

            return x.Count == y.Count && x.All(a => y.Any(b => b.Id == a.Id && Key(b) == Key(a)));
        }

        /// <summary>Gets a hash code over the containers' filters.</summary>
        public int GetHashCode(IList<FilterContainer> obj)
        {
            return obj == null ? 0 : string.Join("|", obj.OrderBy(c => c.Id).Select(Key)).GetHashCode();
        }

        private static string Key(FilterContainer container)
        {
            return container.Type + ":" + string.Join(";", container.Filters.OrderBy(f => f.Position).Select(f => f.Position + "," + f.Name + "," + f.Wavelength + "," + f.Bandwidth));
        }
    }

    /// <summary>Compares filter pair containers: equal when they hold the same pairs and scaling factors.</summary>
    public class FilterPairContainerFilterPairEqualityComparer : IEqualityComparer<FilterPairContainer>
    {
        /// <summary>Compares two filter pair containers.</summary>
        public bool Equals(FilterPairContainer x, FilterPairContainer y)
        {
            if (x == null || y == null)
            {
                return x == y;
            }

            return Key(x) == Key(y);
        }

        /// <summary>Gets a hash code over the pairs.</summary>
        public int GetHashCode(FilterPairContainer obj)
        {
            return obj == null ? 0 : Key(obj).GetHashCode();
        }

        private static string Key(FilterPairContainer container)
        {
            return string.Join(";", container.FilterPairs.OrderBy(p => p.ExcitationPosition).ThenBy(p => p.EmissionPosition)
                .Select(p => p.ExcitationPosition + "," + p.ExcitationWavelength + "," + p.EmissionPosition + "," + p.EmissionWavelength + "," + p.ScalingFactorNormal + "," + p.ScalingFactorSmall));
        }
    }
}
