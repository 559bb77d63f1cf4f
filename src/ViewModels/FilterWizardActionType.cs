using Brimerel.MIP.Platform.Common;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels
{
    /// <summary>
    /// Enumerator with the two possible action types, Add and Remove
    /// </summary>
    public enum FilterWizardActionType
    {
        /// <summary>
        /// Add is the first member, so default(FilterWizardActionType) is Add.
        /// </summary>
        Add,
        Remove
    }
}
