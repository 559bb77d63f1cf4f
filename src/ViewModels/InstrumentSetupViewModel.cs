/*
 * Runs the setup window for one instrument. It loads the instrument's configuration into a
 * SetupModel and offers commands for the calibration and alignment wizards, dispensers, filters,
 * filter pairs and reports. Each request becomes an instrument procedure sent through the
 * instrument facade. Results come back later through the facade's InstrumentProcedure event, and
 * UpdateInstrumentProcedureCommandStatus turns them into busy state, success or failure values and
 * error dialogs. The constructor registers interest in the instrument and subscribes to that
 * event. CloseSetupWindow undoes both after pushing the general settings, and closes the
 * connection when no other view still holds interest.
 */
namespace Brimerel.MIP.UI.InstrumentModule.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using System.Windows;
    using DevExpress.Xpf.Core;
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Win32;
    using Platform.Common;
    using Platform.Domain;
    using Brimerel.MIP.UI.App.WpfUI.Common;
    using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
    using Brimerel.MIP.UI.App.WpfUI.Common.Factories;
    using Brimerel.MIP.UI.App.WpfUI.Common.Validations;
    using Brimerel.MIP.UI.InstrumentModule.Events;
    using Brimerel.MIP.UI.InstrumentModule.Models;
    using Brimerel.MIP.UI.InstrumentModule.Reporting;
    using Brimerel.MIP.UI.InstrumentModule.Views.Wizard;
    using Brimerel.MIP.UI.App.WpfUI.Common.UserControls;
    using Primitives;
    using InstrumentModule = Brimerel.MIP.UI.InstrumentModule;

    /// <summary>
    /// Several private fields link the methods. _requestedStepperNumber and
    /// _requestedStepperPosition carry a stepper request into SendInstrumentCmd.
    /// _skipFilterPairValidation and _updateFilterPairToInstrument are one-shot switches read by
    /// GetFilterPairsProcedure. _report is created by RunReport and filled when the BuildReport
    /// result arrives. _closing and _closed keep CloseSetupWindow from running twice. _exportPath
    /// is static, so every instance shares the last folder chosen in SaveAs.
    /// </summary>
    public class InstrumentSetupViewModel : ViewModelBase, IWizardBusinessObject
    {
        #region Constants

        /// <summary>
        /// the stepper number for updating the filter position.
        /// </summary>
        private static readonly int LuminoFilterStepperNumber = 11;

        #endregion
        
        #region Fields

        /// <summary>
        /// The instruments.
        /// </summary>
        private readonly InstrumentsViewModel _instruments;

        /// <summary>
        /// The event aggregator.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// The facade
        /// </summary>
        private readonly IInstrumentFacade _facade;

        /// <summary>
        /// Settings facade.
        /// </summary>
        private readonly ISettingsFacade _settingsFacade;

        /// <summary>
        /// The instrument model
        /// </summary>
        private readonly InstrumentModel _instrumentModel;

        /// <summary>
        /// report instance
        /// </summary>
        private InstrumentReport _report;

        /// <summary>
        /// Instrument used in setup.
        /// </summary>
        private Instrument _filterEditInstrument;

        /// <summary>
        /// Determines whether the setup window has been closed.
        /// </summary>
        private bool _closed;

        /// <summary>
        /// The export path.
        /// </summary>
        private static string _exportPath;

        /// <summary>
        /// Determines whether the filter pair should to be validated by the instrument.
        /// </summary>
        private bool _skipFilterPairValidation;

        /// <summary>
        /// Determines whether the remove filter pair have to be applied remotely.
        /// </summary>
        private bool _updateFilterPairToInstrument;
        /// <summary>
        /// Determines whether the close procedure is running.
        /// </summary>
        private bool _closing;
        /// <summary>
        /// Identifies the current filter position stepper position.
        /// </summary>
        private int _requestedStepperPosition;

        /// <summary>
        /// Identifies the filter stepper which the user requested to change.
        /// </summary>
        private int _requestedStepperNumber;
        /// <summary>
        /// Authorization instance.
        /// </summary>
        private readonly IAuthorization _auth;
        
        #endregion
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentSetupViewModel" /> class.
        /// </summary>
        public InstrumentSetupViewModel() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentSetupViewModel"/> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="facade">The facade.</param>
        /// <param name="settingsFacade">The settings facade.</param>
        /// <param name="instrumentModel">The instrument model.</param>
        /// <param name="instruments">The instruments.</param>
        /// <param name="viewId">The unique view identifier.</param>
        /// <param name="auth">The authorization instance.</param>
        public InstrumentSetupViewModel(IEventAggregator eventAggregator, IInstrumentFacade facade, ISettingsFacade settingsFacade, InstrumentModel instrumentModel, InstrumentsViewModel instruments, Guid viewId, IAuthorization auth)
            : base(viewId)
        {
            // The constructor subscribes to facade events and builds a SetupModel straight away,
            // so a missing dependency would otherwise fail later in a handler far from here.
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            if (facade == null)
            {
                throw new ArgumentNullException("facade");
            }

            if (settingsFacade == null)
            {
                throw new ArgumentNullException("settingsFacade");
            }

            if (instrumentModel == null)
            {
                throw new ArgumentNullException("instrumentModel");
            }

            if (instruments == null)
            {
                throw new ArgumentNullException("instruments");
            }

            // These fields are assigned before BeginEdit runs at the end of the constructor,
            // because BeginEdit reads _settingsFacade, _facade and _eventAggregator.
            _facade = facade;
            _eventAggregator = eventAggregator;
            _instruments = instruments;
            _auth = auth;
            // Marks this view as interested in the instrument. SendProcedures clears the mark on
            // close and closes the connection only when AnyInterestOnInstrument finds no other
            // view still registered.
            _facade.SetInterestOnInstrument(viewId, instrumentModel.Instrument.SerialNumber, true);

            // Only an instrument that needs initialising or has dropped is reconnected. The
            // returned task is not awaited, so construction goes on while the connection is set
            // up; SendInstrumentCmd checks the connection again before each send.
            if (instrumentModel.State == InstrumentState.InitializeNeeded || instrumentModel.State == InstrumentState.Disconnected)
            {
                _facade.InitializeConnection(instrumentModel.Instrument.SerialNumber);
            }

            // now get the current configuration of the instrument
            _filterEditInstrument = instrumentModel.Instrument;
            _instrumentModel = instrumentModel;
            _settingsFacade = settingsFacade;

            this.CalibrateCmd = new RelayCommand((_) => this.CalibrateLumiSensModule());
            this.ApplyDispChangesCmd = new RelayCommand((_) => this.ApplyDispencerChanges());
            this.AlignCmd = new RelayCommand((_) => this.AlignLumiSensModule());
            // The command parameter is cast to Window, so the binding must pass the window to
            // close. A null parameter passes the cast and only skips the Close call.
            this.CloseCmd = new RelayCommand((p) => this.CloseSetupWindow((Window)p));
            this.RunReportCmd = new RelayCommand((_) => this.RunReport());
            this.SaveAsCmd = new RelayCommand((_) => this.SaveAs());
            this.ApplyFiltersCmd = new RelayCommand(this.ApplyFilterContainer);
            this.ApplyScalingFactorCmd = new RelayCommand((_) => this.ApplyScalingFactorLumiSens());
            this.WaitIndicatorText = string.Empty;
            // Starts true so filter pair edits reach the instrument. A failed validation clears
            // it, and it then stays false for only one GetFilterPairsProcedure call.
            this._updateFilterPairToInstrument = true;

            // Results of every procedure for every instrument arrive through this event, and the
            // handler filters them by serial number. SendProcedures removes the subscription again
            // when the window closes.
            this._facade.InstrumentProcedure += this._facade_InstrumentProcedure;

            // now get the current configuration of the instrument
            this.BeginEdit(instrumentModel);

            
            // CloseSetupWindow sets this to false while it sends the final settings.
            this.IsEnabled = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the setup parameters.
        /// </summary>
        public SetupModel SetupParameters { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can cancel.
        /// </summary>
        public bool CanCancel
        {
            get { return Get<bool>("CanCancel"); }
            set { Set(value, "CanCancel"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can finish.
        /// </summary>
        public bool CanFinish
        {
            get { return Get<bool>("CanFinish"); }
            set { Set(value, "CanFinish"); }
        }

        /// <summary>
        /// Gets or sets the filter container VM.
        /// </summary>
        public FilterContainerViewModel FilterContainerVM
        {
            get { return Get<FilterContainerViewModel>("FilterContainerVM"); }
            set 
            { 
                Set(value, "FilterContainerVM");
                // ShowApplyFiltersCommand is computed from FilterContainerVM, so replacing the
                // filter view model must raise its change notification too.
                OnPropertyChanged(() => this.ShowApplyFiltersCommand);
            }
        }
        
        /// <summary>
        /// Gets or sets the wait indicator text.
        /// </summary>
        public string WaitIndicatorText
        {
            get { return Get<string>("WaitIndicatorText"); }
            set { Set(value, "WaitIndicatorText"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get { return Get<bool>("IsEnabled"); }
            set { Set(value, "IsEnabled"); }
        }

        public bool ShowApplyFiltersCommand
        {
            get
            {
                // False when BeginEdit got no filter view model from InitializeDevice, so the
                // binding can hide the apply button.
                return this.FilterContainerVM != null && this.FilterContainerVM.ShowApplyButton;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets the close command.
        /// </summary>
        public RelayCommand CloseCmd { get; private set; }

        /// <summary>
        /// Gets the align command.
        /// </summary>
        public RelayCommand AlignCmd { get; private set; }

        /// <summary>
        /// Gets the Calibration command.
        /// </summary>
        public RelayCommand CalibrateCmd { get; private set; }

        /// <summary>
        /// Gets the apply dispencer changes command.
        /// </summary>
        public RelayCommand ApplyDispChangesCmd { get; private set; }

        /// <summary>
        /// Gets the run report command: Run a report which collects all instrument settings and
        /// calibration data.
        /// </summary>
        public RelayCommand RunReportCmd { get; private set; }

        /// <summary>
        /// Gets the save as command: Write report text to export file.
        /// </summary>
        public RelayCommand SaveAsCmd { get; private set; }

        /// <summary>
        /// Gets the Apply filter configuration to instrument as command.
        /// </summary>
        public RelayCommand ApplyFiltersCmd { get; private set; }

        /// <summary>
        /// Gets the apply scaling factor lumi sens command.
        /// </summary>
        public RelayCommand ApplyScalingFactorCmd { get; private set; }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        public void Cancel()
        {
            throw new NotImplementedException("Not implemented in Instrument setup viewmodel");
        }

        /// <summary>
        /// Sends the instrument procedure.
        /// </summary>
        /// <param name="proc">The define filter pairs procedure.</param>
        public async Task SendInstrumentProcedureDefineFilterPairs(DefineFilterPairsProcedure proc)
        {
            // Sends a filter pair procedure that the caller has already built, such as the scaling
            // factor change from OnScalingFactorsChanged, after making sure the instrument is
            // online.
            var serial = this.SetupParameters.InstrumentModel.Instrument.SerialNumber;
            var connectedInstruments = await _facade.GetConnectedInstruments();
            var instrumentInfo = connectedInstruments.SingleOrDefault(x => x.SerialNumber == serial);
            // The instrument is reconnected when it is missing from the connected list,
            // disconnected or waiting for initialisation. Any other state, Paused included, counts
            // as usable and skips the loop.
            if (instrumentInfo == null || instrumentInfo.State == InstrumentState.Disconnected ||
                instrumentInfo.State == InstrumentState.InitializeNeeded)
            {
                // At most two connection attempts are made. If the first reaches Online, the loop
                // breaks with count 0. If the first fails and the second succeeds, it breaks with
                // count 1. If both fail, count reaches 2, the loop ends and NotConnectedException
                // is thrown.
                var count = 0;

                do
                {
                    await _facade.InitializeConnection(_instrumentModel.Instrument.SerialNumber);
                    connectedInstruments = await _facade.GetConnectedInstruments();
                    instrumentInfo = connectedInstruments.SingleOrDefault(x => x.SerialNumber == serial);
                    if (instrumentInfo != null && instrumentInfo.State == InstrumentState.Online)
                    {
                        break;
                    }

                    count++;
                }
                while (count != 2);

                if (count == 2)
                {
                    throw new NotConnectedException("Can't send procedure as instrument is not initialized");
                }
            }

            // The outcome, including any instrument-side validation error, is reported later
            // through the InstrumentProcedure event handled in
            // UpdateInstrumentProcedureCommandStatus.
            this._facade.ExecuteInstrumentProcedure(serial, proc);
        }

        /// <summary>
        /// Sends the instrument command.
        /// </summary>
        /// <param name="procType">Type of the proc.</param>
        public async Task SendInstrumentCmd(InstrumentAsyncProcedures procType)
        {
            // Uses the same reconnect check as SendInstrumentProcedureDefineFilterPairs, but the
            // procedure is chosen by procType and built from the current SetupParameters. Callers
            // must therefore update the model, or the stepper fields, before calling.
            var serial = this.SetupParameters.InstrumentModel.Instrument.SerialNumber;
            var connectedInstruments = await _facade.GetConnectedInstruments();
            var instrumentInfo = connectedInstruments.SingleOrDefault(x => x.SerialNumber == serial);
            if (instrumentInfo == null || instrumentInfo.State == InstrumentState.Disconnected ||
                instrumentInfo.State == InstrumentState.InitializeNeeded)
            {
                var count = 0;

                do
                {
                    await _facade.InitializeConnection(_instrumentModel.Instrument.SerialNumber);
                    connectedInstruments = await _facade.GetConnectedInstruments();
                    instrumentInfo = connectedInstruments.SingleOrDefault(x => x.SerialNumber == serial);
                    if (instrumentInfo != null && instrumentInfo.State == InstrumentState.Online)
                    {
                        break;
                    }

                    count++;
                }
                while (count != 2);

                if (count == 2)
                {
                    throw new NotConnectedException("Can't send procedure as instrument is not initialized");
                }
            }

            IInstrumentProcedure proc;
            // Each case builds one procedure from the edited SetupParameters. Several cases first
            // compare with the instrument's current values and send nothing when they match. A
            // type with no case throws NotImplementedException, and that only happens after the
            // connection check.
            switch (procType)
            {
                case InstrumentAsyncProcedures.LumiSensorCalibration:
                    // Instruments with ProductId 3020 get the LAT module calibration with the
                    // Lumi, TRF and Alpha serials. All others get the lumino module calibration
                    // with the Lumi serial only.
                    if (this.SetupParameters.InstrumentModel.Instrument.InstrumentType.ProductId == 3020)
                    {
                        proc =
                            new Brimerel.MIP.Reader.Alpha.Domain.LATModuleCalibrationProcedure(
                                SetupParameters.SetupModelLumino.LumiSerial,
                                SetupParameters.SetupModelLumino.LatTrfSerial,
                                SetupParameters.SetupModelLumino.LatAlphaSerial);
                    }
                    else
                    {
                        proc =
                            new Brimerel.MIP.Reader.VarioskanFlash.Domain.
                                LuminoModuleCalibrationProcedure(
                                    SetupParameters.SetupModelLumino.LumiSerial);
                    }

                    this._facade.ExecuteInstrumentProcedure(serial, proc);
                    break;
                case InstrumentAsyncProcedures.LumiSensorAlign:
                    this._facade.ExecuteInstrumentProcedure(
                        serial,
                        new Brimerel.MIP.Reader.VarioskanFlash.Domain.LuminoModuleAlignProcedure(
                            SetupParameters.
                                SetupModelLumino.LumiSerial,
                            SetupParameters.SelectedPlateType));
                    break;
                case InstrumentAsyncProcedures.LumiSensorScalingFactorSave:
                    this._facade.ExecuteInstrumentProcedure(
                        serial,
                        new Brimerel.MIP.Reader.VarioskanFlash.Domain.LuminoModuleScalingFactor(
                            SetupParameters.
                                SetupModelLumino.LumiSerial,
                            SetupParameters.SetupModelLumino.LumiScalingFactor));
                    break;
                case InstrumentAsyncProcedures.DispenserUpdate:
                    // A dispenser goes into the procedure only when its edited parameters differ,
                    // by Equals, from the snapshot in OrigDispenserParameters. First throws if an
                    // original dispenser has no edited counterpart. For example, with two
                    // dispensers and only dispenser 2's tip type changed, the procedure holds one
                    // configuration, for dispenser 2, with its syringe size, tip type and
                    // pull-back volume.
                    var updateProcedure = new UpdateDispenserConfigurationProcedure();
                    foreach (var origDispParameter in
                        this.SetupParameters.SetupModelDispenser.OrigDispenserParameters)
                    {
                        var dispParameters =
                            this.SetupParameters.SetupModelDispenser.DispenserParameters.First(
                                parameter => parameter.Dispenser == origDispParameter.Dispenser);

                        if (!origDispParameter.Equals(dispParameters))
                        {
                            updateProcedure.AddDispenserConfigurationProcedure(
                                dispParameters.Dispenser, true, dispParameters.SyringeSize.ValueUInt, true,
                                dispParameters.TipType.ValueUInt, true, dispParameters.PullBackVolume.ValueUInt);
                        }
                    }

                    // With no changes nothing is sent. The update is marked successful and change
                    // tracking is reset at once, which is what the Finishing handler does after a
                    // real send.
                    if (updateProcedure.Configurations.Count > 0)
                    {
                        this._facade.ExecuteInstrumentProcedure(serial, updateProcedure);
                    }
                    else
                    {
                        this.SetupParameters.SetupModelDispenser.DispencerUpdateSuccess = true;
                        this.SetupParameters.Instance.Reset();
                    }

                    break;
                case InstrumentAsyncProcedures.UpdateAutoPrimeVolume:
                    // The prime tip volume value is cast to the AutoPrimeVolume enum and sent only
                    // when it differs from the instrument's setting. Change tracking is reset in
                    // both branches.
                    if (_instrumentModel.Instrument.AutoPrimeSetting !=
                        (AutoPrimeVolume)this.SetupParameters.SetupModelDispenser.PrimeTipVolume.Value)
                    {
                        this._facade.ExecuteInstrumentProcedure(
                            serial,
                            new ExtraDataUpdateProcedure(
                                (AutoPrimeVolume)this.SetupParameters.SetupModelDispenser.PrimeTipVolume.Value));
                    }
                    else
                    {
                        this.SetupParameters.SetupModelDispenser.DispencerUpdateSuccess = true;
                    }

                    this.SetupParameters.Instance.Reset();
                    break;
                case InstrumentAsyncProcedures.AlignOpenTray:
                case InstrumentAsyncProcedures.AlignCloseTray:
                    this._facade.ExecuteInstrumentProcedure(
                        serial, new InstrumentProcedure(procType));

                    break;
                case InstrumentAsyncProcedures.BuildReport:
                    this._facade.ExecuteInstrumentProcedure(
                        serial, new GetReportsProcedure(_report.Reports));

                    break;
                case InstrumentAsyncProcedures.UpdatePower:
                    // Convert.ToUInt16 throws when the delay falls outside 0 to 65535. The
                    // procedure is sent only when the != comparison with the stored PowerSave
                    // reports a difference.
                    ExtraInstrumentSettings extraSettings =
                        _instrumentModel.Instrument.GetExtraSettings();
                    var updatePower = new PowerSave()
                    {
                        Mode = SetupParameters.SetupModelGeneral.PowerSaveMode,
                        UiDelay =
                            Convert.ToUInt16(SetupParameters.
                                SetupModelGeneral.PowerDelay)
                    };

                    if (extraSettings.PowerSave != updatePower)
                    {
                        this._facade.ExecuteInstrumentProcedure(
                            serial,
                            new ExtraDataUpdateProcedure(updatePower));
                    }

                    break;
                case InstrumentAsyncProcedures.UpdateTemperature:
                    // With temperature control off, the target is 0. The target is compared and
                    // sent times ten, so 37.5 becomes 375. Convert.ToInt16 rounds halves to even,
                    // so 37.25 gives 372.
                    double temperature = 0;
                    if (SetupParameters.SetupModelGeneral.TemperatureInUse)
                    {
                        temperature = SetupParameters.SetupModelGeneral.Temperature;
                    }

                    if (_instrumentModel.Instrument.IncubatorSetTemperature
                        != temperature * 10)
                    {
                        this._facade.ExecuteInstrumentProcedure(
                            serial,
                            new ExtraDataUpdateProcedure(
                                Convert.ToInt16(temperature * 10)));
                    }

                    break;
                case InstrumentAsyncProcedures.UpdateGasSettings:
                    SetupModelGeneral setupModelGeneral = SetupParameters.SetupModelGeneral;
                    // Gas settings are sent only for instruments with gas control, and then
                    // always, with no comparison against the instrument. Each target is scaled by
                    // ten and rounded away from zero, so 5.25 becomes 53. A control that is
                    // switched off is sent as null.
                    if (setupModelGeneral.HasGasControl)
                    {
                        int? oxygen;
                        if (setupModelGeneral.UseOxygenControl)
                        {
                            oxygen =
                                (int)Math.Round(
                                    setupModelGeneral.TargetOxygenLevel * 10.0m,
                                    MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            oxygen = null;
                        }

                        int? carbonDioxide;
                        if (setupModelGeneral.UseCarbonDioxideControl)
                        {
                            carbonDioxide =
                                (int)Math.Round(
                                    setupModelGeneral.TargetCarbonDioxideLevel * 10.0m,
                                    MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            carbonDioxide = null;
                        }

                        this._facade.ExecuteInstrumentProcedure(
                            serial,
                            new ExtraDataUpdateProcedure(oxygen, carbonDioxide));
                    }

                    break;
                case InstrumentAsyncProcedures.UpdateFilters:
                    // The filter and filter pair procedures are built only here, after the
                    // connection check, so their diffs reflect the filter state at send time.
                    this._facade.ExecuteInstrumentProcedure(serial, this.GetFilterProcedure());
                    break;
                case InstrumentAsyncProcedures.UpdateFilterPairs:
                    this._facade.ExecuteInstrumentProcedure(serial, this.GetFilterPairsProcedure());
                    break;
                case InstrumentAsyncProcedures.FilterPositionStepperUpdate:
                    // Reads the stepper number and position that OnFilterPositionRequested stored
                    // just before the call.
                    this._facade.ExecuteInstrumentProcedure(serial, new PositionStepperProcedure(this._requestedStepperNumber, this._requestedStepperPosition));
                    break;
                default:
                    throw new NotImplementedException(
                        string.Format("procedure type: {0} not implemented", procType.ToString()));
            }
        }

        /// <summary>
        /// Saves the this instance to a file.
        /// </summary>
        public override void SaveAs()
        {
            // Offers PDF and text output, with the file name preset to the report page header
            // resource. If the user cancels, ShowDialog returns false and nothing is written.
            var saveFileDialog = new SaveFileDialog
            {
                Filter = "Portable Document Format (*.pdf)|*.pdf|Text files (*.txt)|*.txt",
                DefaultExt = ".pdf",
                RestoreDirectory = false,
                FileName = InstrumentModule.Resources.InstrumentModule.ReportPageHeader
            };
            if ((bool)saveFileDialog.ShowDialog())
            {
                var extension = Path.GetExtension(saveFileDialog.FileName);
                // The folder is remembered even when the extension turns out to be unsupported.
                SetExportPath(saveFileDialog.FileName);
                // The string match is case-sensitive, so a name typed as report.PDF falls to the
                // error message and nothing is exported. _report must already exist from
                // RunReport.
                switch (extension)
                {
                    case ".txt":
                        {
                            this._report.ExportToTxt(saveFileDialog.FileName);
                            break;
                        }

                    case ".pdf":
                        {
                            this._report.ExportToPdf(saveFileDialog.FileName);
                            break;
                        }

                    // Reached only for an extension other than the two offered. The message names
                    // that extension and is shown on the dispatcher.
                    default:
                        DispatcherHelper.Execute(
                            () =>
                            ValidationHelper.ShowMessageBox(
                                InstrumentModule.Resources.InstrumentModule.ExportFiletypeErrorText1 + extension + " " + InstrumentModule.Resources.InstrumentModule.ExportFiletypeErrorText2, 
                                    InstrumentModule.Resources.InstrumentModule.ExportFileTypeErrorTitle, 
                                MessageBoxButton.OK,
                                MessageBoxImage.Error));
                        break;
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Determines whether this instance [can close setup window].
        /// </summary>
        internal bool CanCloseSetupWindow()
        {
            // Returns whether the window may close. For instruments without filter pairs, the user
            // is asked only when the setup model is dirty or the filter containers differ from the
            // instrument's. Yes resets change tracking and allows closing; No keeps the window
            // open. Instruments with filter pairs never get the question and are always allowed to
            // close.
            var filterContainerComparer = new FilterContainerFilterEqualityComparer();
            var retValue = true;

            if (!this._instrumentModel.HasFilterPairs)
            {
                // Filter differences are checked with FilterContainerFilterEqualityComparer, and
                // only when the instrument has filter containers and a filter view model exists.
                if (SetupParameters.Instance.IsDirty
                    || (this._instrumentModel.FilterContainers.Count > 0 && this._instrumentModel.FilterContainers != null
                        && this.FilterContainerVM != null && !filterContainerComparer.Equals(this._instrumentModel.FilterContainers, this.FilterContainerVM.FilterContainers)))
                {
                    var messageBoxResult = ValidationHelper.ShowMessageBoxQuestion(
                        InstrumentModule.Resources.InstrumentModule.ApplyChangesMsgBoxText, 
                        InstrumentModule.Resources.InstrumentModule.ApplyChangesMsgBoxTitle, 
                        MessageBoxButton.YesNo, 
                        MessageBoxImage.Question);

                    if (messageBoxResult == MessageBoxResult.Yes)
                    {
                        // Returning true lets CloseSetupWindow go on to SendProcedures, which
                        // pushes the power, temperature and gas settings.
                        SetupParameters.Instance.Reset();
                        retValue = true;
                    }
                    else
                    {
                        retValue = false;
                    }
                }
            }
            else
            {
                SetupParameters.Instance.Reset();
                retValue = true;
            }

            return retValue;
        }

        /// <summary>
        /// Sets the export path.
        /// </summary>
        /// <param name="value">The value.</param>
        private static void SetExportPath(string value)
        {
            // Stores the folder of a chosen export file in the shared _exportPath. Null or empty
            // input keeps the previous folder.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            var fileInfo = new FileInfo(value);
            if (fileInfo.Directory != null)
            {
                // A path with an extension gives its containing folder; for example, report.pdf
                // inside Exports stores the full path of Exports. A path without an extension is
                // taken as a folder itself.
                _exportPath = string.IsNullOrEmpty(fileInfo.Extension)
                    ? fileInfo.FullName
                    : fileInfo.Directory.FullName;
            }
        }

        /// <summary>
        /// Begins the edit.
        /// </summary>
        /// <param name="instrumentModel">The instrument model.</param>
        private void BeginEdit(InstrumentModel instrumentModel)
        {
            // Creates a fresh SetupModel from the instrument model, then swaps in the filter view
            // model returned by InitializeDevice. Handlers are removed from any previous filter
            // view model first, so it can no longer trigger sends, and are attached only to a
            // non-null new one.
            this.SetupParameters = new SetupModel(instrumentModel, _settingsFacade);
            if (this.FilterContainerVM != null)
            {
                this.FilterContainerVM.FiltersChanged -= this.OnFiltersChanged;
                this.FilterContainerVM.FilterPairsChanged -= this.OnFilterPairsChanged;
                this.FilterContainerVM.ScalingFactorsChanged -= this.OnScalingFactorsChanged;
                this.FilterContainerVM.FilterPositionCommandRequested -= this.OnFilterPositionRequested;
            }

            this.FilterContainerVM = this.SetupParameters.InitializeDevice(instrumentModel, this._eventAggregator, this.ViewId, _facade);
            if (this.FilterContainerVM != null)
            {
                this.FilterContainerVM.FiltersChanged += this.OnFiltersChanged;
                this.FilterContainerVM.FilterPairsChanged += this.OnFilterPairsChanged;
                this.FilterContainerVM.ScalingFactorsChanged += OnScalingFactorsChanged;
                this.FilterContainerVM.FilterPositionCommandRequested += OnFilterPositionRequested;
            }
        }

        /// <summary>
        /// Event handler method on FilterPositionCommandRequested event: 
        /// Set the requested number of stepper and the requested position.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event args.
        /// </param>
        private void OnFilterPositionRequested(object sender, FilterPositionCommandEvent e)
        {
            // The stepper fields are set before sending because SendInstrumentCmd reads them when
            // it builds the PositionStepperProcedure. Success or failure comes back through
            // FilterPositionStepperUpdate.
            _requestedStepperNumber = LuminoFilterStepperNumber;
            _requestedStepperPosition = e.Position;

            SendInstrumentCmd(InstrumentAsyncProcedures.FilterPositionStepperUpdate);
        }

        /// <summary>
        /// Called when [filters changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnFiltersChanged(object sender, EventArgs e)
        {
            // Any filter edit sends the whole filter diff at once.
            this.ApplyFilterContainer(null);
        }

        /// <summary>
        /// Called when [filter pairs changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnFilterPairsChanged(object sender, EventArgs e)
        {
            // Any filter pair edit sends the filter pair diff. The skip-validation retry calls
            // ApplyFilterPairsContainer directly.
            this.ApplyFilterPairsContainer(null);
        }

        /// <summary>
        /// Called on scaling factor changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ScalingFactorChangedEvent"/> instance containing the event data.</param>
        private void OnScalingFactorsChanged(object sender, ScalingFactorChangedEvent e)
        {
            // Scaling factor edits do not go through GetFilterPairsProcedure. The procedure
            // carries only the new normal and small factors for the pair at the given positions
            // and is always marked for the instrument, whatever _updateFilterPairToInstrument
            // says.
            var proc = new DefineFilterPairsProcedure();
            proc.ChangeFilterPairScalingFactors(e.ExPosition, e.EmPosition, e.ScalingFactorNormal, e.ScalingFactorSmall, e.TimeStamp);
            proc.UpdateToInstrument = true;
            ApplyScalingFactorChanges(proc);
        }

        /// <summary>
        /// Closes the setup window.
        /// </summary>
        /// <param name="win">The window.</param>
        private async void CloseSetupWindow(Window win)
        {
            // _closing blocks a second close while the sends are still running, and _closed blocks
            // any close after the window has gone.
            if (this._closed || this._closing)
            {
                return;
            }

            // When CanCloseSetupWindow refuses, nothing is sent and the window stays open.
            if (this.CanCloseSetupWindow())
            {
                this._closing = true;
                this.IsEnabled = false;
                try
                {
                    // Any failure while pushing the final settings, including
                    // NotConnectedException after two failed reconnects, is reported as a lost
                    // connection, and the window still closes.
                    await this.SendProcedures();
                }
                catch (Exception)
                {
                    DXMessageBox.Show(App.WpfUI.Common.Resources.AppWpf_UI_Common.ConnectionToDeviceLost);
                }

                this._closing = false;
               
                if (win != null)
                {
                    win.Close();
                }

                this._closed = true;
            }
        }

        /// <summary>
        /// Sends the procedures synchronously.
        /// </summary>
        private async Task SendProcedures()
        {
            // Looks the instrument up in the list kept by InstrumentsViewModel rather than asking
            // the facade. If it has gone, no settings are sent and only the event subscription is
            // removed before returning.
            var instrumentInfo = this._instruments.ConnectedInstrumentInfos.FirstOrDefault(i => i.SerialNumber == this._instrumentModel.Instrument.SerialNumber);
            if (instrumentInfo == null)
            {
                // The connection/status disappeared in the meantime.
                DXMessageBox.Show(App.WpfUI.Common.Resources.AppWpf_UI_Common.ConnectionToDeviceLost);
                this._facade.InstrumentProcedure -= this._facade_InstrumentProcedure;
                return;
            }

            // The three settings sends start together and are not awaited yet. Each checks its own
            // settings and may send nothing.
            var sent = Task.WhenAll(
                this.SendInstrumentCmd(InstrumentAsyncProcedures.UpdatePower),
                this.SendInstrumentCmd(InstrumentAsyncProcedures.UpdateTemperature),
                this.SendInstrumentCmd(InstrumentAsyncProcedures.UpdateGasSettings));
            // A 500 ms pause comes before the polling. The loop then checks every 50 ms and ends
            // once the instrument reports any state other than Paused or drops out of the list.
            await Task.Delay(500);

            instrumentInfo = this._instruments.ConnectedInstrumentInfos.FirstOrDefault(i => i.SerialNumber == this._instrumentModel.Instrument.SerialNumber);
            while (instrumentInfo != null && instrumentInfo.State == InstrumentState.Paused)
            {
                await Task.Delay(50);
                instrumentInfo = this._instruments.ConnectedInstrumentInfos.FirstOrDefault(i => i.SerialNumber == this._instrumentModel.Instrument.SerialNumber);
            }

            // The handler is removed before the sends are awaited, so Finished or Finishing events
            // arriving after this point no longer reach this instance.
            this._facade.InstrumentProcedure -= this._facade_InstrumentProcedure;
            this._facade.SetInterestOnInstrument(this.ViewId, this._instrumentModel.Instrument.SerialNumber, false);
            // Another view may still hold interest in the same instrument, so the connection is
            // closed only when none does.
            if (!this._facade.AnyInterestOnInstrument(this._instrumentModel.Instrument.SerialNumber))
            {
                this._facade.CloseConnection(this._instrumentModel.Instrument.SerialNumber);
            }

            // Awaiting here passes any exception from the three sends, such as
            // NotConnectedException, on to the catch in CloseSetupWindow.
            await sent;
        }
        
        /// <summary>
        /// Applies the dispencer changes to the instrument.
        /// </summary>
        private void ApplyDispencerChanges()
        {
            // Both sends start without waiting for each other. On success, the Finishing case of
            // either one refreshes the dispenser snapshot.
            this.SendInstrumentCmd(InstrumentAsyncProcedures.DispenserUpdate);
            this.SendInstrumentCmd(InstrumentAsyncProcedures.UpdateAutoPrimeVolume);
        }

        /// <summary>
        /// Applies the filter container.
        /// </summary>
        /// <param name="param">The param.</param>
        private void ApplyFilterContainer(object param)
        {
            // The parameter is not read; the filter diff is taken from FilterContainerVM when the
            // procedure is built.
            this.SendInstrumentCmd(InstrumentAsyncProcedures.UpdateFilters);
        }

        /// <summary>
        /// Applies the filter container.
        /// </summary>
        /// <param name="param">The param.</param>
        private void ApplyFilterPairsContainer(object param)
        {
            this.SendInstrumentCmd(InstrumentAsyncProcedures.UpdateFilterPairs);
        }

        /// <summary>
        /// Applies the scaling factor changes.
        /// </summary>
        /// <param name="proc">The procedure.</param>
        private void ApplyScalingFactorChanges(DefineFilterPairsProcedure proc)
        {
            // Starts the send and returns at once; the instrument's answer arrives through the
            // InstrumentProcedure event.
            this.SendInstrumentProcedureDefineFilterPairs(proc);
        }

        /// <summary>
        /// Gets the filter procedure.
        /// </summary>
        private IInstrumentProcedure GetFilterProcedure()
        {
            // Builds one DefineFiltersProcedure for all containers. Each container is compared
            // with its snapshot in OldFilterContainers, matched by Id, and First throws if a
            // container has no snapshot. Filters are identified by name plus position.
            var proc = new DefineFiltersProcedure();
            foreach (var container in this.FilterContainerVM.FilterContainers)
            {
                var oldFilters = this.FilterContainerVM.OldFilterContainers.Where(x => x.Id == container.Id).First().Filters;
                var currentFilters = container.Filters;

                // Example: the old list has A at 1 and B at 2, and the current list has A at 1 and
                // C at 2. B at 2 is deleted, A at 1 is sent again with its stored installation
                // date, and C at 2 is added with DateTime.Now. Because matching filters are sent
                // again, a wavelength edit under the same name and position still reaches the
                // instrument.
                var deletedFilters = oldFilters.Where(e => !currentFilters.Any(f => f.Name == e.Name && f.Position == e.Position)).ToList();
                var modifiedFilters = currentFilters.Where(e => oldFilters.Any(f => f.Name == e.Name && f.Position == e.Position)).ToList();
                var addedFilters = currentFilters.Where(e => !oldFilters.Any(f => f.Name == e.Name && f.Position == e.Position)).ToList();

                // Within each container, deletions are added to the procedure before additions. A
                // missing bandwidth is sent as 0, and all numbers are cast to uint.
                deletedFilters.ForEach(f => proc.DeleteFilter(
                    (uint)f.Position,
                    (uint)(f.Bandwidth.HasValue ? f.Bandwidth.Value : 0),
                    f.Name,
                    DateTime.Now,
                    container.Type));

                modifiedFilters.ForEach(f => proc.AddFilter(
                    (uint)f.Position,
                    (uint)f.Wavelength,
                    (uint)(f.Bandwidth.HasValue ? f.Bandwidth.Value : 0),
                    f.Name,
                    f.InstallationDate,
                    container.Type));

                addedFilters.ForEach(f => proc.AddFilter(
                    (uint)f.Position,
                    (uint)f.Wavelength,
                    (uint)(f.Bandwidth.HasValue ? f.Bandwidth.Value : 0),
                    f.Name,
                    DateTime.Now,
                    container.Type));
            }

            return proc;
        }

        /// <summary>
        /// Gets the filter pairs procedure.
        /// </summary>
        private IInstrumentProcedure GetFilterPairsProcedure()
        {
            // When _updateFilterPairToInstrument is false, the procedure holds no pairs and is
            // flagged not to update the instrument. The flag is set back to true at the end in
            // every case, so it suppresses exactly one call.
            var proc = new DefineFilterPairsProcedure();
            proc.UpdateToInstrument = this._updateFilterPairToInstrument ;
            if (this._updateFilterPairToInstrument)
            {
                // Old entries with a non-zero excitation wavelength are compared with FilterPairs,
                // and those with zero excitation wavelength are compared with LuminoFilters
                // further down.
                var oldFilters = this.FilterContainerVM.OldFilterPairContainer.FilterPairs.Where(x => x.ExcitationWavelength != 0).ToList();
                var currentFilters = this.FilterContainerVM.FilterPairs;

                // Pairs are matched by excitation and emission position only. Example: the old
                // list has (1,3) and (2,4), and the current list has (1,3) and (2,5). (2,5) is
                // added with DateTime.Now, (2,4) is deleted with its stored installation date, and
                // (1,3) is not sent at all, unlike matching filters in GetFilterProcedure.
                var addedFilters = currentFilters.Where(e => !oldFilters.Any(f => f.ExcitationPosition == e.ExPosition && f.EmissionPosition == e.EmPosition));
                var deletedFilters = oldFilters.Where(e => !currentFilters.Any(f => f.ExPosition == e.ExcitationPosition && f.EmPosition == e.EmissionPosition));

                addedFilters.ToList().ForEach(f => proc.AddFilterPair((uint)f.ExPosition, (uint)f.ExWavelength, (uint)f.EmPosition, (uint)f.EmWavelength, f.ScalingFactorNormal, f.ScalingFactorSmall, DateTime.Now));
                deletedFilters.ToList().ForEach(f => proc.DeleteFilter((uint)f.ExcitationPosition, (uint)f.ExcitationWavelength, (uint)f.EmissionPosition, (uint)f.EmissionWavelength, f.ScalingFactorNormal, f.ScalingFactorSmall, f.InstallationDate));

                var oldLuminoFilters = this.FilterContainerVM.OldFilterPairContainer.FilterPairs.Where(x => x.ExcitationWavelength == 0).ToList();
                var currentLuminoFilters = this.FilterContainerVM.LuminoFilters;

                var addedLuminoFilters = currentLuminoFilters.Where(e => !oldLuminoFilters.Any(f => f.ExcitationPosition == e.ExPosition && f.EmissionPosition == e.EmPosition));
                var deletedLuminoFilters = oldLuminoFilters.Where(e => !currentLuminoFilters.Any(f => f.ExPosition == e.ExcitationPosition && f.EmPosition == e.EmissionPosition));

                addedLuminoFilters.ToList().ForEach(f => proc.AddFilterPair((uint)f.ExPosition, (uint)f.ExWavelength, (uint)f.EmPosition, (uint)f.EmWavelength, f.ScalingFactorNormal, f.ScalingFactorSmall, DateTime.Now));
                deletedLuminoFilters.ToList().ForEach(f => proc.DeleteFilter((uint)f.ExcitationPosition, (uint)f.ExcitationWavelength, (uint)f.EmissionPosition, (uint)f.EmissionWavelength, f.ScalingFactorNormal, f.ScalingFactorSmall, f.InstallationDate));


                // The skip-validation request is copied into this one procedure and then cleared,
                // so only the retry started after completion status 22 skips validation.
                proc.SkipFilterValidation = this._skipFilterPairValidation;
                this._skipFilterPairValidation = false;
            }
            
            this._updateFilterPairToInstrument = true;
            return proc;
        }

        /// <summary>
        /// Calibrates the luminescence sensor module.
        /// </summary>
        private void CalibrateLumiSensModule()
        {
            // Opens the setup wizard as a modal dialog with this view model as its DataContext, so
            // CanCancel, CanFinish and the calibration result come from the procedure events
            // handled here. Passing true is the only difference from AlignLumiSensModule.
            var window = new DialogWindow
            {
                DataContext = this,
                WindowStyle = WindowStyle.ToolWindow,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Height = 340,
                Width = 670,
                MinHeight = 340,
                MinWidth = 670
            };
            window.Content = new SetupWizardView(new SetupWizardViewModel(this, window, true));
            window.UpdateLayout();
            // ShowDialog blocks until the wizard window closes.
            window.ShowDialog();
        }

        /// <summary>
        /// Aligns the luminescence sensor module.
        /// </summary>
        private void AlignLumiSensModule()
        {
            var window = new DialogWindow
            {
                DataContext = this,
                WindowStyle = WindowStyle.ToolWindow,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Height = 340,
                Width = 670,
                MinHeight = 340,
                MinWidth = 670
            };
            // Opens the same dialog as calibration, but passes false to the wizard view model.
            window.Content = new SetupWizardView(new SetupWizardViewModel(this, window, false));
            window.UpdateLayout();
            window.ShowDialog();
        }

        /// <summary>
        /// Applies the scaling factor of the lumi sens.
        /// </summary>
        private void ApplyScalingFactorLumiSens()
        {
            // Accepts factors from 1e-20 to 1e+20 inclusive; zero, negative and larger values show
            // an error and nothing is sent. The confirmation below appears once the send has
            // started, before any Finishing event arrives.
            if (this.SetupParameters.SetupModelLumino.LumiScalingFactor > 1e+20f || this.SetupParameters.SetupModelLumino.LumiScalingFactor < 1e-20f)
            {
                DispatcherHelper.Execute(() => DXMessageBox.Show(InstrumentModule.Resources.InstrumentModule.LumiScalingFactorError, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error));
                return;
            }

            this.SendInstrumentCmd(InstrumentAsyncProcedures.LumiSensorScalingFactorSave);
            DispatcherHelper.Execute(() => DXMessageBox.Show(InstrumentModule.Resources.InstrumentModule.LumiScalingFactorChanged));
        }

        /// <summary>
        /// Run the report.
        /// </summary>
        private void RunReport()
        {
            // _report must exist before the send, because the BuildReport case passes
            // _report.Reports to GetReportsProcedure. The preview opens right away, and
            // BuildReport fills in the data when the Finishing event arrives.
            this._report = new InstrumentReport(this, _auth.ApplicationVersion == ApplicationVersion.IVD);

            // IsBusy stays on until a Finished or Finishing event for this instrument clears it.
            this.IsBusy = true;
            this.SendInstrumentCmd(InstrumentAsyncProcedures.BuildReport);

            this._report.Preview();
        }

        /// <summary>
        /// Handles the InstrumentProcedure event of the _facade control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="InstrumentProcedureEventArgs"/> instance containing the event data.</param>
        private void _facade_InstrumentProcedure(object sender, InstrumentProcedureEventArgs e)
        {
            // The facade may raise this event for any instrument and procedure;
            // UpdateInstrumentProcedureCommandStatus does the filtering.
            this.UpdateInstrumentProcedureCommandStatus(e);
        }

        /// <summary>
        /// Updates the lumi plate stepper ready after updating the position.
        /// </summary>
        /// <param name="success">
        /// The success flag if the stepper position correctly processed.
        /// </param>
        private void FilterPositionStepperUpdate(bool success)
        {
            // No filter view model exists when BeginEdit got none from InitializeDevice, and the
            // stepper result is then dropped.
            if (this.FilterContainerVM == null)
            {
                return;
            }

            this.FilterContainerVM.OnFilterPositionStepperReady(success);
        }

        /// <summary>
        /// Updates the instrument procedure command status.
        /// </summary>
        /// <param name="e">The <see cref="InstrumentProcedureEventArgs"/> instance containing the event data.</param>
        private void UpdateInstrumentProcedureCommandStatus(InstrumentProcedureEventArgs e)
        {
            // Events for other instruments are ignored. Started and Paused set busy. Finished is
            // treated as failure: results are set to Failed and error dialogs are shown. Finishing
            // is treated as success: results are set to Succeeded and snapshots are refreshed.
            if (e.SerialNumber != this._instrumentModel.Instrument.SerialNumber)
            {
                return;
            }

            switch (e.Status)
            {
                case InstrumentProcedureStatus.Started:
                    // Every start sets IsBusy. The nested switch only picks the wait text, and
                    // procedures without a case keep the previous text.
                    this.IsBusy = true;
                    switch (e.Procedure)
                    {
                        // No wait text is set for these two, though IsBusy is still set above.
                        case InstrumentAsyncProcedures.LumiSensorScalingFactorSave:
                        case InstrumentAsyncProcedures.DispenserUpdate:
                            //Do NOT show any IsBusy pop up to allow a smooth UI experience.
                            break;
                        case InstrumentAsyncProcedures.LumiSensorCalibration:
                        case InstrumentAsyncProcedures.LumiSensorCalibrationAscent:
                            this.WaitIndicatorText = InstrumentModule.Resources.InstrumentModule.CalibratingProgressText;
                            break;
                        case InstrumentAsyncProcedures.LumiSensorAlign:
                            this.WaitIndicatorText = InstrumentModule.Resources.InstrumentModule.AligningProgressText;
                            break;
                        case InstrumentAsyncProcedures.AlignCloseTray:
                            this.WaitIndicatorText = InstrumentModule.Resources.InstrumentModule.AlignClosingTray;
                            break;
                        case InstrumentAsyncProcedures.AlignOpenTray:
                            this.WaitIndicatorText = InstrumentModule.Resources.InstrumentModule.AlignOpeningTray;
                            break;
                        case InstrumentAsyncProcedures.UpdateFilterPairs:
                            this.WaitIndicatorText = InstrumentModule.Resources.InstrumentModule.ValidatingProgressText;
                            break;
                    }

                    break;

                case InstrumentProcedureStatus.Paused:
                    // Paused keeps the busy state on. SendProcedures also polls for Paused before
                    // closing the connection.
                    this.IsBusy = true;
                    break;

                case InstrumentProcedureStatus.Finished:
                    this.IsBusy = false;
                    if (e.Procedure == InstrumentAsyncProcedures.LumiSensorCalibration || e.Procedure == InstrumentAsyncProcedures.LumiSensorCalibrationAscent)
                    {
                        // A failed calibration clears the calibration date and overwrites the
                        // module serials with fixed default strings. The TRF and Alpha serials are
                        // reset only for the ascent variant, and only when those modules exist.
                        this.SetupParameters.SetupModelLumino.LumiCalibrationDate = DateTime.MinValue;
                        this.SetupParameters.SetupModelLumino.LumiSerial = "L0000-00";
                        if (e.Procedure == InstrumentAsyncProcedures.LumiSensorCalibrationAscent)
                        {
                            if (this.SetupParameters.SetupModelLumino.HasTrf)
                            {
                                this.SetupParameters.SetupModelLumino.LatTrfSerial = "T0000-00";
                            }

                            if (this.SetupParameters.SetupModelLumino.HasAlpha)
                            {
                                this.SetupParameters.SetupModelLumino.LatAlphaSerial = "A0000-00";
                            }
                        }

                        this.SetupParameters.SetupModelLumino.LumiCalibrationResult = AliCaliResult.Failed;
                        // Failure enables CanCancel and leaves CanFinish unchanged.
                        this.CanCancel = true;
                    }

                    if (e.Procedure == InstrumentAsyncProcedures.LumiSensorAlign)
                    {
                        // A failed alignment is recorded like a failed calibration and also
                        // enables CanCancel.
                        this.SetupParameters.SetupModelLumino.LumiAlignmentResult = AliCaliResult.Failed;
                        this.CanCancel = true;
                    }

                    if (e.Procedure == InstrumentAsyncProcedures.AlignOpenTray)
                    {
                        // A failed tray opening reports the plate as not out.
                        this.SetupParameters.PlateOut = false;
                        this.SetupParameters.PlateOutSuccess = false;
                    }

                    if (e.Procedure == InstrumentAsyncProcedures.FilterPositionStepperUpdate)
                    {
                        // Tells the filter view model that the stepper move failed.
                        this.FilterPositionStepperUpdate(false);
                    }

                    if (e.Procedure == InstrumentAsyncProcedures.DispenserUpdate)
                    {
                        // OrigDispenserParameters stays untouched on failure, so the next
                        // DispenserUpdate compares against the same snapshot and sends the same
                        // changes again.
                        this.SetupParameters.SetupModelDispenser.DispencerUpdateSuccess = false;
                    }
                    
                    // Messages are copied into a new list, then the SetupParameters change
                    // notification is raised by name.
                    this.SetupParameters.Messages = new List<string>(e.Messages);
                    this.OnPropertyChanged("SetupParameters");

                    // Filter pair validation failures get their own dialogs on the dispatcher, and
                    // the last completion status code picks the path. Status 22 asks whether to
                    // skip validation. Other codes show the message and then remove the pair being
                    // validated, except 90, which only shows the message.
                    if (e.Procedure == InstrumentAsyncProcedures.UpdateFilterPairs && e.Messages.Any())
                    {
                        DispatcherHelper.Execute(() =>
                        {
                            // On Yes, the pair diff is sent again on a background task with the
                            // one-shot skip flag set and the busy text shown.
                            // GetFilterPairsProcedure copies and clears the flag.
                            if (e.CompletionStatusCodes.Last() == 22)
                            { 
                                if (ValidationHelper.ShowMessageBoxQuestion(
                                    e.Messages.Last() + "\n\n" + InstrumentModule.Resources.InstrumentModule.InstrumentSetupFilterPairSkipValidation,
                                    InstrumentModule.Resources.InstrumentModule.InstrumentSetupErrorDlgTitle,
                                    MessageBoxButton.YesNo,
                                    MessageBoxImage.Error) == MessageBoxResult.Yes)
                                    Task.Run(() =>
                                    {
                                        this._skipFilterPairValidation = true;
                                        this.WaitIndicatorText = InstrumentModule.Resources.InstrumentModule.ValidatingProgressText;
                                        this.IsBusy = true;
                                        this.ApplyFilterPairsContainer(null);
                                    });
                                else
                                {
                                    // On No, ForceFilterRemove is raised around removing the pair
                                    // being validated, which is found in FilterPairs by its
                                    // excitation and emission positions.
                                    this.FilterContainerVM.ForceFilterRemove = true;
                                    if ((this.FilterContainerVM != null) && (this.FilterContainerVM.FilterPairToValidate != null))
                                    {
                                        var filterToRemove = this.FilterContainerVM.FilterPairs.FirstOrDefault(x => x.ExPosition == this.FilterContainerVM.FilterPairToValidate.ExcitationPosition && 
                                                                                                                    x.EmPosition == this.FilterContainerVM.FilterPairToValidate.EmissionPosition);
                                        if (filterToRemove != null)
                                        {
                                            this.FilterContainerVM.RemoveFilterPair(filterToRemove);
                                        }
                                    }

                                    this.OnPropertyChanged(() => this.FilterContainerVM.SelectedFilterPair);
                                    // Clearing the flag before NotifyFilterPairsChanged means the
                                    // next GetFilterPairsProcedure call builds an empty procedure
                                    // with UpdateToInstrument false. The flag resets to true after
                                    // that call.
                                    this._updateFilterPairToInstrument = false;
                                    this.FilterContainerVM.NotifyFilterPairsChanged();
                                    this.FilterContainerVM.FilterPairToValidate = null;
                                    this.FilterContainerVM.ForceFilterRemove = false;
                                }
                            }
                            else
                            {
                                ValidationHelper.ShowMessageBoxQuestion(e.Messages.Last(),                                    
                                    InstrumentModule.Resources.InstrumentModule.InstrumentSetupErrorDlgTitle,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Error);

                                // Status 90 ends the handling after the message: the pair stays in
                                // the list and FilterPairToValidate is not cleared.
                                if (e.CompletionStatusCodes.Last() == 90)
                                    return;

                                this.FilterContainerVM.ForceFilterRemove = true;
                                if ((this.FilterContainerVM != null) && (this.FilterContainerVM.FilterPairToValidate != null))
                                    {
                                        var filterToRemove = this.FilterContainerVM.FilterPairs.FirstOrDefault(x => x.ExPosition == this.FilterContainerVM.FilterPairToValidate.ExcitationPosition &&
                                                                                                                    x.EmPosition == this.FilterContainerVM.FilterPairToValidate.EmissionPosition);
                                        if (filterToRemove != null)
                                        {
                                            this.FilterContainerVM.RemoveFilterPair(filterToRemove);
                                        }
                                    }

                                    this.OnPropertyChanged(() => this.FilterContainerVM.SelectedFilterPair);
                                    // For settings_wrong_setting and
                                    // invalid_side_wavelengts_delivered, the pair is removed
                                    // locally without the one-shot suppression or the change
                                    // notification. Every other code clears the flag and notifies,
                                    // as the No answer above does.
                                    if (e.CompletionStatusCodes.Last() != (int)DeviceStatus.settings_wrong_setting && 
                                        e.CompletionStatusCodes.Last() != (int)DeviceStatus.invalid_side_wavelengts_delivered)
                                    {
                                    this._updateFilterPairToInstrument = false;
                                    this.FilterContainerVM.NotifyFilterPairsChanged();
                                    }

                                    this.FilterContainerVM.FilterPairToValidate = null;
                                    this.FilterContainerVM.ForceFilterRemove = false;
                            }
                        });
                    }

                    // Alignment failure is already shown through LumiAlignmentResult, and filter
                    // pair failures through the dialogs above. Every other failed procedure shows
                    // its last message in an error box.
                    if (e.Procedure != InstrumentAsyncProcedures.LumiSensorAlign  && e.Procedure != InstrumentAsyncProcedures.UpdateFilterPairs)
                    {
                        DispatcherHelper.Execute(() =>
                            DXMessageBox.Show(
                                e.Messages.Last(), 
                                InstrumentModule.Resources.InstrumentModule.InstrumentSetupErrorDlgTitle, 
                                MessageBoxButton.OK,
                                MessageBoxImage.Error));
                    }

                    // The wait text is cleared for every Finished event.
                    this.WaitIndicatorText = string.Empty;
                    break;

                case InstrumentProcedureStatus.Finishing:
                    this.IsBusy = false;
                    if (e.Procedure == InstrumentAsyncProcedures.LumiSensorCalibration || e.Procedure == InstrumentAsyncProcedures.LumiSensorCalibrationAscent)
                    {
                        // A successful calibration records the result and the current time, and
                        // switches CanCancel off and CanFinish on.
                        this.SetupParameters.SetupModelLumino.LumiCalibrationResult = AliCaliResult.Succeeded;
                        this.SetupParameters.SetupModelLumino.LumiCalibrationDate = DateTime.Now;
                        this.CanCancel = false;
                        this.CanFinish = true;
                    }

                    if (e.Procedure == InstrumentAsyncProcedures.LumiSensorAlign)
                    {
                        this.SetupParameters.SetupModelLumino.LumiAlignmentResult = AliCaliResult.Succeeded;
                        this.CanCancel = false;
                        this.CanFinish = true;
                    }

                    if (e.Procedure == InstrumentAsyncProcedures.LumiSensorScalingFactorSave)
                    {
                        this.CanCancel = false;
                        this.CanFinish = true;
                    }

                    if (e.Procedure == InstrumentAsyncProcedures.AlignOpenTray)
                    {
                        this.SetupParameters.PlateOut = true;
                        this.SetupParameters.PlateOutSuccess = true;
                    }

                    if (e.Procedure == InstrumentAsyncProcedures.DispenserUpdate || e.Procedure == InstrumentAsyncProcedures.UpdateAutoPrimeVolume)
                    {
                        // The edited dispenser parameters are cloned into OrigDispenserParameters,
                        // so the next DispenserUpdate diff starts from what was just applied.
                        this.SetupParameters.SetupModelDispenser.OrigDispenserParameters.Clear();
                        foreach (var dispenserParameters in this.SetupParameters.SetupModelDispenser.DispenserParameters)
                        {
                            var parameters = (SetupDispenserParameters)dispenserParameters.Clone();
                            this.SetupParameters.SetupModelDispenser.OrigDispenserParameters.Add(parameters);
                        }

                        this.SetupParameters.SetupModelDispenser.DispencerUpdateSuccess = true;
                        this.SetupParameters.Instance.Reset();
                    }

                    if (e.Procedure == InstrumentAsyncProcedures.BuildReport)
                    {
                        // The report data fills the report opened by RunReport. The break skips
                        // the messages and wait text updates below.
                        this._report.BuildReport(e.ReportDatas);
                        break;
                    }

                    if (e.Procedure == InstrumentAsyncProcedures.FilterPositionStepperUpdate)
                    {
                        this.FilterPositionStepperUpdate(true);
                    }

                    if (e.Procedure == InstrumentAsyncProcedures.UpdateFilters)
                    {
                        // The current containers become the new snapshot, so the next
                        // GetFilterProcedure diff holds only later edits.
                        this.FilterContainerVM.OldFilterContainers = this.FilterContainerVM.FilterContainers.Copy();
                    }
                   
                    if (e.Procedure == InstrumentAsyncProcedures.UpdateFilterPairs)
                        {
                            // The instrument is read again from the facade by blocking on the
                            // task's Result. The filter pair containers are then refreshed from
                            // the first module that has any; First throws if no module has one.
                            Instrument instrument = this._facade.GetInstrument(e.SerialNumber).Result;

                            this.FilterContainerVM.UpdateFilterPairContainers(instrument.InstrumentModules.First(x => x.FilterPairContainers.Count > 0).
                              FilterPairContainers.First());
                        }
                    

                    // Messages and wait text are refreshed for every successful procedure except
                    // BuildReport.
                    this.SetupParameters.Messages = new List<string>(e.Messages);
                    this.WaitIndicatorText = string.Empty;
                    this.OnPropertyChanged("SetupParameters");
                    break;
            }
        }
        #endregion
    }
}
