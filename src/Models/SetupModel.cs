/*
 * Builds the setup screen state for one instrument. The constructor creates the general,
 * dispenser, luminometer and report sub-models, fills them with default limits and adjusts the
 * limits by product id and communication protocol type. InitializeDevice has to run afterwards,
 * since it writes into those sub-models. It picks the capability object for the product id, copies
 * power-save, incubator, gas and dispenser settings from the instrument, and returns the filter
 * view model or null. Change tracking on Instance is switched off in the constructor and switched
 * back on only at the end of CreateVarioskanParameters, which also starts the luminometer
 * calibration helpers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.InstrumentModule.Resources;
using Brimerel.MIP.UI.InstrumentModule.ViewModels;

namespace Brimerel.MIP.UI.InstrumentModule.Models
{
    public class SetupModel : SetupBase
    {
        /// <summary>
        /// Used only by the calibration helpers to load plate templates.
        /// </summary>
        private readonly ISettingsFacade _settingsFacade;
        /// <summary>
        /// Backing field for SelectedPlateType; the setter ignores null, so once a template is
        /// assigned the property never goes back to null.
        /// </summary>
        private PlateTemplate _selectedPlateType;

        public SetupModel(InstrumentModel model, ISettingsFacade settingsFacade)
        {
            InstrumentModel = model;
            _settingsFacade = settingsFacade;
            // Tracking stays off while defaults and device settings are loaded; it is turned back
            // on at the end of CreateVarioskanParameters.
            Instance.IsTracking = false;

            //defaults
            #region SetupModelGeneral

            var setupGeneral = new SetupModelGeneral(model.Instrument)
                {
                    HasGeneral = true,
                    HasTemperatureControl = false,
                    TempLowLimit = 10,
                    TempHighLimit = 45,
                    TemperatureInUse = false,
                    Temperature = 20,
                    HasPowerControl = false,
                    PowerLowLimit = 1,
                    PowerHighLimit = 60,
                    PowerValueSet = new List<int> { 5, 15, 30, 60 },
                    PowerSaveInUse = false,
                    PowerSaveValueModeRanged = true,
                    PowerDelay = 15,
                    HasGasControl = false,
                    OxygenLowLimit = 1.0m,
                    OxygenHighLimit = 21.0m,
                    CarbonDioxideLowLimit = 0.1m,
                    CarbonDioxideHighLimit = 20.0m,
                    UseOxygenControl = false,
                    TargetOxygenLevel = 21,
                    UseCarbonDioxideControl = false,
                    TargetCarbonDioxideLevel = 5m
                };

            // Defaults before the product overrides: temperature 10–45 with 20 as the set point,
            // power 1–60 with steps 5, 15, 30 and 60, oxygen 1–21, carbon dioxide 0.1–20.
            SetupModelGeneral = setupGeneral;

            #endregion

            #region SetupModelDispenser

            SetupModelDispenser = new SetupModelDispenser();
            // Starts with an empty collection, so the dispenser list exists even when the
            // instrument reports no dispenser parameters.
            SetupModelDispenser.DispenserParameters = new ObservableCollection<SetupDispenserParameters>();
            #endregion

            #region Luminoskan, BMG

            SetupModelLumino = new SetupModelLumino(model.Instrument.InstrumentType.ProductId);

            #endregion

            #region ReportSelection
            // Reports are shown by default; the report selection list is decided later in
            // InitializeDevice.
            SetupModelReport = new SetupModelReport() {HasReports = true,};
            #endregion

            // Product ids that are not listed keep the defaults. For example, 357 raises
            // TempHighLimit from 45 to 50, and 3020 lowers CarbonDioxideHighLimit from 20 to 15.
            switch (model.Instrument.InstrumentType.ProductId)
            {
                case 357:
                    SetupModelGeneral.TempLowLimit = 10;
                    SetupModelGeneral.TempHighLimit = 50;
                    break;
                case 1510:
                    SetupModelGeneral.TempLowLimit = 10;
                    SetupModelGeneral.TempHighLimit = 45;
                    SetupModelGeneral.PowerLowLimit = 1;
                    SetupModelGeneral.PowerHighLimit = 60;
                    break;
                case 1530:
                    SetupModelGeneral.TempLowLimit = 10;
                    SetupModelGeneral.TempHighLimit = 45;
                    SetupModelGeneral.PowerValueSet = new List<int> { 5, 15, 30, 60 };
                    break;
                case 1540:
                    SetupModelGeneral.TempLowLimit = 10;
                    SetupModelGeneral.TempHighLimit = 45;
                    SetupModelGeneral.PowerValueSet = new List<int> { 5, 15, 30, 60 };
                    break;
                case 3001:
                    SetupModelGeneral.TempLowLimit = 10;
                    SetupModelGeneral.TempHighLimit = 45;
                    break;
                case 3020:
                    SetupModelGeneral.TempLowLimit = 10;
                    SetupModelGeneral.TempHighLimit = 45;
                    SetupModelGeneral.OxygenLowLimit = 1.0m;
                    SetupModelGeneral.OxygenHighLimit = 21.0m;
                    SetupModelGeneral.CarbonDioxideLowLimit = 0.1m;
                    SetupModelGeneral.CarbonDioxideHighLimit = 15.0m;                   
                    break;
            }
            // CommProtocol holds XML, and the type attribute of its root element is compared with
            // a fixed protocol name. A match resets the temperature range to 10–45, which
            // overrides any product value set above, such as 50 for product 357.
            if (!string.IsNullOrEmpty(model.Instrument.CommProtocol))
            {
                XElement protocol = XElement.Parse(model.Instrument.CommProtocol);
                if (protocol != null  && protocol.Attribute("type").Value == "AscentBase")
                {
                    SetupModelGeneral.TempLowLimit = 10;
                    SetupModelGeneral.TempHighLimit = 45;
                }
            }
        }

        public SetupModelGeneral SetupModelGeneral { get; set; }

        public SetupModelDispenser SetupModelDispenser { get; set; }

        public SetupModelLumino SetupModelLumino { get; set; }

        public SetupModelReport SetupModelReport { get; set; }

        public InstrumentModel InstrumentModel { get; set; }

        public IInsturmentCapability Capability { get; set; }

        public ObservableCollection<PlateTemplate> PlateTypes { get; set; }

        public PlateTemplate SelectedPlateType
        {
            get
            {
                return _selectedPlateType;
            }
            set
            {
                if (value != null)
                {
                    _selectedPlateType = value;
                }
            }
        }

        public bool HasFilters { get; set; }

        public bool PlateOut { get; set; }

        public bool PlateOutSuccess { get; set; }

        public bool PlateInSuccess { get; set; }

        public IList<string> Messages { get; set; }
        public bool HasChanges { get; set; }

        /// <summary>
        /// Must be called after the constructor. It sets Capability by product id, and for most ids
        /// it calls CreateVarioskanParameters, which needs that Capability. It then copies
        /// incubator and gas settings and sets HasGeneral. It throws for any product id not handled
        /// by the switch and returns null when no filter view model applies.
        /// </summary>
        public FilterContainerViewModel InitializeDevice(InstrumentModel instrumentModel, IEventAggregator eventAggregator, 
                                                            Guid viewId, IInstrumentFacade instrumentFacade)
        {
            FilterContainerViewModel filterContainerViewModel = null;
            // Read once and reused below for the power-save mode and the gas target levels.
            var extraSettings = instrumentModel.Instrument.GetExtraSettings();
            // The same protocol check as in the constructor, so the 10–45 range holds even if the
            // limits were changed in between.
            if (!string.IsNullOrEmpty(instrumentModel.Instrument.CommProtocol))
            {
                XElement protocol = XElement.Parse(instrumentModel.Instrument.CommProtocol);
                if (protocol != null && protocol.Attribute("type").Value == "AscentBase")
                {
                    SetupModelGeneral.TempLowLimit = 10;
                    SetupModelGeneral.TempHighLimit = 45;
                }
            }
            switch (instrumentModel.Instrument.InstrumentType.ProductId)
            {
                case 3001:
                    {
                        Capability = new MIP.Reader.VarioskanFlash.Domain.InstrumentCapability(instrumentModel.Instrument);
                        IEnumerable<IDispenserParameters> parameters = instrumentModel.Instrument.GetDispenserParameters();
                        CreateVarioskanParameters(instrumentModel, parameters);
                        // HasFilters can have been set inside CreateVarioskanParameters by the
                        // calibration helper, which sets it before its first await. The wizard is
                        // therefore created when a luminometer module usable for calibration was
                        // found, or when HasFilters was already true.
                        if (HasFilters)
                        {
                            filterContainerViewModel =
                                new FilterContainerWizardViewModel(eventAggregator, instrumentModel.FilterContainers,
                                    Capability, instrumentFacade, instrumentModel.Instrument.SerialNumber,
                                    InstrumentType.VarioskanFlash, viewId);
                        }
                        break;
                    }
                case 3020:
                    {
                        Capability = new MIP.Reader.Alpha.Domain.InstrumentCapability(instrumentModel.Instrument);
                        IEnumerable<IDispenserParameters> parameters = instrumentModel.Instrument.GetDispenserParameters();
                        CreateVarioskanParameters(instrumentModel, parameters);
                        if (HasFilters)
                        {
                            filterContainerViewModel =
                                new FilterContainerWizardViewModel(eventAggregator, instrumentModel.FilterContainers,
                                    Capability, instrumentFacade, instrumentModel.Instrument.SerialNumber,
                                    InstrumentType.VarioskanLux, viewId);
                        }
                        break;
                    }

                case 357:
                    {
                        Capability = new MIP.Reader.MultiskanFC.Domain.InstrumentCapability(instrumentModel.Instrument);
                        // This id always has filters and gets the plain FilterContainerViewModel,
                        // not the wizard. It does not call CreateVarioskanParameters, so
                        // dispensers, reports and calibration are left at their defaults.
                        HasFilters = true;
                        filterContainerViewModel =
                            new FilterContainerViewModel(eventAggregator,
                                instrumentModel.FilterContainers, Capability, instrumentFacade,
                                instrumentModel.Instrument.SerialNumber, InstrumentType.MultiSkanFc, viewId);
                        break;
                    }
                case 1510:
                case 1530:
                case 1540:
                    {
                        Capability = new MIP.Reader.MultiskanGO.Domain.InstrumentCapability(instrumentModel.Instrument);
                        // Products 1510, 1530 and 1540 share one capability type, and only these
                        // ids turn on power control. They do not call CreateVarioskanParameters
                        // either.
                        SetupModelGeneral.HasPowerControl = true;
                        if(extraSettings.PowerSave != null)
                        {
                            SetupModelGeneral.PowerSaveMode = extraSettings.PowerSave.Mode;
                            // Only the Half and Full modes count as power save in use; any other
                            // mode is still stored in PowerSaveMode.
                            if (extraSettings.PowerSave.Mode == PowerSaveMode.Half || extraSettings.PowerSave.Mode == PowerSaveMode.Full)
                            {
                                SetupModelGeneral.PowerSaveInUse = true;
                            }
                            else
                            {
                                SetupModelGeneral.PowerSaveInUse = false;
                            }

                            SetupModelGeneral.PowerSaveValueModeRanged = true;
                            // Convert.ToInt16 throws if UiDelay cannot be converted to a 16-bit
                            // integer.
                            SetupModelGeneral.PowerDelay = Convert.ToInt16(extraSettings.PowerSave.UiDelay);
                        }
                      
                        break;
                    }

                   case 374:
                   case 392:
                   case 3233:
                   {
                        IEnumerable<IDispenserParameters> parameters =
                            instrumentModel.Instrument.GetDispenserParameters();
                        // The type identifier is normalised by removing every '&' and space before
                        // matching, so "A & B" becomes "AB". An identifier that does not match
                        // leaves Capability unchanged and returns no filter view model.
                        switch(instrumentModel.Instrument.InstrumentType.Identifier.Replace("&",string.Empty).Replace(" ",string.Empty))
                            {
                                case "AscentBase":
                                {
                                    Capability = new MIP.Reader.AscentBase.Domain.InstrumentCapability(instrumentModel.Instrument);
                                    filterContainerViewModel =
                                            new FilterContainerWizardViewModel(eventAggregator,
                                                instrumentModel.FilterContainers, instrumentModel.FilterPairContainer,
                                                Capability, instrumentFacade,
                                                instrumentModel.Instrument.SerialNumber,
                                                InstrumentType.FluoroskanFL, viewId);
                                    break;
                                }
                                case "Fluoroskan":
                                {
                                    Capability = new MIP.Reader.Fluoroskan.Domain.InstrumentCapability(instrumentModel.Instrument);
                                    filterContainerViewModel =
                                            new FilterContainerWizardViewModel(eventAggregator,
                                                instrumentModel.FilterContainers, instrumentModel.FilterPairContainer,
                                                Capability, instrumentFacade,
                                                instrumentModel.Instrument.SerialNumber,
                                                InstrumentType.Fluoroskan, viewId);
                                    break;
                                }
                            case "FluoroskanFL":
                                {
                                    Capability = new MIP.Reader.FluoroskanFL.Domain.InstrumentCapability(instrumentModel.Instrument);
                                    filterContainerViewModel =
                                            new FilterContainerWizardViewModel(eventAggregator,
                                                instrumentModel.FilterContainers, instrumentModel.FilterPairContainer,
                                                Capability, instrumentFacade,
                                                instrumentModel.Instrument.SerialNumber,
                                                InstrumentType.FluoroskanFL, viewId);                                    
                                    break;
                                }
                            case "Luminoskan":
                                {
                                    Capability = new MIP.Reader.Luminoskan.Domain.InstrumentCapability(instrumentModel.Instrument);
                                    filterContainerViewModel =
                                            new FilterContainerWizardViewModel(eventAggregator,
                                                instrumentModel.FilterContainers, instrumentModel.FilterPairContainer,
                                                Capability, instrumentFacade,
                                                instrumentModel.Instrument.SerialNumber,
                                                InstrumentType.Luminoskan, viewId);
                                    break;
                                }
                                default:
                                    filterContainerViewModel = null;
                                    break;
                        }

                        // Runs after the capability is chosen because the dispenser rows and
                        // syringe sizes depend on it. For ids 374, 392 and 3233 it also starts the
                        // lumi-sens calibration helper.
                        CreateVarioskanParameters(instrumentModel, parameters);
                        // These assignments come after CreateVarioskanParameters. They override
                        // the report list, dispenser and luminometer flags that it and the
                        // calibration helper set to true, and force HasFilters on.
                        SetupModelReport.HasReportSelectionList = false;
                        HasFilters = true;
                        SetupModelLumino.HasLumino = false;
                        SetupModelDispenser.HasDispensers = false;
                        break;
                    }
                default:
                    // The exception message is the resource text followed directly by the unknown
                    // product id.
                    throw new Exception(Resources.InstrumentModule.NoCapabilitiesForDeviceException + instrumentModel.Instrument.InstrumentType.ProductId);
            }

            SetupModelGeneral.HasTemperatureControl = instrumentModel.Instrument.IsIncubatorInstalled();
            // IncubatorSetTemperature is in tenths of a degree, and both 0 and int.MinValue mean
            // no set point. A stored 370 gives 37.0; without a set point, the default of 20 stays.
            SetupModelGeneral.TemperatureInUse = instrumentModel.Instrument.IncubatorSetTemperature != 0 && instrumentModel.Instrument.IncubatorSetTemperature != int.MinValue
                                                     ? true
                                                     : false;
            if (SetupModelGeneral.TemperatureInUse)
            {
                SetupModelGeneral.Temperature = instrumentModel.Instrument.IncubatorSetTemperature /10.0;
            }

            SetupModelGeneral.HasGasControl = instrumentModel.Instrument.IsGasControlInstalled();
            // Gas levels are also stored in tenths, and only values above zero mean in use. A
            // stored 50 gives a target of 5.0, while 0 leaves the defaults of 21 and 5.
            SetupModelGeneral.UseOxygenControl = extraSettings.GasControlOxygenLevel > 0 ? true : false;

            if (SetupModelGeneral.UseOxygenControl)
            {
                SetupModelGeneral.TargetOxygenLevel = extraSettings.GasControlOxygenLevel / 10.0m;
            }

            SetupModelGeneral.UseCarbonDioxideControl = extraSettings.GasControlCarbonDioxideLevel > 0 ? true : false;
            if (SetupModelGeneral.UseCarbonDioxideControl)
            {
                SetupModelGeneral.TargetCarbonDioxideLevel = extraSettings.GasControlCarbonDioxideLevel / 10.0m;
            }
            // The general section is shown when at least one of temperature, power or gas control
            // is available.
            if (SetupModelGeneral.HasTemperatureControl || SetupModelGeneral.HasPowerControl || SetupModelGeneral.HasGasControl)
            {
                SetupModelGeneral.HasGeneral = true;
            }
            else
            {
                SetupModelGeneral.HasGeneral = false;
            }

            return filterContainerViewModel;
        }

        /// <summary>
        /// Shows the report selection list and fills the dispenser rows from the instrument's
        /// stored parameters. It starts the calibration helper that matches the product id and
        /// loads report options for 3001 and 3020. When parameters is null or empty, HasDispensers,
        /// the rows, the prime volume and the baseline copies are left untouched.
        /// </summary>
        private void CreateVarioskanParameters(InstrumentModel instrumentModel, 
                                                    IEnumerable<IDispenserParameters> parameters)
        {
            SetupModelReport.HasReportSelectionList = true;
            IList<SetupDispenserParameters> setupDispenserParametersList= new List<SetupDispenserParameters>();

            if (parameters != null && parameters.Any())
            {
                SetupModelDispenser.HasDispensers = true;

                var tipTypeSource = SetupModelDispenser.GetTipTypeSource();
                var syringeSizeSource = SetupModelDispenser.GetSyringeSizeSource(Capability);

                foreach (var parameter in parameters)
                {
                    // First throws InvalidOperationException if a stored syringe size or tip type
                    // has no matching ValueUInt in its option list.
                    var setupDispenserParameters = new SetupDispenserParameters(Capability)
                    {
                        Name = parameter.Name,
                        AspirateSpeed = parameter.AspirateSpeed,
                        Dispenser = parameter.Dispenser,
                        Slope = parameter.Slope,
                        TipPosition = parameter.TipPosition,
                        CutOffSpeed = parameter.CutOffSpeed,
                        StartSpeed = parameter.StartSpeed,
                        WhenSet = parameter.WhenSet,
                        TopSpeed = parameter.TopSpeed,
                        SyringeSize = syringeSizeSource.First(o => o.ValueUInt == parameter.SyringeSize),
                        TipType = tipTypeSource.First(t => t.ValueUInt == parameter.TipType)
                    };

                    // Each row's option lists are cleared and refilled. Every row gets the same
                    // tip and syringe options, while the pull-back options are built from that
                    // row's own syringe size.
                    setupDispenserParameters.PullBackVolumeSource.Clear();
                    setupDispenserParameters.SyringeSizeSource.Clear();
                    setupDispenserParameters.TipTypeSource.Clear();

                    foreach (var tipType in tipTypeSource)
                    {
                        setupDispenserParameters.TipTypeSource.Add(tipType);
                    }

                    foreach (var syringeSize in syringeSizeSource)
                    {
                        setupDispenserParameters.SyringeSizeSource.Add(syringeSize);
                    }

                    var pullBackVolumeSource = SetupModelDispenser.GetPullBackVolumeSource(parameter.SyringeSize, Capability);

                    foreach (var pullBackVolume in pullBackVolumeSource)
                    {
                        setupDispenserParameters.PullBackVolumeSource.Add(pullBackVolume);
                    }

                    // A stored pull-back volume that is not among the options falls back to the
                    // first option; First throws if that list is empty.
                    setupDispenserParameters.PullBackVolume = pullBackVolumeSource.FirstOrDefault(v => v.ValueUInt == parameter.PullBackVolume) ?? pullBackVolumeSource.First();
                   
                     setupDispenserParametersList.Add(setupDispenserParameters);
                }

                // Rows are ordered by dispenser number regardless of the order the instrument
                // returned them.
                SetupModelDispenser.DispenserParameters = new ObservableCollection<SetupDispenserParameters>(setupDispenserParametersList.OrderBy(i => i.Dispenser));

                var primeTipVolumeSource = SetupModelDispenser.GetPrimeTipVolumes();
                SetupModelDispenser.PrimeTipVolumeSource = primeTipVolumeSource;

                var primeTipValue = instrumentModel.Instrument.AutoPrimeSetting;

                // The option is matched by casting its Value to AutoPrimeVolume. First throws if
                // no option holds the instrument's AutoPrimeSetting.
                SetupModelDispenser.PrimeTipVolume = primeTipVolumeSource.First(o => (AutoPrimeVolume)o.Value == primeTipValue);

                // Stores a Clone of each loaded row in OrigDispenserParameters, a list separate
                // from the edited collection.
                SetupModelDispenser.OrigDispenserParameters =new List<SetupDispenserParameters>();
                foreach (var parameter in SetupModelDispenser.DispenserParameters)
                {
                    SetupModelDispenser.OrigDispenserParameters.Add((SetupDispenserParameters)parameter.Clone());
                }
            }

            // 3020 uses the LAT calibration and 3001, 3233, 374 and 392 use the lumi-sens
            // calibration. Any other id calling this method gets neither.
            if (instrumentModel.Instrument.InstrumentType.ProductId == 3020)
            {
                SetupLATCalibration(instrumentModel);
            }
            else if(instrumentModel.Instrument.InstrumentType.ProductId == 3001
                || instrumentModel.Instrument.InstrumentType.ProductId == 3233
                || instrumentModel.Instrument.InstrumentType.ProductId == 374
                || instrumentModel.Instrument.InstrumentType.ProductId == 392)
            {
                SetupLumiSensCalibration(instrumentModel);
            }


            // Report options are loaded only for 3020 and 3001 and depend on Capability. Other ids
            // keep whatever options were set before.
            if (instrumentModel.Instrument.InstrumentType.ProductId == 3020
                    || instrumentModel.Instrument.InstrumentType.ProductId == 3001)
            {
                SetupModelReport.ReportOptions = SetupModelReport.GetReportOptions(Capability);
                SetupModelReport.SelectedReportOptions = new List<object>();
            }
            // Ends the tracking pause started in the constructor.
            Instance.IsTracking = true;

        }

        /// <summary>
        /// Marks the luminometer section as present and takes the first luminometer module from the
        /// instrument. A usable module, one that is not from detection only, fills serial,
        /// calibration date, alignment, plate types, scaling factor and alignment date. Otherwise
        /// the serial is cleared and alignment disabled. Everything before the GetPlateTemplates
        /// await runs synchronously inside the caller.
        /// </summary>
        private async Task SetupLumiSensCalibration(InstrumentModel instrumentModel)
        {
            SetupModelLumino.HasLumino = true;
            MIP.Platform.Domain.InstrumentModule luminoModule =
                instrumentModel.Instrument.GetInstrumentModules(true, false)
                    .FirstOrDefault(m => m.IsLuminoModule());
            if (luminoModule != null && (!luminoModule.IsFromDetectionOnly))
            {
                HasFilters = true;
                SetupModelLumino.LumiSerial = luminoModule.SerialNumber;
                // CalibrationDate is nullable; when it is null the previous LumiCalibrationDate is
                // kept.
                if(luminoModule.CalibrationDate != null )
                {
                    SetupModelLumino.LumiCalibrationDate = (DateTime) luminoModule.CalibrationDate;
                }
                SetupModelLumino.IsAlignEnabled = true;
                PlateTypes = new ObservableCollection<PlateTemplate>();
                var templates = await _settingsFacade.GetPlateTemplates();
                PlateTypes.Clear();

                if (templates!=null)
                {
                    // Only 384-well templates are kept. A null result from GetPlateTemplates
                    // leaves PlateTypes empty.
                    foreach (var template in templates.Where(template => template.WellCount == 384))
                    {
                        PlateTypes.Add(template);
                    }
                }
              
                // PlateTypes ends up as a new collection instance sorted by Name, not the one
                // filled above.
                PlateTypes = new ObservableCollection<PlateTemplate>(PlateTypes.OrderBy(x => x.Name).ToList());
                SetupModelLumino.LumiScalingFactor = instrumentModel.Instrument.GetExtraSettings().LuminoScalingFactory;
                SetupModelLumino.LumiAlignDate = instrumentModel.Instrument.GetExtraSettings().LuminoAlignmentDate;
            }
            else
            {
                SetupModelLumino.LumiSerial = string.Empty;
                SetupModelLumino.IsAlignEnabled = false;
            }
        }


        /// <summary>
        /// Looks up the luminometer module and its TRF and alpha sub-modules. Setting HasLumino,
        /// HasTrf, HasAlpha, HasFilters and IsAlignEnabled all happens before the GetPlateTemplates
        /// await, so the caller sees them on return.
        /// </summary>
        private async Task SetupLATCalibration(InstrumentModel instrumentModel)
        {
            MIP.Platform.Domain.InstrumentModule latModule =
                instrumentModel.Instrument.GetInstrumentModules(true, false)
                    .FirstOrDefault(m => m.IsLuminoModule());

            if (latModule != null)
            {
                SetupModelLumino.HasLumino = true;

                // A module from detection only sets just the HasTrf and HasAlpha flags. Serials,
                // plates and HasFilters are left unchanged.
                if (latModule.IsFromDetectionOnly)
                {
                    SetupModelLumino.HasTrf = latModule.InstrumentModules.Any(m => m.IsLATTRFModule());
                    SetupModelLumino.HasAlpha = latModule.InstrumentModules.Any(m => m.IsLATAlphaModule());
                }
                else
                {
                    MIP.Platform.Domain.InstrumentModule trfModule = latModule.InstrumentModules.FirstOrDefault(m => m.IsLATTRFModule());
                    if (trfModule != null)
                    {
                        SetupModelLumino.HasTrf = true;
                        // A sub-module's serial is recorded only when that sub-module is not
                        // itself from detection only, but HasTrf or HasAlpha is set either way.
                        if (!trfModule.IsFromDetectionOnly)
                        {
                            SetupModelLumino.LatTrfSerial = trfModule.SerialNumber;
                        }
                    }
                    MIP.Platform.Domain.InstrumentModule alphaModule = latModule.InstrumentModules.FirstOrDefault(m => m.IsLATAlphaModule());
                    if (alphaModule != null)
                    {
                        SetupModelLumino.HasAlpha = true;
                        if (!alphaModule.IsFromDetectionOnly)
                        {
                            SetupModelLumino.LatAlphaSerial = alphaModule.SerialNumber;
                        }
                    }
                    SetupModelLumino.LumiSerial = latModule.SerialNumber;
                    if (latModule.CalibrationDate != null)
                    {
                        SetupModelLumino.LumiCalibrationDate = (DateTime) latModule.CalibrationDate;
                    }

                    HasFilters = true;
                    SetupModelLumino.IsAlignEnabled = true;

                    PlateTypes = new ObservableCollection<PlateTemplate>();
                    var templates = await _settingsFacade.GetPlateTemplates();
                    PlateTypes.Clear();

                    if (templates != null)
                    {
                        // Same plate filter as the lumi-sens calibration: only 384-well templates,
                        // sorted by Name into a new collection below.
                        foreach (var template in templates.Where(template => template.WellCount == 384))
                        {
                            PlateTypes.Add(template);
                        }
                    }

                    PlateTypes = new ObservableCollection<PlateTemplate>(PlateTypes.OrderBy(x => x.Name).ToList());
                    SetupModelLumino.LumiScalingFactor = instrumentModel.Instrument.GetExtraSettings().LuminoScalingFactory;
                    SetupModelLumino.LumiAlignDate = instrumentModel.Instrument.GetExtraSettings().LuminoAlignmentDate;
                }
            }
            else
            {
                // With no luminometer module only HasLumino is cleared; serials, dates and plate
                // types keep their previous values.
                SetupModelLumino.HasLumino = false;
            }
        }
    }
}
