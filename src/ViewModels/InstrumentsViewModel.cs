/*
 * Backs a WPF instrument overview. It loads the known instruments, matches them against the
 * connected ones and exposes one InstrumentModel per supported instrument, with commands for
 * deleting, renaming, editing, washing, reconnecting and choosing the default. Loading is a chain
 * of asynchronous facade calls, where each completion event starts the next step: known
 * instruments, then connected instruments, then the current user's default instrument, which
 * finally clears IsBusy. Instruments, ConnectedInstrumentInfos, ViewableInstruments and
 * InstrumentToolTips are the shared state, and UpdateViewableInstrumentList rebuilds the last two
 * from the first two. Dialogs and messages are opened by publishing Prism events through the event
 * aggregator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Brimerel.MIP.Platform.Binding;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using Brimerel.MIP.UI.App.WpfUI.Common.Extensions;
using Brimerel.MIP.UI.InstrumentModule.Models;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using Brimerel.MIP.Platform.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Events;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Commands;
using System.Threading;
using DevExpress.Mvvm.Native;
using Brimerel.MIP.UI.InstrumentModule.Converters;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels
{
    /// <summary>
    /// View model for the instrument list, built with Guid.Empty as the base id. Most bindable
    /// properties are kept in the base class's Get/Set store.
    /// </summary>
    public class InstrumentsViewModel : ViewModelBase
    {
        private IInstrumentFacade _facade;
        private ISettingsFacade _settingsFacade;
        private IEventAggregator _eventAggregator;
        private IAuthorization _auth;
        /// <summary>
        /// Serial number stored by SetInstrumentAsDefault. The SetCurrentUserDefaultInstrumentEvent
        /// handler does not read its event arguments, so this field is how it knows which model to
        /// mark.
        /// </summary>
        private string _newDefaultInstrumentSerialNumber;
        /// <summary>
        /// Callback supplied by the owner and run by Close.
        /// </summary>
        private Action _close;
        /// <summary>
        /// Shared converter that turns each InstrumentState into the localized tool tip text.
        /// </summary>
        private EnumToLocalizedStringConverter _enumToLocalizedStringConverter;

        #region Constructor
        public InstrumentsViewModel(IInstrumentFacade facade, ISettingsFacade settingsFacade, Action close, IEventAggregator eventAggregator, IAuthorization auth)
            : base(Guid.Empty)
        {
            // Stays true until the default-instrument lookup at the end of the loading chain
            // completes.
            IsBusy = true;
            _facade = facade;
            _settingsFacade = settingsFacade;
            _eventAggregator = eventAggregator;
            _auth = auth;
            _close = close;
            _enumToLocalizedStringConverter = new EnumToLocalizedStringConverter();
            // Any facade exception clears the busy flag that PollNow or DeleteInstrument turned
            // on, so the view does not stay blocked.
            _facade.ExceptionCaught += (s, e) =>
            {
                IsDeleteExecuting = false;
                OnPropertyChanged(() => IsDeleteExecuting);
            };

            _facade.InstrumentError += (s, e) =>
            {
                var errorCode = e.Code;
            };

            // Settings errors are shown to the user as an error message published through the
            // event aggregator.
            _settingsFacade.ExceptionCaught += (s, e) =>
                {
                    _eventAggregator.GetEvent<SendMessage>().Publish(new SendMessagePayload { Message = e.Exception.Message, SendMessageType = SendMessagePayload.MessageType.Error });
                };

            // The collections are created before the first facade call at the end of the
            // constructor, because the event handlers fill them.
            Instruments = new ObservableCollection<Instrument>();
            ConnectedInstruments = new ObservableCollection<Instrument>();
            ConnectedInstrumentInfos = new List<InstrumentInfo>();
            ViewableInstruments = new ObservableCollection<InstrumentModel>();

            // Delete is disabled for the default instrument; see CanDeleteInstrument.
            DeleteCommand = new RelayCommand(instrument => DeleteInstrument((InstrumentModel)instrument), CanDeleteInstrument);
            // Edit selects the instrument first, so IsWashVisible and InstrumentModules follow the
            // edited item, and then opens the setup dialog.
            EditCommand = new RelayCommand(instrument =>
            {
                SelectedInstrumentModel = (InstrumentModel)instrument;
                CreateSetupViewModel((InstrumentModel)instrument);
            });

            RenameInstrumentCommand = new RelayCommand(instrument => RenameInstrument((InstrumentModel)instrument));

            // Polling reuses IsDeleteExecuting as its busy flag. The flag is cleared by the
            // GetCurrentUserDefaultInstrumentEvent handler or by the ExceptionCaught handler.
            PollNowCommand = new RelayCommand(_ =>
            {
                IsDeleteExecuting = true;
                OnPropertyChanged(() => IsDeleteExecuting);
                _facade.PollNow();
            });

            WashCommand = new RelayCommand(_ => OpenWashDialog());
            ReconnectCommand = new RelayCommand(instrument => TryReconnect((InstrumentModel)instrument), CanTryReconnect);

            // Keyed by serial number and rebuilt together with ViewableInstruments.
            InstrumentToolTips = new Dictionary<string, string>();

            SetInstrumentAsDefaultCommand = new RelayCommand(instrument => SetInstrumentAsDefault((InstrumentModel)instrument));
            OpenCommunicationWindow = new RelayCommand(instrument => ShowCommunicationWindow((InstrumentModel)instrument));
            // After the settings facade confirms the new default, the stored serial number is
            // applied to the viewable models. If no serial number was stored, nothing changes.
            _settingsFacade.SetCurrentUserDefaultInstrumentEvent += (s, e) =>
                {
                    if (!string.IsNullOrWhiteSpace(_newDefaultInstrumentSerialNumber))
                    {
                        SetViewableInstrumentAsDefault(_newDefaultInstrumentSerialNumber);
                    }
                };

            // Last step of the loading chain. It marks the user's default if there is one, clears
            // both busy flags and refreshes reconnect availability, because the model states have
            // just been rebuilt.
            _settingsFacade.GetCurrentUserDefaultInstrumentEvent += (s, e) =>
                {
                    var defaultInstrument = e.Result;
                    if (defaultInstrument != null)
                    {
                        SetViewableInstrumentAsDefault(defaultInstrument.SerialNumber);
                    }
                    IsDeleteExecuting = false;
                    OnPropertyChanged(() => IsDeleteExecuting);
                    ReconnectCommand.RaiseCanExecuteChanged();
                    IsBusy = false;
                };

            // First step of the loading chain. It replaces the contents of Instruments, rebuilds
            // the view list using the previous connection infos, then asks for the connected
            // instruments. InstrumentComment ends up as all instrument names joined with no
            // separator; for example, names A1 and B2 give A1B2.
            _facade.GetKnownInstrumentsEvent += (s, e) =>
                {
                    Instruments.Clear();
                    InstrumentComment = string.Empty;
                    foreach (var instrument in e.Result)
                    {
                        Instruments.Add(instrument);
                        InstrumentComment += instrument.Name;
                    }

                    UpdateViewableInstrumentList();

                    OnPropertyChanged(() => InstrumentToolTips);
                    _facade.GetConnectedInstruments();
                };

            _facade.GetConnectedInstrumentsEvent += (s, e) =>
            {
                // A new list is assigned rather than the old one cleared, so the result fully
                // replaces the previous connection data.
                ConnectedInstrumentInfos = new List<InstrumentInfo>();

                foreach (var item in e.Result)
                {
                    ConnectedInstrumentInfos.Add(item);
                }

                // The connected list is synced first. The rebuild then copies each connected
                // instrument's state into its model, and the default instrument is requested last
                // so it can be marked again.
                UpdateConnectedInstrumentList();
                UpdateViewableInstrumentList();
                OnPropertyChanged(() => InstrumentToolTips);
                _settingsFacade.GetCurrentUserDefaultInstrument();
            };

            // Any info update restarts the whole loading chain.
            _facade.InstrumentInfoUpdate += (s, e) => _facade.GetKnownInstruments();

            // Removes the deleted instrument from both collections and detaches its
            // PropertyChanged handler. Single requires the serial number to appear exactly once in
            // each collection.
            _facade.RemoveInstrumentEvent += (s, e) =>
                {
                    if (e.Result != null && Instruments.Any(i => i.SerialNumber == e.Result))
                    {
                        Instruments.Remove(Instruments.Single(i => i.SerialNumber == e.Result));

                        InstrumentModel instrumentModel = ViewableInstruments.Single(i => i.Instrument.SerialNumber == e.Result);
                        instrumentModel.PropertyChanged -= InstrumentModel_PropertyChanged;
                        ViewableInstruments.Remove(instrumentModel);

                        IsDeleteExecuting = false;
                        OnPropertyChanged(() => IsDeleteExecuting);

                        // If the removed model was the default, the default is fetched again so a
                        // model can be marked.
                        if (instrumentModel.IsDefault)
                        {
                            _settingsFacade.GetCurrentUserDefaultInstrument();
                        }
                    }
                };
            // Blocks the thread that raised the event, checking every 100 ms, until the facade
            // stops working, then restarts the loading chain.
            _facade.InstrumentUpdated += (s, e) =>
            {
                while(_facade.IsWorking)
                {
                    Thread.Sleep(100);
                }
                _facade.GetKnownInstruments();                
            };

            // Starts the loading chain; the results arrive through GetKnownInstrumentsEvent.
            _facade.GetKnownInstruments();            
        }
        #endregion       

        #region Public Properties

        /// <summary>
        /// Every instrument known to the facade, including unsupported types that
        /// UpdateViewableInstrumentList leaves out of ViewableInstruments.
        /// </summary>
        public ObservableCollection<Instrument> Instruments { get; set; }

        /// <summary>
        /// Collection of currently connected instruments.
        /// </summary>
        public ObservableCollection<Instrument> ConnectedInstruments { get; set; }

        /// <summary>
        /// Replaced on each connected-instruments result. IsConnected reads it, and the rebuild
        /// uses it to carry states into the models.
        /// </summary>
        public List<InstrumentInfo> ConnectedInstrumentInfos{ get; set; }

        /// <summary>
        /// Collection of viewable instruments in the instrument overview.
        /// </summary>
        public ObservableCollection<InstrumentModel> ViewableInstruments { get; set; }

        /// <summary>
        /// Collection containing the tool tip-values in the instrument overview.
        /// </summary>
        public Dictionary<string, string> InstrumentToolTips { get; private set; }

        public WashViewModel WashViewModel
        {
            get
            {
                return Get<WashViewModel>();
            }
            set
            {
                Set(value);
            }
        }

        public InstrumentModel SelectedInstrumentModel
        {
            get
            {
                return Get<InstrumentModel>();
            }
            set
            {
                // Wash is offered only when the product id is neither 374 nor 392, the instrument
                // has at least one dispenser parameter and the state is Ready. IsWashVisible is
                // updated before the new selection is stored.
                if ((value!=null) && value.Instrument.InstrumentType.ProductId!=374&& value.Instrument.InstrumentType.ProductId != 392)
                {
                    IsWashVisible = (((from param in value.Instrument.GetDispenserParameters() select param).Any()) && (value.State == InstrumentState.Ready));
                }
                else
                {
                    IsWashVisible = false;
                }
                Set(value);
                // InstrumentModules is computed from the selection, so its change must be
                // announced here.
                OnPropertyChanged(() => InstrumentModules);
            }
        }

        /// <summary>
        /// Gets or sets the comment of the instrument.
        /// </summary>
        public string InstrumentComment
        {
            get
            {
                return Get<string>();
            }

            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// Gets the modules of the instrument.
        /// </summary>
        /// <value>
        /// The instrument modules.
        /// </value>
        public string InstrumentModules
        {
            get
            {
                // Finds the selected instrument in Instruments by serial number and joins its
                // module display names in alphabetical order; for example, Pump and Filter give
                // "Filter, Pump". The result is empty when nothing is selected or the serial
                // number is not found.
                string modulesString = string.Empty;
                if (this.SelectedInstrumentModel != null)
                {
                    var instrument = this.Instruments.FirstOrDefault(i => i.SerialNumber == this.SelectedInstrumentModel.Instrument.SerialNumber);

                    var moduleNames = instrument != null ? instrument.GetModuleDisplayNames().OrderBy(x => x).ToList() : new List<string>();

                    modulesString = string.Join(", ", moduleNames);
                }

                return modulesString;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the wash button is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if the wash button is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsWashVisible
        {
            get
            {
                return Get<bool>();
            }
            set
            {
                Set(value);
            }
        }

        public RelayCommand DeleteCommand { get; set; }

        public RelayCommand SetInstrumentAsDefaultCommand { get; set; }

        public RelayCommand RenameInstrumentCommand { get; set; }

        public RelayCommand PollNowCommand
        {
            get;
            private set;
        }

        public RelayCommand EventReceiverPortCommand { get; private set; }

        public RelayCommand OpenCommunicationWindow
        {
            get;
            private set;
        }

        public RelayCommand EditCommand
        {
            get;
            private set;
        }
        public RelayCommand WashCommand
        {
            get;
            private set;
        }

        public RelayCommand ReconnectCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Optional confirmation callback that takes the message text and the title. When it is
        /// null, deletion goes ahead without asking.
        /// </summary>
        public Func<string, string, bool> Confirm { get; set; }  

        /// <summary>
        /// Busy flag shared by delete and poll. They set it to true, and the removal, exception and
        /// default-instrument handlers reset it.
        /// </summary>
        public bool IsDeleteExecuting
        {
            get
            {
                return Get<bool>();
            }
            set
            {
                Set(value);
            }
        }       
        #endregion

        #region Public Methods

        public override void Close()
        {
            _close.Invoke();
        }

        /// <summary>
        /// Matches by serial number against the last connected-instruments result. Returns false
        /// for null input or before any result has arrived.
        /// </summary>
        public bool IsConnected(Instrument instrument)
        {
            if (instrument == null || ConnectedInstrumentInfos == null)
            {
                return false;
            }
            return ConnectedInstrumentInfos.Any(info => info.SerialNumber == instrument.SerialNumber);
        }

        /// <summary>
        /// Updates the connected instrument list.
        /// </summary>
        public void UpdateConnectedInstrumentList()
        {
            // Adds connected instruments that are not yet in the list and removes disconnected
            // ones. Removing an instrument that is not in the list does nothing.
            foreach (Instrument instrument in this.Instruments)
            {
                if (this.IsConnected(instrument))
                {
                    if (!this.ConnectedInstruments.Contains(instrument))
                    {
                        this.ConnectedInstruments.Add(instrument);
                    }
                }
                else
                {
                    this.ConnectedInstruments.Remove(instrument);
                }
            }
        }
        /// <summary>
        /// Deletes the instrument.
        /// </summary>
        /// <param name="instrumentModel"></param>
        public void DeleteInstrument(InstrumentModel instrumentModel)
        {
            if (instrumentModel == null)
            {
                return;
            }

            // A false answer cancels, and nothing is sent to the facade.
            if (Confirm != null && !Confirm.Invoke(Resources.InstrumentModule.InstrumentDeleteText, Resources.InstrumentModule.InstrumentDeleteTitle))
            {
                return;
            }

            // Looks the instrument up again in Instruments by serial number. The busy flag stays
            // on until RemoveInstrumentEvent or ExceptionCaught resets it.
            var instrument = Instruments.FirstOrDefault(inst => inst.SerialNumber == instrumentModel.Instrument.SerialNumber);
            IsDeleteExecuting = true;
            OnPropertyChanged(() => IsDeleteExecuting);
            _facade.RemoveInstrument(instrument.SerialNumber);            
        }

        /// <summary>
        /// Rejects anything that is not a model, and rejects the current default, so this command
        /// cannot remove the user's default.
        /// </summary>
        public bool CanDeleteInstrument(object param)
        {
            var instrumentModel = param as InstrumentModel;
            return instrumentModel != null && !instrumentModel.IsDefault;
        }

        /// <summary>
        /// Only stores the serial number and sends the request to the settings facade. The model is
        /// marked later, in the SetCurrentUserDefaultInstrumentEvent handler.
        /// </summary>
        public void SetInstrumentAsDefault(InstrumentModel instrumentModel)
        {
            this._newDefaultInstrumentSerialNumber = instrumentModel.Instrument.SerialNumber;
            _settingsFacade.SetCurrentUserDefaultInstrument(this._newDefaultInstrumentSerialNumber);
        }

        /// <summary>
        /// Clears the previous default flag before setting the new one. If the serial number is not
        /// found, the old default is cleared and no model is marked.
        /// </summary>
        public void SetViewableInstrumentAsDefault(string serialNumber)
        {
            if (string.IsNullOrWhiteSpace(serialNumber))
            {
                return;
            }

            var oldDefaultInstrument = ViewableInstruments.FirstOrDefault(instrumentModel => instrumentModel.IsDefault);
            if (oldDefaultInstrument != null)
            {
                oldDefaultInstrument.IsDefault = false;
            }

            var newDefaultInstrument = ViewableInstruments.FirstOrDefault(instrumentModel => instrumentModel.Instrument.SerialNumber == serialNumber);

            if (newDefaultInstrument != null)
            {
                newDefaultInstrument.IsDefault = true;
            }

            // Delete availability depends on IsDefault, so it is refreshed here. The new default
            // is also selected when nothing is selected yet.
            DeleteCommand.RaiseCanExecuteChanged();

            if (SelectedInstrumentModel == null && newDefaultInstrument != null)
            {
                SelectedInstrumentModel = newDefaultInstrument;
            }
        }

        /// <summary>
        /// Copies the edited name to the matching Instrument and then sends the rename to the
        /// facade. The name sent is instrumentModel.Instrument.Name, which already holds the new
        /// name when that Instrument is the same object found in Instruments, as it is for models
        /// built by UpdateViewableInstrumentList.
        /// </summary>
        public void RenameInstrument(InstrumentModel instrumentModel)
        {
            if (instrumentModel == null)
            {
                return;
            }

            Instrument instrument = Instruments.FirstOrDefault(inst => inst.SerialNumber == instrumentModel.Instrument.SerialNumber);
            if (instrument != null)
            {
                instrument.Name = instrumentModel.Name;
            }
            _facade.RenameInstrument(instrumentModel.Instrument.SerialNumber, instrumentModel.Instrument.Name);
        }
        
        /// <summary>
        /// Rebuilds ViewableInstruments and InstrumentToolTips from scratch out of Instruments and
        /// ConnectedInstrumentInfos.
        /// </summary>
        public void UpdateViewableInstrumentList()
        {
            if (ViewableInstruments == null)
            {
                return;
            }

            // The default is remembered by serial number before clearing, because new model
            // objects are created and would otherwise lose the flag.
            var serialNumberOfDefaultInstrument = String.Empty;
            var oldDefaultInstrumentModel = ViewableInstruments.FirstOrDefault(instrumentModel => instrumentModel.IsDefault);
            if (oldDefaultInstrumentModel != null)
            {
                serialNumberOfDefaultInstrument = oldDefaultInstrumentModel.Instrument.SerialNumber;
            }

            // Detaches the handler from the old models so discarded models no longer trigger
            // renames.
            ViewableInstruments.ForEach(i => i.PropertyChanged -= this.InstrumentModel_PropertyChanged);
            ViewableInstruments.Clear();
            InstrumentToolTips.Clear();

            if (Instruments == null)
            {
                return;
            }

            // Only instruments whose type id is among the supported types are shown.
            var supportedInstrumentTypes = InstrumentIdentification.GetSupportedInstrumentTypes();
            foreach (var instrument in Instruments.Where(s => supportedInstrumentTypes.Contains(s.InstrumentType.Id)))
            {
                if (instrument != null)
                {
                    // Each model starts as Offline, and its state is replaced only when a
                    // connection info matches.
                    var model = new InstrumentModel
                    {
                        Instrument = instrument,
                        FilterContainers = instrument.GetFilterContainers(),
                        FilterPairContainer = instrument.GetFilterPairContainers().FirstOrDefault(),
                        State = InstrumentState.Offline
                    };

                    // The serial number comparison ignores case.
                    if (!string.IsNullOrWhiteSpace(serialNumberOfDefaultInstrument) && instrument.SerialNumber.Equals(serialNumberOfDefaultInstrument, StringComparison.InvariantCultureIgnoreCase))
                    {
                        model.IsDefault = true;
                    }

                    // Subscribed before State and Connected are set below. The handler reacts only
                    // to Name changes, so these assignments do not trigger a rename.
                    model.PropertyChanged += this.InstrumentModel_PropertyChanged;

                    // Without connection data, every model stays Offline.
                    if (ConnectedInstrumentInfos == null)
                    {
                        ViewableInstruments.Add(model);
                        // The tool tip is the localized state text, keyed by serial number.
                        // Dictionary.Add throws if two shown instruments share a serial number.
                        InstrumentToolTips.Add(model.Instrument.SerialNumber, _enumToLocalizedStringConverter.Convert(model.State, typeof(InstrumentState), null, System.Globalization.CultureInfo.InvariantCulture).ToString());
                    }
                    else
                    {
                        var connectedInstrument = ConnectedInstrumentInfos.FirstOrDefault(info => info.SerialNumber == instrument.SerialNumber);
                        if (connectedInstrument == null)
                        {
                            ViewableInstruments.Add(model);
                            InstrumentToolTips.Add(model.Instrument.SerialNumber, _enumToLocalizedStringConverter.Convert(model.State, typeof(InstrumentState), null, System.Globalization.CultureInfo.InvariantCulture).ToString());
                        }
                        else
                        {
                            // Connected is set to true for every state except Offline, Timeout and
                            // IncompatibleFirmware. For example, Ready sets it, while Timeout
                            // leaves it unset.
                            model.State = connectedInstrument.State;

                            if (model.State != InstrumentState.Offline && model.State != InstrumentState.Timeout && model.State != InstrumentState.IncompatibleFirmware)
                            {
                                model.Connected = true;
                            }
                            
                            ViewableInstruments.Add(model);
                            InstrumentToolTips.Add(model.Instrument.SerialNumber, _enumToLocalizedStringConverter.Convert(model.State, typeof(InstrumentState), null, System.Globalization.CultureInfo.InvariantCulture).ToString());
                        }
                    }
                }
            }

            // Sorting runs once, after all the models are added, using the ordering
            // InstrumentModel provides.
            ViewableInstruments.Sort();
        }

        /// <summary>
        /// Any change to a model's Name, such as an in-place edit, is saved right away through
        /// RenameInstrument.
        /// </summary>
        private void InstrumentModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            InstrumentModel instrumentModel = sender as InstrumentModel;

            if (instrumentModel != null && e.PropertyName == PropertyHelper.GetPropertyName(() => instrumentModel.Name))
            {
                RenameInstrument(instrumentModel);
            }
        }

        private void OpenWashDialog()
        {
            // Opens the wash dialog for the currently selected instrument by assigning an open
            // WashViewModel that takes this view model's theme.
            this.WashViewModel = new WashViewModel(
                _ => UpdateWashInfo(),
                _facade,
                this.SelectedInstrumentModel.Instrument,
                _eventAggregator)
            {
                Theme = Theme,
                IsOpen = true
            };
        }

        private void UpdateWashInfo()
        {
        }

        /// <summary>
        /// Opens the setup dialog modally through OpenModalDialogEvent. Closing goes through the
        /// setup view model's CloseCmd, and its CanCloseSetupWindow decides whether closing is
        /// allowed.
        /// </summary>
        private void CreateSetupViewModel(InstrumentModel instrumentModel)
        {
            var vm = new InstrumentSetupViewModel(_eventAggregator, this._facade, _settingsFacade, instrumentModel, this, ViewId, this._auth);

            DialogEventParamater param = new DialogEventParamater()
            {
                DataContextViewModel = vm,
                Title = Resources.InstrumentModule.EditDialogTitle,
                WindowSize = new Size(845, 450),
                MinSize = new Size(500, 400),
                ModuleType = typeof(InstrumentModule),
                ViewId = this.ViewId,
                SizeToContent = false,
                CloseHandler = (x) => { vm.CloseCmd.Execute(null); },
                CanClose = vm.CanCloseSetupWindow
            };

            // If any module has more than one filter container, the dialog opens at 1000×615
            // instead of 845×450.
            if (instrumentModel.Instrument.InstrumentModules.Where(x => x.FilterContainers.Count() > 1).FirstOrDefault() != null)
            {
                param.WindowSize = new Size(1000, 615);
            }

            _eventAggregator.GetEvent<OpenModalDialogEvent>().Publish(param);
        }

        /// <summary>
        /// The command window is requested only for connected models; otherwise the command does
        /// nothing.
        /// </summary>
        private void ShowCommunicationWindow(InstrumentModel instrumentModel)
        {
            if (instrumentModel.Connected)
            {
                this._eventAggregator.GetEvent<OpenInstrumentCommandWindow>().Publish(instrumentModel.Instrument.SerialNumber);
            }
        }

        /// <summary>
        /// Reconnect is offered only for a model with a complete instrument type, a product id
        /// other than 374 or 392, and a state of IncompatibleFirmware, Timeout, MissingSoftware,
        /// LockedByOtherProcess or Released. For example, Offline or Ready gives false.
        /// </summary>
        private bool CanTryReconnect(object obj)
        {
            var instrumentModel = obj as InstrumentModel;
            if (instrumentModel == null ||
                instrumentModel.Instrument == null ||
                instrumentModel.Instrument.InstrumentType == null)
            {
                return false;
            }
            if (instrumentModel.Instrument.InstrumentType.ProductId == 374)
            {
                return false;
            }
            if (instrumentModel.Instrument.InstrumentType.ProductId == 392)
            {
                return false;
            }
            return instrumentModel.State == InstrumentState.IncompatibleFirmware || instrumentModel.State == InstrumentState.Timeout || instrumentModel.State == InstrumentState.MissingSoftware || instrumentModel.State == InstrumentState.LockedByOtherProcess || instrumentModel.State == InstrumentState.Released;
        }

        /// <summary>
        /// Only passes the serial number to the facade; any resulting updates arrive through the
        /// facade's events.
        /// </summary>
        private void TryReconnect(InstrumentModel instrumentModel)
        {
            this._facade.TryInstrumentReconnection(instrumentModel.Instrument.SerialNumber);
        }
        #endregion
    }
}
