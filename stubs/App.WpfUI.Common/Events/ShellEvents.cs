// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.Events): the Prism events
// between the shell (host) and its modules. They deliver through the Prism stand-in's CompositePresentationEvent.
using System;
using System.Windows;
using Microsoft.Practices.Prism.Events;

namespace Brimerel.MIP.UI.App.WpfUI.Common.Events
{
    /// <summary>
    /// Published by the shell to open the instruments module; the payload is not used.
    /// </summary>
    public class OpenInstruments : CompositePresentationEvent<object>
    {
    }

    /// <summary>
    /// Published by a module to have the shell show (activate) its view.
    /// </summary>
    public class ActivateModule : CompositePresentationEvent<ModuleActionParameters>
    {
    }

    /// <summary>
    /// Published by a module to have the shell close its view (the shell then calls the module's close action).
    /// </summary>
    public class CloseModule : CompositePresentationEvent<ModuleActionParameters>
    {
    }

    /// <summary>
    /// Published to show a view model in a modal dialog; the module owning <see cref="DialogEventParamater.ModuleType"/> shows it.
    /// </summary>
    public class OpenModalDialogEvent : CompositePresentationEvent<DialogEventParamater>
    {
    }

    /// <summary>
    /// Published with an instrument's serial number to open the shell's instrument command window.
    /// </summary>
    public class OpenInstrumentCommandWindow : CompositePresentationEvent<string>
    {
    }

    /// <summary>
    /// What a modal dialog shows and how (the name's spelling is the shell's).
    /// </summary>
    public class DialogEventParamater
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance with no size given.
        /// </summary>
        public DialogEventParamater()
        {
            WindowSize = Size.Empty;
            MinSize = Size.Empty;
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets the view model the dialog shows through the module's data templates.</summary>
        public object DataContextViewModel { get; set; }

        /// <summary>Gets or sets the dialog's title.</summary>
        public string Title { get; set; }

        /// <summary>Gets or sets the dialog's size (<see cref="Size.Empty"/>: default).</summary>
        public Size WindowSize { get; set; }

        /// <summary>Gets or sets the dialog's minimum size (<see cref="Size.Empty"/>: default).</summary>
        public Size MinSize { get; set; }

        /// <summary>Gets or sets the type of the module that shows the dialog.</summary>
        public Type ModuleType { get; set; }

        /// <summary>Gets or sets the id of the view that opens the dialog.</summary>
        public Guid ViewId { get; set; }

        /// <summary>Gets or sets whether the dialog sizes itself to its content.</summary>
        public bool SizeToContent { get; set; }

        /// <summary>Gets or sets the handler called with the dialog's result once it is closed.</summary>
        public Action<bool?> CloseHandler { get; set; }

        /// <summary>Gets or sets the check asked before the dialog closes (false keeps it open).</summary>
        public Func<bool> CanClose { get; set; }

        #endregion
    }
}
