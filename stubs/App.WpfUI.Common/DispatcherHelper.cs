// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.DispatcherHelper):
// runs actions on the UI thread's dispatcher; without a WPF application (tests under Mono) runs them directly.
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Threading;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// Runs actions on the UI dispatcher.
    /// </summary>
    public static class DispatcherHelper
    {
        #region Properties

        /// <summary>
        /// Gets or sets the UI dispatcher; when not set, the running WPF application's dispatcher is used.
        /// </summary>
        public static Dispatcher UIDispatcher { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Runs the action on the UI thread and waits for it (directly when already there or without UI).
        /// </summary>
        public static void Execute(Action action)
        {
            var dispatcher = GetDispatcher();
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(DispatcherPriority.Normal, action);
            }
        }

        /// <summary>
        /// Queues the action on the UI thread with background priority (runs it directly without UI).
        /// </summary>
        public static void ExecuteInBackground(Action action)
        {
            var dispatcher = GetDispatcher();
            if (dispatcher == null)
            {
                action();
            }
            else
            {
                dispatcher.BeginInvoke(DispatcherPriority.Background, action);
            }
        }

        #endregion

        #region Private Methods

        private static Dispatcher GetDispatcher()
        {
            return UIDispatcher ?? WpfBridge.ApplicationDispatcher();
        }

        #endregion
    }

    /// <summary>
    /// Reaches PresentationFramework/PresentationCore only where they exist: the callers here name no type of
    /// theirs, and the methods that do are compiled on first call, which fails without WPF (Mono) and is remembered.
    /// </summary>
    internal static class WpfBridge
    {
        #region Fields

        private static bool _unavailable;

        #endregion

        #region Methods

        /// <summary>
        /// Returns the running WPF application's dispatcher, or null when there is none.
        /// </summary>
        internal static Dispatcher ApplicationDispatcher()
        {
            if (_unavailable)
            {
                return null;
            }
            try
            {
                return Wpf.ApplicationDispatcher();
            }
            catch (Exception)
            {
                _unavailable = true;
                return null;
            }
        }

        /// <summary>
        /// Subscribes or unsubscribes a handler to WPF's CommandManager.RequerySuggested where WPF exists.
        /// </summary>
        internal static void RequerySuggested(EventHandler handler, bool add)
        {
            if (_unavailable)
            {
                return;
            }
            try
            {
                Wpf.RequerySuggested(handler, add);
            }
            catch (Exception)
            {
                _unavailable = true;
            }
        }

        #endregion

        #region Nested Types

        private static class Wpf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Dispatcher ApplicationDispatcher()
            {
                var application = System.Windows.Application.Current;
                return application != null ? application.Dispatcher : null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void RequerySuggested(EventHandler handler, bool add)
            {
                if (add)
                {
                    CommandManager.RequerySuggested += handler;
                }
                else
                {
                    CommandManager.RequerySuggested -= handler;
                }
            }
        }

        #endregion
    }
}
