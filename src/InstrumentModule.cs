/*
 * Registers the Instrument module with the Prism/MEF shell and serves its views, modal dialogs and
 * a shutdown watch. Initialize turns OpenInstruments into an ActivateModule request and gives
 * ModuleInfo delegates for getting, preloading and closing a view. GetView creates an instrument
 * facade and a settings facade on each call, keeps one shared InstrumentsViewModel and returns a
 * new InstrumentView over it, while CloseView disposes that model and every tracked facade.
 * OpenModalDialogEvent requests aimed at this module type are shown as modal ModalDialogWindow
 * instances sized from the request. CanClose also starts listening to instrument updates and shuts
 * the application down once a non-simulator instrument reports Ready or Error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Microsoft.Practices.Prism.Events;
using Brimerel.MIP.UI.App.WpfUI.Common.Events;
using Brimerel.MIP.UI.InstrumentModule.Resources;
using Brimerel.MIP.UI.InstrumentModule.ViewModels;
using Brimerel.MIP.UI.App.WpfUI.Common.UserControls.Dialogs;

namespace Brimerel.MIP.UI.InstrumentModule
{
    /// <summary>
    /// Module exported for MEF discovery under its own type.
    /// </summary>
    [ModuleExport(typeof(InstrumentModule))]
    public class InstrumentModule : ModuleBase
    {
        /// <summary>
        /// Module identifier passed to the base class and reused as the ViewId in every
        /// ActivateModule and CloseModule publication.
        /// </summary>
        private const string MODULE_ID = "83A09149-E16F-4B20-926A-40B0978C3C29";
        private IFacadeFactory _facadeFactory;
        /// <summary>
        /// Module-level facade fetched once at construction, separate from the per-view facades;
        /// only CanClose and the update handler use it.
        /// </summary>
        private IInstrumentFacade _instrumentFacade;
        /// <summary>
        /// Shared across GetView calls: created on the first call, then disposed and set to null by
        /// CloseView.
        /// </summary>
        private InstrumentsViewModel _instrumentsViewModel;
        /// <summary>
        /// True from the first CanClose call until a Ready or Error update arrives; it stops the
        /// update handler from being subscribed twice.
        /// </summary>
        private bool _closing;

        /// <summary>
        /// Facades created by GetView, two per call, which CloseView hands back to the factory for
        /// disposal.
        /// </summary>
        private List<IFacade> _facades = new List<IFacade>();

        #region Constructors

        [ImportingConstructor]
        public InstrumentModule(IEventAggregator eventAggregator, ILog log, IFacadeFactory facadeFactory,
                                ApplicationVersion applicationVersion, IAuthorization authorization) :
            base("Instrument", MODULE_ID, eventAggregator, log, applicationVersion, authorization)
        {
            _facadeFactory = facadeFactory;
            _instrumentFacade = _facadeFactory.GetInstrumentFacade();

            // Event subscriptions happen before the module has been pre initialized.
            EventAggregator.GetEvent<OpenModalDialogEvent>().Subscribe(OpenModalDialog);
        }

        #endregion

        public override void Initialize()
        {
            // Opening the instruments becomes an ActivateModule request for this module's single
            // view, with no extra parameters.
            EventAggregator.GetEvent<OpenInstruments>().Subscribe(e =>
            {
                var args = new ModuleActionParameters
                {
                    ModuleId = ModuleId,
                    ViewId = ModuleId,
                    Description = Resources.InstrumentModule.ModuleTitle,
                    Parameters = null
                };

                EventAggregator.GetEvent<ActivateModule>().Publish(args);
            });

            // Each delegate calls back into this module, so every invocation of the view action
            // builds a fresh view through GetView.
            Func<UserControl> getViewAction = () => GetView();
            ModuleInfo.SetAction(getViewAction);

            Func<IEnumerable<UserControl>> loadAction = () => DoPreload();
            ModuleInfo.SetPreLoadAction(loadAction);

            Func<Guid, bool> closeViewAction = (guid) => CloseView(guid);
            ModuleInfo.SetCloseAction(closeViewAction);

            base.Initialize();
        }

        #region IOpenView

        /// <summary>
        /// Returns the instrument view to be loaded.
        /// </summary>
        public UserControl GetView()
        {
            // Fresh id for each call, captured by closeModule; as a new Guid it is never the empty
            // value that CloseView rejects.
            Guid currentFacadeId = Guid.NewGuid();

            IInstrumentFacade instrumentFacade = _facadeFactory.GetInstrumentFacade();
            _facades.Add(instrumentFacade);
            ISettingsFacade settingsFacade = _facadeFactory.GetSettingsFacade("");
            _facades.Add(settingsFacade);

            Action closeModule = () =>
            {
                ModuleActionParameters args = new ModuleActionParameters
                {
                    ModuleId = ModuleId,
                    ViewId = ModuleId,
                    Parameters = new object[] { currentFacadeId }
                };


                EventAggregator.GetEvent<CloseModule>().Publish(args);
            };
            
            // Only the first call builds the view model from the facades just created. Later calls
            // refresh the existing model's connected and viewable instrument lists, while the new
            // facades are still tracked in _facades.
            if (_instrumentsViewModel == null)
                _instrumentsViewModel = new InstrumentsViewModel(instrumentFacade, settingsFacade, closeModule, EventAggregator,Authorization);
            else
            {
                _instrumentsViewModel.UpdateConnectedInstrumentList();
                _instrumentsViewModel.UpdateViewableInstrumentList();
            }

            return new Views.InstrumentView(_instrumentsViewModel);
        }

        public IEnumerable<UserControl> DoPreload()
        {
            // Nothing is preloaded; the view is built on demand by GetView.
            return new List<UserControl>();
        }

        /// <summary>
        /// Handles closing.
        /// </summary>
        public override bool CanClose()
        {
            // Example: the first CanClose sets _closing and subscribes; a second call before any
            // Ready or Error update skips the subscription. The result is always base.CanClose(),
            // whatever the instrument state.
            if (_instrumentFacade != null)
            {
                if (!_closing)
                {
                        _closing = true;
                        _instrumentFacade.InstrumentInfoUpdate += _instrumentFacade_InstrumentInfoUpdate;
                }
            }
            return base.CanClose();
        }

        private async void _instrumentFacade_InstrumentInfoUpdate(object sender, InstrumentInfoEventArgs e)
        {
            if (_closing)
            {
                // Other states keep the subscription alive. The first Ready or Error update clears
                // the flag and unsubscribes before the awaited lookup, so a later update can't run
                // this a second time.
                if (e.Instrument.State == InstrumentState.Ready || e.Instrument.State == InstrumentState.Error)
                {
                    _closing = false;
                    _instrumentFacade.InstrumentInfoUpdate -= _instrumentFacade_InstrumentInfoUpdate;
                    var instrument = await _instrumentFacade.GetInstrument(e.Instrument.SerialNumber);
                    // Simulator instruments never trigger shutdown. Application.Current belongs to
                    // the UI thread, so Shutdown is routed through DispatcherHelper.
                    if (!instrument.IsSimulator)
                    {
                        DispatcherHelper.Execute(() =>
                        {
                            Application.Current.Shutdown();
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Handles closing of views.
        /// </summary>
        private bool CloseView(Guid id)
        {
            // The id is only checked against the empty Guid; every tracked facade is disposed
            // whatever id is passed.
            if (id == default(Guid))
                throw new Exception("Problems with closing. Facade not found.");

            if (_instrumentsViewModel != null)
                _instrumentsViewModel.Dispose();
            _instrumentsViewModel = null;

            foreach (IFacade facade in _facades)
            {
                _facadeFactory.DisposeFacade(facade);
            }
            _facades.Clear();

            return true;
        }

        private void OpenModalDialog(DialogEventParamater dialogEventParamater)
        {
            if (dialogEventParamater != null)
            {
                // Only requests whose ModuleType is this module are handled; null requests and
                // other types do nothing.
                if (dialogEventParamater.ModuleType == typeof(InstrumentModule))
                {
                    ResourceDictionary dataTemplates = new ResourceDictionary();
                    // The dialog gets data templates from this module's assembly and starts on a
                    // LoadingViewModel until the requested view model is assigned.
                    dataTemplates.Source = new Uri("/MIP.UI.Reader.Module.Instrument;component/Templates/InstrumentDataTemplates.xaml", UriKind.Relative);

                    var dialog = new ModalDialogWindow(new LoadingViewModel(), dataTemplates, false)
                    {
                        Title = dialogEventParamater.Title
                    };

                    // CompareTo returning 0 means the title equals the resource text; any other
                    // title leaves the window name unset.
                    if (dialogEventParamater.Title.CompareTo(Resources.InstrumentModule.EditDialogTitle) == 0)
                        dialog.Name = "InstrumentSetupWindow";
                    else if (dialogEventParamater.Title.CompareTo(Resources.InstrumentModule.EditFilter) == 0)
                        dialog.Name = "EditFilterWindow";

                    // Closing is cancelled whenever the request's CanClose returns false; without
                    // a CanClose delegate the window always closes.
                    dialog.Closing += (s, e) =>
                        {
                            if (dialogEventParamater.CanClose != null)
                            {
                                if (!dialogEventParamater.CanClose())
                                    e.Cancel = true;
                            }
                        };


                    // An explicit size applies only when SizeToContent is off, and each zero or
                    // negative dimension keeps the dialog default; e.g. WindowSize (800, 0) sets
                    // Width to 800 and leaves Height unchanged.
                    if (dialogEventParamater.WindowSize != Size.Empty && !dialogEventParamater.SizeToContent)
                    {
                        Size windowSize = dialogEventParamater.WindowSize;
                        dialog.Width = windowSize.Width > 0 ? windowSize.Width : dialog.Width;
                        dialog.Height = windowSize.Height > 0 ? windowSize.Height : dialog.Height;
                    }
                    else if (dialogEventParamater.SizeToContent)
                    {
                        // SizeToContent clears the minimum sizes so the window can shrink to its
                        // content, and it turns resizing off.
                        dialog.MinHeight = 0;
                        dialog.MinWidth = 0;
                        dialog.SizeToContent = SizeToContent.WidthAndHeight;
                        dialog.ResizeMode = ResizeMode.NoResize;
                    }

                    // MinSize follows the same rule: it is ignored under SizeToContent, and each
                    // non-positive dimension keeps the current minimum.
                    if (dialogEventParamater.MinSize != Size.Empty && !dialogEventParamater.SizeToContent)
                    {
                        Size minSize = dialogEventParamater.MinSize;
                        dialog.MinWidth = minSize.Width > 0 ? minSize.Width : dialog.MinWidth;
                        dialog.MinHeight = minSize.Height > 0 ? minSize.Height : dialog.MinHeight;
                    }

                    DispatcherHelper.ExecuteInBackground(() =>
                        dialog.DataContext = dialogEventParamater.DataContextViewModel);

                    // ShowDialog blocks until the window closes. Afterwards the view model is
                    // swapped back to a LoadingViewModel and CloseHandler, if present, receives
                    // the result.
                    bool? dialogResult = dialog.ShowDialog();

                    DispatcherHelper.ExecuteInBackground(() =>
                        dialog.DataContext = new LoadingViewModel());

                    if (dialogEventParamater.CloseHandler != null)
                    {
                        dialogEventParamater.CloseHandler(dialogResult);
                    }
                }
            }
        }
        #endregion
    }
}
