namespace Brimerel.MIP.UI.InstrumentModule.Primitives
{
    /// <summary>
    /// The module's primitives namespace, which InstrumentSetupViewModel imports and takes nothing from;
    /// this type only makes the namespace exist.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
