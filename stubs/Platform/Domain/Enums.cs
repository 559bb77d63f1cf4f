// Stand-in for the platform's domain (Brimerel.MIP.Platform.Domain): the enumerations. Where the module's
// callers name one value in several ways, the names are equal values (FilterContainerType, BeamType,
// InstrumentAsyncProcedures).
namespace Brimerel.MIP.Platform.Domain
{
    /// <summary>Connection and operating state of an instrument as the instrument service sees it.</summary>
    public enum InstrumentState
    {
        /// <summary>Not connected.</summary>
        NotConnected,

        /// <summary>Connected.</summary>
        Connected,

        /// <summary>Initialized.</summary>
        Initialized,

        /// <summary>Ready for procedures (idle).</summary>
        Ready,

        /// <summary>A client session holds the connection open.</summary>
        Online,

        /// <summary>Running a procedure.</summary>
        Busy,

        /// <summary>A running procedure is paused.</summary>
        Paused,

        /// <summary>The connection must be initialized before use.</summary>
        InitializeNeeded,

        /// <summary>The connection was closed.</summary>
        Disconnected,

        /// <summary>The instrument is not reachable.</summary>
        Offline,

        /// <summary>The instrument did not answer in time.</summary>
        Timeout,

        /// <summary>The firmware does not fit the software.</summary>
        IncompatibleFirmware,

        /// <summary>Software needed for the instrument is missing.</summary>
        MissingSoftware,

        /// <summary>Another process holds the instrument.</summary>
        LockedByOtherProcess,

        /// <summary>The instrument was released by its user.</summary>
        Released,

        /// <summary>Locked.</summary>
        Locked,

        /// <summary>The handshake failed.</summary>
        HandshakeFailed,

        /// <summary>Start-up checks are running.</summary>
        PerformingStartupChecks,

        /// <summary>Start-up checks failed.</summary>
        StartupChecksFailed,

        /// <summary>Initialization failed.</summary>
        InitializationFailed,

        /// <summary>The Spec2 RH200 connection failed.</summary>
        Spec2RH200ConnectionFailed,

        /// <summary>The SiLA connection failed.</summary>
        SilaConnectionFailed,

        /// <summary>The instrument reports an error.</summary>
        Error
    }

    /// <summary>
    /// Progress of a procedure. A procedure that succeeds reports Started, Finishing, Completed;
    /// one that fails or is aborted reports Started, Finished, Error.
    /// </summary>
    public enum InstrumentProcedureStatus
    {
        /// <summary>The procedure started.</summary>
        Started,

        /// <summary>The procedure is paused.</summary>
        Paused,

        /// <summary>The procedure succeeded; results are attached.</summary>
        Finishing,

        /// <summary>The procedure ended without success; messages and codes are attached.</summary>
        Finished,

        /// <summary>The procedure is over after success.</summary>
        Completed,

        /// <summary>The procedure is over after failure or abort.</summary>
        Error
    }

    /// <summary>
    /// The procedures an instrument runs. The wizard names are equal to the setup names:
    /// PlateOut = AlignOpenTray, Align = AlignCloseTray, Scan = LumiSensorAlign, Calibrate = LumiSensorCalibration.
    /// </summary>
    public enum InstrumentAsyncProcedures
    {
        /// <summary>Open the tray (alignment step 1).</summary>
        AlignOpenTray = 0,

        /// <summary>Same as <see cref="AlignOpenTray"/>.</summary>
        PlateOut = AlignOpenTray,

        /// <summary>Close the tray (alignment step 3).</summary>
        AlignCloseTray = 1,

        /// <summary>Same as <see cref="AlignCloseTray"/>.</summary>
        Align = AlignCloseTray,

        /// <summary>Align the LumiSens module on the chosen plate.</summary>
        LumiSensorAlign = 2,

        /// <summary>Same as <see cref="LumiSensorAlign"/>.</summary>
        Scan = LumiSensorAlign,

