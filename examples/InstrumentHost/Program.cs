// Example host: does the application shell's part for the instrument module and no more. It composes the module
// with MEF over the simulated instrument service, initializes it, asks it to open the instruments and shows the
// view the module's view action returns; closing the view and the window go through the module as the shell does.
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.Simulation;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Events;
using Microsoft.Practices.Prism.Events;
using InstrumentModule = Brimerel.MIP.UI.InstrumentModule.InstrumentModule;

namespace InstrumentHost
{
    /// <summary>
    /// Starts the instrument module the way the shell does and shows its view in the main window.
    /// </summary>
    public static class Program
    {
        #region Public Methods

        /// <summary>
        /// Entry point.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var application = new Application();
            var window = new Window { Title = "Instrument host", Width = 900, Height = 600 };

            IEventAggregator eventAggregator = new EventAggregator();
            var container = new CompositionContainer(new AssemblyCatalog(typeof(InstrumentModule).Assembly));
            container.ComposeExportedValue(eventAggregator);
            container.ComposeExportedValue<ILog>(new TraceLog());
            container.ComposeExportedValue<IFacadeFactory>(new SimulatedFacadeFactory());
            container.ComposeExportedValue(ApplicationVersion.Research);
            container.ComposeExportedValue<IAuthorization>(new Authorization());

            var module = container.GetExportedValue<InstrumentModule>();

            eventAggregator.GetEvent<ActivateModule>().Subscribe(p =>
            {
                window.Title = p.Description;
                window.Content = module.ModuleInfo.InvokeAction();
            });
            eventAggregator.GetEvent<CloseModule>().Subscribe(p =>
            {
                if (module.ModuleInfo.InvokeCloseAction((Guid)p.Parameters[0]))
                {
                    window.Content = null;
                }
            });
            window.Closing += (s, e) => e.Cancel = !module.CanClose();
            window.Closed += (s, e) =>
            {
                var view = window.Content as FrameworkElement;
                var viewModel = view != null ? view.DataContext as ViewModelBase : null;
                if (viewModel != null)
                {
                    viewModel.Close();
                }
            };

            module.Initialize();
            eventAggregator.GetEvent<OpenInstruments>().Publish(null);
            application.Run(window);
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// The host's log (the module writes nothing to it).
        /// </summary>
        private class TraceLog : ILog
        {
        }

        /// <summary>
        /// The host's authorization: the research edition.
        /// </summary>
        private class Authorization : IAuthorization
        {
            /// <inheritdoc/>
            public ApplicationVersion ApplicationVersion
            {
                get { return ApplicationVersion.Research; }
            }
        }

        #endregion
    }
}
