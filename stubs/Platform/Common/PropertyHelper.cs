// Stand-in for the platform's common library (Brimerel.MIP.Platform.Common): PropertyHelper.
namespace Brimerel.MIP.Platform.Common
{
    using System;
    using System.Linq.Expressions;
    using Brimerel.MIP.Platform.Binding;

    /// <summary>Property name helpers for change notification and validation.</summary>
    public static class PropertyHelper
    {
        #region Public Methods

        /// <summary>Gets the name of the property accessed by <paramref name="property"/>, e.g. <c>() => Name</c> gives "Name".</summary>
        public static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            return ExpressionHelper.GetMemberName(property);
        }

        #endregion
    }
}