        /// <summary>Calibrate the LumiSens module.</summary>
        LumiSensorCalibration = 3,

        /// <summary>Same as <see cref="LumiSensorCalibration"/>.</summary>
        Calibrate = LumiSensorCalibration,

        /// <summary>Calibrate the LAT module with its TRF and Alpha modules.</summary>
        LumiSensorCalibrationAscent = 4,

        /// <summary>Store the LumiSens scaling factor.</summary>
        LumiSensorScalingFactorSave = 5,

        /// <summary>Change dispenser configuration.</summary>
        DispenserUpdate = 6,

        /// <summary>Change the auto-prime volume.</summary>
        UpdateAutoPrimeVolume = 7,

        /// <summary>Collect report data.</summary>
        BuildReport = 8,

        /// <summary>Change power save.</summary>
        UpdatePower = 9,

        /// <summary>Change the incubator temperature.</summary>
        UpdateTemperature = 10,

        /// <summary>Change the gas levels.</summary>
        UpdateGasSettings = 11,

        /// <summary>Define the filters.</summary>
        UpdateFilters = 12,

        /// <summary>Define the filter pairs, luminometric filters and scaling factors.</summary>
        UpdateFilterPairs = 13,

        /// <summary>Move a filter wheel stepper.</summary>
        FilterPositionStepperUpdate = 14,

        /// <summary>Wash dispensers.</summary>
        Wash = 15,

        /// <summary>Empty dispensers.</summary>
        Empty = 16
    }

    /// <summary>Role of a filter wheel. Excitation = EX = Ex = Fluorescence; Emission = EM = Em = Luminescence.</summary>
    public enum FilterContainerType
    {
        /// <summary>Excitation wheel.</summary>
        Excitation = 0,

        /// <summary>Same as <see cref="Excitation"/>.</summary>
        EX = Excitation,

        /// <summary>Same as <see cref="Excitation"/>.</summary>
        Ex = Excitation,

        /// <summary>Same as <see cref="Excitation"/>.</summary>
        Fluorescence = Excitation,

        /// <summary>Emission wheel.</summary>
        Emission = 1,

        /// <summary>Same as <see cref="Emission"/>.</summary>
        EM = Emission,

        /// <summary>Same as <see cref="Emission"/>.</summary>
        Em = Emission,

        /// <summary>Same as <see cref="Emission"/>.</summary>
        Luminescence = Emission,

        /// <summary>A wheel shared by excitation and emission.</summary>
        Shared = 2
    }

    /// <summary>Measurement beam of a fluorometer. Normal = Large; Small is the other.</summary>
    public enum BeamType
    {
        /// <summary>The normal (large) beam.</summary>
        Normal = 0,

        /// <summary>Same as <see cref="Normal"/>.</summary>
        Large = Normal,

        /// <summary>The small beam.</summary>
        Small = 1
    }

    /// <summary>Measurement technologies a filter serves.</summary>
    public enum FilterTechnologyTypes
    {
        /// <summary>None.</summary>
        None,

        /// <summary>Absorbance.</summary>
        Absorbance,

        /// <summary>Fluorescence intensity.</summary>
        FluorescenceIntensity,

        /// <summary>Fluorescence polarization.</summary>
        FluorescencePolarization,

        /// <summary>Time-resolved fluorescence.</summary>
        TimeResolvedFluorescence,

        /// <summary>Luminescence.</summary>
        Luminescence,

        /// <summary>AlphaScreen/AlphaLISA.</summary>
        Alpha
    }

    /// <summary>Power save mode.</summary>
    public enum PowerSaveMode
    {
        /// <summary>No power save.</summary>
        Off,

        /// <summary>Half power save.</summary>
        Half,

        /// <summary>Full power save.</summary>
        Full
    }

    /// <summary>Auto-prime volume settings of the dispensers.</summary>
    public enum AutoPrimeVolume
    {
        /// <summary>Setting 1.</summary>
        PrimeVolume1,

