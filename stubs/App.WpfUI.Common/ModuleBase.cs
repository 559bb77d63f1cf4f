// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.ModuleBase, ModuleInfo,
// ModuleActionParameters): base of the shell's plug-in modules and the view actions a module registers for its host.
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Brimerel.MIP.Platform.Domain;
using Microsoft.Practices.Prism.Events;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// Base of a shell module: identity, the shell's services, and the actions the shell calls through <see cref="ModuleInfo"/>.
    /// </summary>
    public class ModuleBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a module with its name, id and the shell's services.
        /// </summary>
        public ModuleBase(string name, string moduleId, IEventAggregator eventAggregator, ILog log,
                          ApplicationVersion applicationVersion, IAuthorization authorization)
        {
            ModuleId = moduleId;
            EventAggregator = eventAggregator;
            Authorization = authorization;
            ModuleInfo = new ModuleInfo();
        }

        #endregion

        #region Properties

        /// <summary>Gets the module's id.</summary>
        public string ModuleId { get; private set; }

        /// <summary>Gets the shell's event aggregator.</summary>
        public IEventAggregator EventAggregator { get; private set; }

        /// <summary>Gets the shell's authorization.</summary>
        public IAuthorization Authorization { get; private set; }

        /// <summary>Gets the actions the module registers for the shell (view, preload, close).</summary>
        public ModuleInfo ModuleInfo { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the module; derived modules register their actions and call this.
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Returns whether the module allows the shell to close; true unless overridden.
        /// </summary>
        public virtual bool CanClose()
        {
            return true;
        }

        #endregion
    }

    /// <summary>
    /// The actions a module registers and its host invokes: <see cref="InvokeAction"/> for the module's view,
    /// <see cref="InvokeCloseAction"/> when a view closes.
    /// </summary>
    public class ModuleInfo
    {
        #region Fields

        // Kept as Delegate so that loading this class needs no WPF type (tests under Mono).
        private Delegate _action;
        private Func<Guid, bool> _closeAction;

        #endregion

        #region Public Methods

        /// <summary>Registers the action returning the module's view.</summary>
        public void SetAction(Func<UserControl> action)
        {
            _action = action;
        }

        /// <summary>Registers the action returning the views to preload (no host here preloads views).</summary>
        public void SetPreLoadAction(Func<IEnumerable<UserControl>> action)
        {
        }

        /// <summary>Registers the action called with a view's id when the shell closes that view.</summary>
        public void SetCloseAction(Func<Guid, bool> action)
        {
            _closeAction = action;
        }

        /// <summary>Calls the view action; null when none is registered.</summary>
        public UserControl InvokeAction()
        {
            var action = (Func<UserControl>)_action;
            return action != null ? action() : null;
        }

        /// <summary>Calls the close action for the view id; true when none is registered.</summary>
        public bool InvokeCloseAction(Guid viewId)
        {
            return _closeAction == null || _closeAction(viewId);
        }

        #endregion
    }

    /// <summary>
    /// Parameters of <see cref="Events.ActivateModule"/> and <see cref="Events.CloseModule"/>.
    /// </summary>
    public class ModuleActionParameters
    {
        #region Properties

        /// <summary>Gets or sets the module's id.</summary>
        public string ModuleId { get; set; }

        /// <summary>Gets or sets the view's id.</summary>
        public string ViewId { get; set; }

        /// <summary>Gets or sets the description (e.g. the view's title).</summary>
        public string Description { get; set; }

        /// <summary>Gets or sets further parameters (e.g. the id the close action receives).</summary>
        public object[] Parameters { get; set; }

        #endregion
    }
}
