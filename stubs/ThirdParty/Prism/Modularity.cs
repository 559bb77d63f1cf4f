// Stand-in for Prism 4 (Microsoft.Practices.Prism, .Commands, .MefExtensions.Modularity): the namespaces the
// module imports, and ModuleExportAttribute as a real MEF export of the module class under its own type.
using System;
using System.ComponentModel.Composition;

namespace Microsoft.Practices.Prism
{
    /// <summary>
    /// Marks the namespace (imported by the module; no Prism type from it is used).
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace Microsoft.Practices.Prism.Commands
{
    /// <summary>
    /// Marks the namespace (imported by the module; no Prism type from it is used).
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace Microsoft.Practices.Prism.MefExtensions.Modularity
{
    /// <summary>
    /// Exports a module class to MEF under the contract of its own type, so that
    /// <c>container.GetExportedValue&lt;TModule&gt;()</c> finds it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ModuleExportAttribute : ExportAttribute
    {
        /// <summary>
        /// Initializes a new instance exporting <paramref name="moduleType"/> under its own type.
        /// </summary>
        public ModuleExportAttribute(Type moduleType)
            : base(moduleType)
        {
        }
    }
}