        /// <summary>Setting 2.</summary>
        PrimeVolume2,

        /// <summary>Setting 3.</summary>
        PrimeVolume3,

        /// <summary>Setting 4.</summary>
        PrimeVolume4,

        /// <summary>Setting 5.</summary>
        PrimeVolume5,

        /// <summary>Setting 6.</summary>
        PrimeVolume6,

        /// <summary>Setting 7.</summary>
        PrimeVolume7,

        /// <summary>Setting 8.</summary>
        PrimeVolume8,

        /// <summary>Setting 9.</summary>
        PrimeVolume9,

        /// <summary>Setting 10.</summary>
        PrimeVolume10,

        /// <summary>Setting 11 (service only).</summary>
        PrimeVolume11
    }

    /// <summary>Position of a dispenser tip.</summary>
    public enum InstrumentTipPosition
    {
        /// <summary>Standard position.</summary>
        Standard
    }

    /// <summary>Edition of the application.</summary>
    public enum ApplicationVersion
    {
        /// <summary>Research edition.</summary>
        Research,

        /// <summary>In-vitro diagnostics edition.</summary>
        IVD
    }

    /// <summary>Kind of an instrument module.</summary>
    public enum InstrumentModuleKind
    {
        /// <summary>Photometric optics.</summary>
        Photometric,

        /// <summary>Fluorometric optics.</summary>
        Fluorometric,

        /// <summary>LumiSens luminometric module.</summary>
        Luminometric,

        /// <summary>LAT module (luminometric, with TRF and Alpha modules).</summary>
        Lat,

        /// <summary>TRF module of a LAT module.</summary>
        LatTrf,

        /// <summary>Alpha module of a LAT module.</summary>
        LatAlpha,

        /// <summary>Dispenser module.</summary>
        Dispenser,

        /// <summary>Incubator.</summary>
        Incubator,

        /// <summary>Gas control.</summary>
        GasControl,

        /// <summary>Shaker.</summary>
        Shaker
    }

    /// <summary>The report groups an instrument can deliver.</summary>
    public enum ReportType
    {
        /// <summary>Front page with the selection.</summary>
        ReportSelection,

        /// <summary>Summary.</summary>
        Summary,

        /// <summary>Results.</summary>
        Result,

        /// <summary>Instrument definition (modules).</summary>
        Definition,

        /// <summary>Multiskan FC filters.</summary>
        Fc,

        /// <summary>Luminometric module.</summary>
        Luminoskan,

        /// <summary>Alpha module.</summary>
        Alpha,

        /// <summary>Photomultiplier.</summary>
        Pmt,

        /// <summary>Excitation filters.</summary>
        ExcitationFilter,

        /// <summary>Dispensers.</summary>
        Dispenser,

        /// <summary>Fitting.</summary>
        Fitting,

        /// <summary>Measured fitting.</summary>
        FittingMeasured,

        /// <summary>Absolute luminescence.</summary>
        AbsoluteLuminescence,

        /// <summary>Alpha filters.</summary>
        AlphaSFilter,

        /// <summary>Incubation.</summary>
        Incubation,

        /// <summary>Shaking.</summary>
        Shaking,

        /// <summary>Orbital shaking of the luminometer.</summary>
        LumOrbitalShaking,

        /// <summary>Emission filters.</summary>
        Emission,

        /// <summary>Absorption.</summary>
        Absorption,

        /// <summary>Residuals.</summary>
        Residuals,

        /// <summary>Sensitivity calibration.</summary>
        SensitivityCalibration,

        /// <summary>X-axis calibration.</summary>
        XAxisCalibration,

        /// <summary>Error log.</summary>
        ErrorLog,

        /// <summary>Measurement graphs.</summary>
        MeasurementGraph,

        /// <summary>Slow report (the instrument measures).</summary>
        InstrumentReportTypeSlow
    }
}
