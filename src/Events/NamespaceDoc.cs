namespace Brimerel.MIP.UI.InstrumentModule.Events
{
    /// <summary>
    /// The module's events namespace, which InstrumentSetupViewModel imports. The module's own event
    /// arguments (FilterPositionCommandEvent, ScalingFactorChangedEvent) live in ViewModels, where their
    /// users find them; this type only makes the namespace exist.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
