namespace Brimerel.MIP.UI.InstrumentModule.Resources {
    using System;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class InstrumentModule {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal InstrumentModule() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Brimerel.MIP.UI.InstrumentModule.Resources.InstrumentModule", typeof(InstrumentModule).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Actual Motor position and steps ähnelt.
        /// </summary>
        public static string ActualMotorPosAndSteps {
            get {
                return ResourceManager.GetString("ActualMotorPosAndSteps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Add ähnelt.
        /// </summary>
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Add new filter pair ähnelt.
        /// </summary>
        public static string AddFilterPairWizardDefinitionStepName {
            get {
                return ResourceManager.GetString("AddFilterPairWizardDefinitionStepName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Add final instruction add filter pair ähnelt.
        /// </summary>
        public static string AddFilterPairWizardFinalInstruction {
            get {
                return ResourceManager.GetString("AddFilterPairWizardFinalInstruction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Add ähnelt.
        /// </summary>
        public static string AddFilterPairWizardFinalStepName {
            get {
                return ResourceManager.GetString("AddFilterPairWizardFinalStepName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Add new filter ähnelt.
        /// </summary>
        public static string AddFilterWizardDefinitionStepName {
            get {
                return ResourceManager.GetString("AddFilterWizardDefinitionStepName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Remove all relevant filter from filter wheel 1 ähnelt.
        /// </summary>
        public static string AddFilterWizardFinalInstruction1 {
            get {
                return ResourceManager.GetString("AddFilterWizardFinalInstruction1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Place the new filter at position X1 on filter wheel 1 ähnelt.
        /// </summary>
        public static string AddFilterWizardFinalInstruction2 {
            get {
                return ResourceManager.GetString("AddFilterWizardFinalInstruction2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Replace all filters that were removed in step 3 ähnelt.
        /// </summary>
        public static string AddFilterWizardFinalInstruction3 {
            get {
                return ResourceManager.GetString("AddFilterWizardFinalInstruction3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Remove all relevant filter from filter wheel 2 ähnelt.
        /// </summary>
        public static string AddFilterWizardFinalInstruction4 {
            get {
                return ResourceManager.GetString("AddFilterWizardFinalInstruction4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Place the new filter at position X2 on filter wheel 2 ähnelt.
        /// </summary>
        public static string AddFilterWizardFinalInstruction5 {
            get {
                return ResourceManager.GetString("AddFilterWizardFinalInstruction5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Replace all filters that were removed in step 6 ähnelt.
        /// </summary>
        public static string AddFilterWizardFinalInstruction6 {
            get {
                return ResourceManager.GetString("AddFilterWizardFinalInstruction6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Add ähnelt.
        /// </summary>
        public static string AddFilterWizardFinalStepName {
            get {
                return ResourceManager.GetString("AddFilterWizardFinalStepName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Add new filter ähnelt.
        /// </summary>
        public static string AddNewFilter {
            get {
                return ResourceManager.GetString("AddNewFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Add new filter pair ähnelt.
        /// </summary>
        public static string AddNewFilterPair {
            get {
                return ResourceManager.GetString("AddNewFilterPair", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The administrator privilege is needed for executing the filter wizard ähnelt.
        /// </summary>
        public static string AdminNeededToExecuteError {
            get {
                return ResourceManager.GetString("AdminNeededToExecuteError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die  The calibration is in progress, do not open the connected releated software ähnelt.
        /// </summary>
        public static string AlignCalibInProgress {
            get {
                return ResourceManager.GetString("AlignCalibInProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die  The calibration was successfully completed.
        ///Click &quot;Print Report&quot; to preview / print the calibration report. ähnelt.
        /// </summary>
        public static string AlignCalibSucceeded {
            get {
                return ResourceManager.GetString("AlignCalibSucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Closing tray ähnelt.
        /// </summary>
        public static string AlignClosingTray {
            get {
                return ResourceManager.GetString("AlignClosingTray", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The luminometric alignment is running, please wait... ähnelt.
        /// </summary>
        public static string AligningProgressText {
            get {
                return ResourceManager.GetString("AligningProgressText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Luminometric alignment in progress ähnelt.
        /// </summary>
        public static string AlignInProgress {
            get {
                return ResourceManager.GetString("AlignInProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alignment result ähnelt.
        /// </summary>
        public static string AlignmentStep3HeaderText {
            get {
                return ResourceManager.GetString("AlignmentStep3HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opening tray ähnelt.
        /// </summary>
        public static string AlignOpeningTray {
            get {
                return ResourceManager.GetString("AlignOpeningTray", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die     App. version:  ähnelt.
        /// </summary>
        public static string ApplicationVersionDDE {
            get {
                return ResourceManager.GetString("ApplicationVersionDDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die     App. version:  ähnelt.
        /// </summary>
        public static string ApplicationVersionRE {
            get {
                return ResourceManager.GetString("ApplicationVersionRE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Apply ähnelt.
        /// </summary>
        public static string Apply {
            get {
                return ResourceManager.GetString("Apply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Do you really want to apply the changes? ähnelt.
        /// </summary>
        public static string ApplyChangesMsgBoxText {
            get {
                return ResourceManager.GetString("ApplyChangesMsgBoxText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Apply changes ähnelt.
        /// </summary>
        public static string ApplyChangesMsgBoxTitle {
            get {
                return ResourceManager.GetString("ApplyChangesMsgBoxTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bandwidth ähnelt.
        /// </summary>
        public static string Bandwidth {
            get {
                return ResourceManager.GetString("Bandwidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Input accepts only positive decimal numbers ähnelt.
        /// </summary>
        public static string BandwidthBindingErrorValidationMessage {
            get {
                return ResourceManager.GetString("BandwidthBindingErrorValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The bandwidth can not be defined alone, it was defined as pair for fluorometric filters ähnelt.
        /// </summary>
        public static string BandwidthCannotBeDefinedValidationMessage {
            get {
                return ResourceManager.GetString("BandwidthCannotBeDefinedValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bandwidth  ähnelt.
        /// </summary>
        public static string BandwidthLabel {
            get {
                return ResourceManager.GetString("BandwidthLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The bandwidth of the fluorometric filter cannot be determined, the data is inconsistent ähnelt.
        /// </summary>
        public static string BandwidthNotDefinedValidationMessage {
            get {
                return ResourceManager.GetString("BandwidthNotDefinedValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Too large bandwidth values are not allowed: Input is greater than 1000 ähnelt.
        /// </summary>
        public static string BandwidthTooLargeValidationMessage {
            get {
                return ResourceManager.GetString("BandwidthTooLargeValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Too small bandwidth values are not allowed: Input is smaller than 0.1 ähnelt.
        /// </summary>
        public static string BandwidthTooSmallValidationMessage {
            get {
                return ResourceManager.GetString("BandwidthTooSmallValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Negative and zero bandwidth values are not allowed: Input is smaller or equal than 0 ähnelt.
        /// </summary>
        public static string BandwidthZeroOrNegativeValidationMessage {
            get {
                return ResourceManager.GetString("BandwidthZeroOrNegativeValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serial number:  ähnelt.
        /// </summary>
        public static string CalibrateStep2LatAlphaSerialLbl {
            get {
                return ResourceManager.GetString("CalibrateStep2LatAlphaSerialLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serial number:  ähnelt.
        /// </summary>
        public static string CalibrateStep2LatTrfSerialLbl {
            get {
                return ResourceManager.GetString("CalibrateStep2LatTrfSerialLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serial number:  ähnelt.
        /// </summary>
        public static string CalibrateStep2LumiLATSerialLbl {
            get {
                return ResourceManager.GetString("CalibrateStep2LumiLATSerialLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serial number:  ähnelt.
        /// </summary>
        public static string CalibrateStep2LumiSerialLbl {
            get {
                return ResourceManager.GetString("CalibrateStep2LumiSerialLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serial number:  ähnelt.
        /// </summary>
        public static string CalibrateStep2LumiSerialMinusLbl {
            get {
                return ResourceManager.GetString("CalibrateStep2LumiSerialMinusLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PLEASE COVER USED SENSOR(S) AND PRESS &quot;START CALIBRATION&quot; TO START THE CALIBRATION ähnelt.
        /// </summary>
        public static string CalibrateStep2NoticeText {
            get {
                return ResourceManager.GetString("CalibrateStep2NoticeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calibration result ähnelt.
        /// </summary>
        public static string CalibrateStep3HeaderText {
            get {
                return ResourceManager.GetString("CalibrateStep3HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The luminometric calibration is running, please wait... ähnelt.
        /// </summary>
        public static string CalibratingProgressText {
            get {
                return ResourceManager.GetString("CalibratingProgressText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calibration failed ähnelt.
        /// </summary>
        public static string CalibrationFailed {
            get {
                return ResourceManager.GetString("CalibrationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die An calibration cycle is already in progress. The last action will be skipped. ähnelt.
        /// </summary>
        public static string CalibrationStartCmdError {
            get {
                return ResourceManager.GetString("CalibrationStartCmdError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calibration ähnelt.
        /// </summary>
        public static string CalibrationStartCmdErrorTitle {
            get {
                return ResourceManager.GetString("CalibrationStartCmdErrorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Latest calibration: ähnelt.
        /// </summary>
        public static string CalibrationStep3ReportHeaderLbl {
            get {
                return ResourceManager.GetString("CalibrationStep3ReportHeaderLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cancel ähnelt.
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Date ähnelt.
        /// </summary>
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Set this instrument as default ähnelt.
        /// </summary>
        public static string DefaultInstrumentTooltipContent {
            get {
                return ResourceManager.GetString("DefaultInstrumentTooltipContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete instrument data ähnelt.
        /// </summary>
        public static string DeleteIntrumentButtonTooltipContent {
            get {
                return ResourceManager.GetString("DeleteIntrumentButtonTooltipContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Apply ähnelt.
        /// </summary>
        public static string DispTabApplyBtn {
            get {
                return ResourceManager.GetString("DispTabApplyBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pos. ähnelt.
        /// </summary>
        public static string DispTabDataGridCol0Header {
            get {
                return ResourceManager.GetString("DispTabDataGridCol0Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reagents/kits ähnelt.
        /// </summary>
        public static string DispTabDataGridCol1Header {
            get {
                return ResourceManager.GetString("DispTabDataGridCol1Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lot number ähnelt.
        /// </summary>
        public static string DispTabDataGridCol2Header {
            get {
                return ResourceManager.GetString("DispTabDataGridCol2Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opening date ähnelt.
        /// </summary>
        public static string DispTabDataGridCol3Header {
            get {
                return ResourceManager.GetString("DispTabDataGridCol3Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exp.date ähnelt.
        /// </summary>
        public static string DispTabDataGridCol4Header {
            get {
                return ResourceManager.GetString("DispTabDataGridCol4Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Add custom reagent/kit ähnelt.
        /// </summary>
        public static string DispTabDataGridHeader {
            get {
                return ResourceManager.GetString("DispTabDataGridHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Edit ähnelt.
        /// </summary>
        public static string DispTabEditBtnText {
            get {
                return ResourceManager.GetString("DispTabEditBtnText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die  Prime tips with ähnelt.
        /// </summary>
        public static string DispTabPrimeTipComboHeader {
            get {
                return ResourceManager.GetString("DispTabPrimeTipComboHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die  µl ähnelt.
        /// </summary>
        public static string DispTabPrimeTipComboUnitText {
            get {
                return ResourceManager.GetString("DispTabPrimeTipComboUnitText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Edit ähnelt.
        /// </summary>
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Edit instrument filters ähnelt.
        /// </summary>
        public static string EditDialogTitle {
            get {
                return ResourceManager.GetString("EditDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Edit filter ähnelt.
        /// </summary>
        public static string EditFilter {
            get {
                return ResourceManager.GetString("EditFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Scaling factor: ähnelt.
        /// </summary>
        public static string EditFilterScalingFactor {
            get {
                return ResourceManager.GetString("EditFilterScalingFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Set filter scaling factor ähnelt.
        /// </summary>
        public static string EditFilterScalingFactorTooltip {
            get {
                return ResourceManager.GetString("EditFilterScalingFactorTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Edit &quot; filter wheel contains in second step selected filter ähnelt.
        /// </summary>
        public static string EditSelectedFilter {
            get {
                return ResourceManager.GetString("EditSelectedFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Position ähnelt.
        /// </summary>
        public static string EmissionPosition {
            get {
                return ResourceManager.GetString("EmissionPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Emission position ähnelt.
        /// </summary>
        public static string EmissionPositionTitle {
            get {
                return ResourceManager.GetString("EmissionPositionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Emission ähnelt.
        /// </summary>
        public static string EmissionWavelength {
            get {
                return ResourceManager.GetString("EmissionWavelength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The emission wavelength must be greater than or equal to the excitation wavelength (black dry filter is allowed) ähnelt.
        /// </summary>
        public static string EmissionWavelengthSmallerThanExcitationValidationMessage {
            get {
                return ResourceManager.GetString("EmissionWavelengthSmallerThanExcitationValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Emission ähnelt.
        /// </summary>
        public static string EmissionWavelengthTitle {
            get {
                return ResourceManager.GetString("EmissionWavelengthTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Error log ähnelt.
        /// </summary>
        public static string ErrorLog {
            get {
                return ResourceManager.GetString("ErrorLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Skip action because of selected small beam mode ähnelt.
        /// </summary>
        public static string ErrorSmallBeamSelected {
            get {
                return ResourceManager.GetString("ErrorSmallBeamSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Position ähnelt.
        /// </summary>
        public static string ExcitationPosition {
            get {
                return ResourceManager.GetString("ExcitationPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Excitation position ähnelt.
        /// </summary>
        public static string ExcitationPositionTitle {
            get {
                return ResourceManager.GetString("ExcitationPositionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Excitation ähnelt.
        /// </summary>
        public static string ExcitationWavelength {
            get {
                return ResourceManager.GetString("ExcitationWavelength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Excitation ähnelt.
        /// </summary>
        public static string ExcitationWavelengthTitle {
            get {
                return ResourceManager.GetString("ExcitationWavelengthTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Export result failed ähnelt.
        /// </summary>
        public static string ExportException {
            get {
                return ResourceManager.GetString("ExportException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Export result ähnelt.
        /// </summary>
        public static string ExportExceptionTopic {
            get {
                return ResourceManager.GetString("ExportExceptionTopic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Only the following export file format is supported:  ähnelt.
        /// </summary>
        public static string ExportFiletypeErrorText1 {
            get {
                return ResourceManager.GetString("ExportFiletypeErrorText1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please select a file with extension: &quot;.pdf&quot; ähnelt.
        /// </summary>
        public static string ExportFiletypeErrorText2 {
            get {
                return ResourceManager.GetString("ExportFiletypeErrorText2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Export maintenance result to file ähnelt.
        /// </summary>
        public static string ExportFileTypeErrorTitle {
            get {
                return ResourceManager.GetString("ExportFileTypeErrorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Absorbance ähnelt.
        /// </summary>
        public static string FilterContainerTypeAbs {
            get {
                return ResourceManager.GetString("FilterContainerTypeAbs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Emission ähnelt.
        /// </summary>
        public static string FilterContainerTypeEm {
            get {
                return ResourceManager.GetString("FilterContainerTypeEm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Excitation ähnelt.
        /// </summary>
        public static string FilterContainerTypeEx {
            get {
                return ResourceManager.GetString("FilterContainerTypeEx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Filters ähnelt.
        /// </summary>
        public static string FilterDefinition {
            get {
                return ResourceManager.GetString("FilterDefinition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Are you sure to delete the filter? ähnelt.
        /// </summary>
        public static string FilterDeleteMessage {
            get {
                return ResourceManager.GetString("FilterDeleteMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Confirmation ähnelt.
        /// </summary>
        public static string FilterDeleteTitle {
            get {
                return ResourceManager.GetString("FilterDeleteTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The filter does not exist ähnelt.
        /// </summary>
        public static string FilterNotExistValidationMessage {
            get {
                return ResourceManager.GetString("FilterNotExistValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Are you sure to delete the filter pair? ähnelt.
        /// </summary>
        public static string FilterPairDeleteMessage {
            get {
                return ResourceManager.GetString("FilterPairDeleteMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Input accepts only integers ähnelt.
        /// </summary>
        public static string FilterTechnologiesBindingErrorValidationMessage {
            get {
                return ResourceManager.GetString("FilterTechnologiesBindingErrorValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Invalid technology value: Alpha filter cannot have the technology class value defined in the system report. ähnelt.
        /// </summary>
        public static string FilterTechnologiesInvalidValueAlphaValidationMessage {
            get {
                return ResourceManager.GetString("FilterTechnologiesInvalidValueAlphaValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Invalid technology value: The Fluorometric simultaneous filter requires 2 filter, the second one has not been defined in the system report. ähnelt.
        /// </summary>
        public static string FilterTechnologiesInvalidValueFcValidationMessage {
            get {
                return ResourceManager.GetString("FilterTechnologiesInvalidValueFcValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Invalid technology class value: The Vario filter requires a type of filter other than alpha filter ähnelt.
        /// </summary>
        public static string FilterTechnologiesInvalidValueVarioValidationMessage {
            get {
                return ResourceManager.GetString("FilterTechnologiesInvalidValueVarioValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Type of filter ähnelt.
        /// </summary>
        public static string FilterTechnologiesLabel {
            get {
                return ResourceManager.GetString("FilterTechnologiesLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Invalid technology value, Technology class value out of the range of eligible values definded in the system report ähnelt.
        /// </summary>
        public static string FilterTechnologiesNoneValidationMessage {
            get {
                return ResourceManager.GetString("FilterTechnologiesNoneValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Invalid technology value, Technology class not defined ähnelt.
        /// </summary>
        public static string FilterTechnologiesNotDefinedValidationMessage {
            get {
                return ResourceManager.GetString("FilterTechnologiesNotDefinedValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Filter type of teчchnology ähnelt.
        /// </summary>
        public static string FilterTechnologyTypes {
            get {
                return ResourceManager.GetString("FilterTechnologyTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Absorbance ähnelt.
        /// </summary>
        public static string FilterTechnologyTypes_Absorbance {
            get {
                return ResourceManager.GetString("FilterTechnologyTypes_Absorbance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Substance Measurement ähnelt.
        /// </summary>
        public static string FilterTechnologyTypes_Alpha {
            get {
                return ResourceManager.GetString("FilterTechnologyTypes_Alpha", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fluorometric Intensity ähnelt.
        /// </summary>
        public static string FilterTechnologyTypes_FluorescenceIntensity {
            get {
                return ResourceManager.GetString("FilterTechnologyTypes_FluorescenceIntensity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fluorometric Polarization ähnelt.
        /// </summary>
        public static string FilterTechnologyTypes_FluorescencePolarization {
            get {
                return ResourceManager.GetString("FilterTechnologyTypes_FluorescencePolarization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die luminometric  ähnelt.
        /// </summary>
        public static string FilterTechnologyTypes_Luminescence {
            get {
                return ResourceManager.GetString("FilterTechnologyTypes_Luminescence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die None ähnelt.
        /// </summary>
        public static string FilterTechnologyTypes_None {
            get {
                return ResourceManager.GetString("FilterTechnologyTypes_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Time-resolved Fluorescence ähnelt.
        /// </summary>
        public static string FilterTechnologyTypes_TimeResolvedFluorescence {
            get {
                return ResourceManager.GetString("FilterTechnologyTypes_TimeResolvedFluorescence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Filter wheel  ähnelt.
        /// </summary>
        public static string FilterWheelRealInstrument {
            get {
                return ResourceManager.GetString("FilterWheelRealInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Filter wheels ähnelt.
        /// </summary>
        public static string FilterWheelsRealInstrument {
            get {
                return ResourceManager.GetString("FilterWheelsRealInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The filter wheel is moving ... ähnelt.
        /// </summary>
        public static string FilterWizardPositionWaitIndicatorText {
            get {
                return ResourceManager.GetString("FilterWizardPositionWaitIndicatorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fluorometric filter pairs ähnelt.
        /// </summary>
        public static string FluorometricFilterPairsTitle {
            get {
                return ResourceManager.GetString("FluorometricFilterPairsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die General ähnelt.
        /// </summary>
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gas ähnelt.
        /// </summary>
        public static string GeneralTabGasGrpBoxHeader {
            get {
                return ResourceManager.GetString("GeneralTabGasGrpBoxHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Carbon dioxide:  ähnelt.
        /// </summary>
        public static string GeneralTabGasGrpCarbonDioxideText {
            get {
                return ResourceManager.GetString("GeneralTabGasGrpCarbonDioxideText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Oxygen:  ähnelt.
        /// </summary>
        public static string GeneralTabGasGrpOxygenText {
            get {
                return ResourceManager.GetString("GeneralTabGasGrpOxygenText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Power ähnelt.
        /// </summary>
        public static string GeneralTabPowerGrpBoxHeader {
            get {
                return ResourceManager.GetString("GeneralTabPowerGrpBoxHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shut down delay:  ähnelt.
        /// </summary>
        public static string GeneralTabPowerGrpDelayText {
            get {
                return ResourceManager.GetString("GeneralTabPowerGrpDelayText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die mins. ähnelt.
        /// </summary>
        public static string GeneralTabPowerGrpMinuteText {
            get {
                return ResourceManager.GetString("GeneralTabPowerGrpMinuteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Temperature ähnelt.
        /// </summary>
        public static string GeneralTabTemperatureGrpBoxHeader {
            get {
                return ResourceManager.GetString("GeneralTabTemperatureGrpBoxHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cartridge temperature:  ähnelt.
        /// </summary>
        public static string GeneralTabTemperatureGrpTempText {
            get {
                return ResourceManager.GetString("GeneralTabTemperatureGrpTempText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Temperature of the incubation cartridge as reported by the instrument ähnelt.
        /// </summary>
        public static string GeneralTabTemperatureGrpTempTooltip {
            get {
                return ResourceManager.GetString("GeneralTabTemperatureGrpTempTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Installation date ähnelt.
        /// </summary>
        public static string InstallationDate {
            get {
                return ResourceManager.GetString("InstallationDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Instrument communication window ähnelt.
        /// </summary>
        public static string InstrumentCommunicationWindowButtonTooltipContent {
            get {
                return ResourceManager.GetString("InstrumentCommunicationWindowButtonTooltipContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Are you sure you want to delete this instrument&apos;s data? ähnelt.
        /// </summary>
        public static string InstrumentDeleteText {
            get {
                return ResourceManager.GetString("InstrumentDeleteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Deleting the instrument ähnelt.
        /// </summary>
        public static string InstrumentDeleteTitle {
            get {
                return ResourceManager.GetString("InstrumentDeleteTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Edit instrument data ähnelt.
        /// </summary>
        public static string InstrumentEditButtonTooltipContent {
            get {
                return ResourceManager.GetString("InstrumentEditButtonTooltipContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Filters ähnelt.
        /// </summary>
        public static string InstrumentFiltersDialogTitle {
            get {
                return ResourceManager.GetString("InstrumentFiltersDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dispensers ähnelt.
        /// </summary>
        public static string InstrumentInfoDispensersTabHeader {
            get {
                return ResourceManager.GetString("InstrumentInfoDispensersTabHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die General ähnelt.
        /// </summary>
        public static string InstrumentInfoGeneralTabHeader {
            get {
                return ResourceManager.GetString("InstrumentInfoGeneralTabHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Instrument information ähnelt.
        /// </summary>
        public static string InstrumentInfoHeader {
            get {
                return ResourceManager.GetString("InstrumentInfoHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Absorbance filter ähnelt.
        /// </summary>
        public static string InstrumentInfoLATTabHeader {
            get {
                return ResourceManager.GetString("InstrumentInfoLATTabHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Luminometric sensor ähnelt.
        /// </summary>
        public static string InstrumentInfoLumiSensTabHeader {
            get {
                return ResourceManager.GetString("InstrumentInfoLumiSensTabHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Modules ähnelt.
        /// </summary>
        public static string InstrumentInfoModules {
            get {
                return ResourceManager.GetString("InstrumentInfoModules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Report ähnelt.
        /// </summary>
        public static string InstrumentInfoReportTabHeader {
            get {
                return ResourceManager.GetString("InstrumentInfoReportTabHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Instruments ähnelt.
        /// </summary>
        public static string InstrumentListHeaderText {
            get {
                return ResourceManager.GetString("InstrumentListHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Instrument name ähnelt.
        /// </summary>
        public static string InstrumentNameTooltipContent {
            get {
                return ResourceManager.GetString("InstrumentNameTooltipContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reconnect instrument ähnelt.
        /// </summary>
        public static string InstrumentReconnectButtonTooltipContent {
            get {
                return ResourceManager.GetString("InstrumentReconnectButtonTooltipContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SLOW ähnelt.
        /// </summary>
        public static string InstrumentReportTypeSlowText {
            get {
                return ResourceManager.GetString("InstrumentReportTypeSlowText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cancel ähnelt.
        /// </summary>
        public static string InstrumentSetupBtnCancel {
            get {
                return ResourceManager.GetString("InstrumentSetupBtnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ok ähnelt.
        /// </summary>
        public static string InstrumentSetupBtnOk {
            get {
                return ResourceManager.GetString("InstrumentSetupBtnOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Close ähnelt.
        /// </summary>
        public static string InstrumentSetupCloseBtn {
            get {
                return ResourceManager.GetString("InstrumentSetupCloseBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Filter check ähnelt.
        /// </summary>
        public static string InstrumentSetupErrorDlgTitle {
            get {
                return ResourceManager.GetString("InstrumentSetupErrorDlgTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You have invalid filter settings.
        ///Are you sure want to apply these settings? ähnelt.
        /// </summary>
        public static string InstrumentSetupFilterError {
            get {
                return ResourceManager.GetString("InstrumentSetupFilterError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Invalid filter pair settings will be saved as you desire. ähnelt.
        /// </summary>
        public static string InstrumentSetupFilterPairSkipValidation {
            get {
                return ResourceManager.GetString("InstrumentSetupFilterPairSkipValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Connect SiLA device ähnelt.
        /// </summary>
        public static string InstrumentSiLAConnectButtonTooltipContent {
            get {
                return ResourceManager.GetString("InstrumentSiLAConnectButtonTooltipContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Disconnect SiLA device ähnelt.
        /// </summary>
        public static string InstrumentSiLADisconnectButtonTooltipContent {
            get {
                return ResourceManager.GetString("InstrumentSiLADisconnectButtonTooltipContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Busy ähnelt.
        /// </summary>
        public static string InstrumentState_Busy {
            get {
                return ResourceManager.GetString("InstrumentState_Busy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Connected ähnelt.
        /// </summary>
        public static string InstrumentState_Connected {
            get {
                return ResourceManager.GetString("InstrumentState_Connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Creating engine ähnelt.
        /// </summary>
        public static string InstrumentState_CreatingEngine {
            get {
                return ResourceManager.GetString("InstrumentState_CreatingEngine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Error ähnelt.
        /// </summary>
        public static string InstrumentState_Error {
            get {
                return ResourceManager.GetString("InstrumentState_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Handshake failed ähnelt.
        /// </summary>
        public static string InstrumentState_HandshakeFailed {
            get {
                return ResourceManager.GetString("InstrumentState_HandshakeFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Initialized ähnelt.
        /// </summary>
        public static string InstrumentState_Initialized {
            get {
                return ResourceManager.GetString("InstrumentState_Initialized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Locked ähnelt.
        /// </summary>
        public static string InstrumentState_Locked {
            get {
                return ResourceManager.GetString("InstrumentState_Locked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Not connected ähnelt.
        /// </summary>
        public static string InstrumentState_NotConnected {
            get {
                return ResourceManager.GetString("InstrumentState_NotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Not supported ähnelt.
        /// </summary>
        public static string InstrumentState_NotSupported {
            get {
                return ResourceManager.GetString("InstrumentState_NotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Snapshot ähnelt.
        /// </summary>
        public static string InstrumentState_Snapshot {
            get {
                return ResourceManager.GetString("InstrumentState_Snapshot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Start-up checks failed ähnelt.
        /// </summary>
        public static string InstrumentState_StartupChecksFailed {
            get {
                return ResourceManager.GetString("InstrumentState_StartupChecksFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB-connection failed ähnelt.
        /// </summary>
        public static string InstrumentState_UsbConnectFailed {
            get {
                return ResourceManager.GetString("InstrumentState_UsbConnectFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die User control ähnelt.
        /// </summary>
        public static string InstrumentState_UserControl {
            get {
                return ResourceManager.GetString("InstrumentState_UserControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cannot connect to IP ähnelt.
        /// </summary>
        public static string InstrumentViewCannotConnectToIP {
            get {
                return ResourceManager.GetString("InstrumentViewCannotConnectToIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Set ähnelt.
        /// </summary>
        public static string InstrumentViewChangeOnlinePortButtonText {
            get {
                return ResourceManager.GetString("InstrumentViewChangeOnlinePortButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Click to change the online port ähnelt.
        /// </summary>
        public static string InstrumentViewChangeOnlinePortButtonTooltip {
            get {
                return ResourceManager.GetString("InstrumentViewChangeOnlinePortButtonTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Model ähnelt.
        /// </summary>
        public static string InstrumentViewModelDescription {
            get {
                return ResourceManager.GetString("InstrumentViewModelDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Poll by IP ähnelt.
        /// </summary>
        public static string InstrumentViewPollByIPButtonText {
            get {
                return ResourceManager.GetString("InstrumentViewPollByIPButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ping the instrument with specific IP  ähnelt.
        /// </summary>
        public static string InstrumentViewPollByIPButtonTooltip {
            get {
                return ResourceManager.GetString("InstrumentViewPollByIPButtonTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Poll now ähnelt.
        /// </summary>
        public static string InstrumentViewPollNowButtonText {
            get {
                return ResourceManager.GetString("InstrumentViewPollNowButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ping the instrument now ähnelt.
        /// </summary>
        public static string InstrumentViewPollNowButtonTooltipContent {
            get {
                return ResourceManager.GetString("InstrumentViewPollNowButtonTooltipContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The instrument connected via WebService and it is not possible to know its real name ähnelt.
        /// </summary>
        public static string InstrumentViewWebServiceIPText {
            get {
                return ResourceManager.GetString("InstrumentViewWebServiceIPText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Invalid filter position ähnelt.
        /// </summary>
        public static string InvalidFilterPositionValidationMessage {
            get {
                return ResourceManager.GetString("InvalidFilterPositionValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IP address format is incorrect ähnelt.
        /// </summary>
        public static string IPNotValidMessage {
            get {
                return ResourceManager.GetString("IPNotValidMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Align luminometric module ähnelt.
        /// </summary>
        public static string LumiAlignInstructionText {
            get {
                return ResourceManager.GetString("LumiAlignInstructionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Service calibation ähnelt.
        /// </summary>
        public static string LumiCalibrateInstructionText {
            get {
                return ResourceManager.GetString("LumiCalibrateInstructionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Absorbance filters ähnelt.
        /// </summary>
        public static string LuminometricFiltersTitle {
            get {
                return ResourceManager.GetString("LuminometricFiltersTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die  Scaling factor changed ähnelt.
        /// </summary>
        public static string LumiScalingFactorChanged {
            get {
                return ResourceManager.GetString("LumiScalingFactorChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die There were problems with setting the scaling factor ähnelt.
        /// </summary>
        public static string LumiScalingFactorError {
            get {
                return ResourceManager.GetString("LumiScalingFactorError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calibrate? ähnelt.
        /// </summary>
        public static string LumiSelectPlateGridHeader1 {
            get {
                return ResourceManager.GetString("LumiSelectPlateGridHeader1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Disposable tips ähnelt.
        /// </summary>
        public static string LumiSelectPlateGridHeader2 {
            get {
                return ResourceManager.GetString("LumiSelectPlateGridHeader2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Plate ähnelt.
        /// </summary>
        public static string LumiSelectPlateGridHeader3 {
            get {
                return ResourceManager.GetString("LumiSelectPlateGridHeader3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Select plate columns which will be used, in order to protect the sensors from stray light ähnelt.
        /// </summary>
        public static string LumiSelectPlateLblText {
            get {
                return ResourceManager.GetString("LumiSelectPlateLblText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lumi align ähnelt.
        /// </summary>
        public static string LumiSensTabAlignBtnText {
            get {
                return ResourceManager.GetString("LumiSensTabAlignBtnText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alignment date: ähnelt.
        /// </summary>
        public static string LumiSensTabAlignDateLbl {
            get {
                return ResourceManager.GetString("LumiSensTabAlignDateLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serial no.: ähnelt.
        /// </summary>
        public static string LumiSensTabAlphaSerialLbl {
            get {
                return ResourceManager.GetString("LumiSensTabAlphaSerialLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lumi calibrate ähnelt.
        /// </summary>
        public static string LumiSensTabCalibBtnText {
            get {
                return ResourceManager.GetString("LumiSensTabCalibBtnText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calibration date: ähnelt.
        /// </summary>
        public static string LumiSensTabCalibDateLbl {
            get {
                return ResourceManager.GetString("LumiSensTabCalibDateLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Luminometric sensor serial numbers ähnelt.
        /// </summary>
        public static string LumiSensTabGrpBox1Header {
            get {
                return ResourceManager.GetString("LumiSensTabGrpBox1Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Luminometric scaling factor ähnelt.
        /// </summary>
        public static string LumiSensTabGrpBox2Header {
            get {
                return ResourceManager.GetString("LumiSensTabGrpBox2Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Scaling factor: ähnelt.
        /// </summary>
        public static string LumiSensTabScalingLbl {
            get {
                return ResourceManager.GetString("LumiSensTabScalingLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serial no.: ähnelt.
        /// </summary>
        public static string LumiSensTabSerialLbl {
            get {
                return ResourceManager.GetString("LumiSensTabSerialLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Set factor ähnelt.
        /// </summary>
        public static string LumiSensTabSetFactorBtnText {
            get {
                return ResourceManager.GetString("LumiSensTabSetFactorBtnText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serial no.: ähnelt.
        /// </summary>
        public static string LumiSensTabTrfSerialLbl {
            get {
                return ResourceManager.GetString("LumiSensTabTrfSerialLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Measurement parameters ähnelt.
        /// </summary>
        public static string MeasurementParameters {
            get {
                return ResourceManager.GetString("MeasurementParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Graph evaluation ähnelt.
        /// </summary>
        public static string MeasurementParamGraphs {
            get {
                return ResourceManager.GetString("MeasurementParamGraphs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mechanics and electronics ähnelt.
        /// </summary>
        public static string MechAndElectParameters {
            get {
                return ResourceManager.GetString("MechAndElectParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reader device instruments ähnelt.
        /// </summary>
        public static string ModuleTitle {
            get {
                return ResourceManager.GetString("ModuleTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Input accepts only specific characters ähnelt.
        /// </summary>
        public static string NameBindingErrorValidationMessage {
            get {
                return ResourceManager.GetString("NameBindingErrorValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string NameLabel {
            get {
                return ResourceManager.GetString("NameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The filter name cannot be empty ähnelt.
        /// </summary>
        public static string NameMissingValidationMessage {
            get {
                return ResourceManager.GetString("NameMissingValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The filter name is invalid, it should be blank, three-letter code or nbr filters ähnelt.
        /// </summary>
        public static string NameSyntaxInvalidValidationMessage {
            get {
                return ResourceManager.GetString("NameSyntaxInvalidValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The filter name is too long, maximum of signs is 100 ähnelt.
        /// </summary>
        public static string NameTooLongValidationMessage {
            get {
                return ResourceManager.GetString("NameTooLongValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die  nm ähnelt.
        /// </summary>
        public static string NanometerUnit {
            get {
                return ResourceManager.GetString("NanometerUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die New Filter ähnelt.
        /// </summary>
        public static string NewFilter {
            get {
                return ResourceManager.GetString("NewFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Connected instrument does not support this feature ähnelt.
        /// </summary>
        public static string NoCapabilitiesForDeviceException {
            get {
                return ResourceManager.GetString("NoCapabilitiesForDeviceException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ok ähnelt.
        /// </summary>
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Position ähnelt.
        /// </summary>
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Input accepts only positive integers ähnelt.
        /// </summary>
        public static string PositionBindingErrorValidationMessage {
            get {
                return ResourceManager.GetString("PositionBindingErrorValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Position ähnelt.
        /// </summary>
        public static string PositionLabel {
            get {
                return ResourceManager.GetString("PositionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The filter position pair is not valid ähnelt.
        /// </summary>
        public static string PositionPairNotValidValidationMessage {
            get {
                return ResourceManager.GetString("PositionPairNotValidValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The filter position pair is already used ähnelt.
        /// </summary>
        public static string PositionPairUsedValidationMessage {
            get {
                return ResourceManager.GetString("PositionPairUsedValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The filter position is bigger than four positions ähnelt.
        /// </summary>
        public static string PositionTooLargeValidationMessage {
            get {
                return ResourceManager.GetString("PositionTooLargeValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The filter position is smaller than one position ähnelt.
        /// </summary>
        public static string PositionTooSmallValidationMessage {
            get {
                return ResourceManager.GetString("PositionTooSmallValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The filter position is already used ähnelt.
        /// </summary>
        public static string PositionUsedValidationMessage {
            get {
                return ResourceManager.GetString("PositionUsedValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die   PC name: ähnelt.
        /// </summary>
        public static string PrefacePCInfo {
            get {
                return ResourceManager.GetString("PrefacePCInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die   Report creation date: ähnelt.
        /// </summary>
        public static string PrefaceReportCreated {
            get {
                return ResourceManager.GetString("PrefaceReportCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Remove ähnelt.
        /// </summary>
        public static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Remove filter ähnelt.
        /// </summary>
        public static string RemoveFilter {
            get {
                return ResourceManager.GetString("RemoveFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Replace all filters removed in step 1 ähnelt.
        /// </summary>
        public static string RemoveFilterWizardFinalInstruction1 {
            get {
                return ResourceManager.GetString("RemoveFilterWizardFinalInstruction1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Remove all relevant filters to remove from filter wheel 2 ähnelt.
        /// </summary>
        public static string RemoveFilterWizardFinalInstruction2 {
            get {
                return ResourceManager.GetString("RemoveFilterWizardFinalInstruction2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Replace all filters removed in step 3 ähnelt.
        /// </summary>
        public static string RemoveFilterWizardFinalInstruction3 {
            get {
                return ResourceManager.GetString("RemoveFilterWizardFinalInstruction3", resourceCulture);
            }
        }
        
        public static string RemoveFilterWizardFinalInstruction4 {
            get {
                return ResourceManager.GetString("RemoveFilterWizardFinalInstruction4", resourceCulture);
            }
        }
        
        public static string RemoveFilterWizardFinalInstruction5 {
            get {
                return ResourceManager.GetString("RemoveFilterWizardFinalInstruction5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Remove ähnelt.
        /// </summary>
        public static string RemoveFilterWizardFinalStepName {
            get {
                return ResourceManager.GetString("RemoveFilterWizardFinalStepName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Remove selected filter ähnelt.
        /// </summary>
        public static string RemoveSelectedFilter {
            get {
                return ResourceManager.GetString("RemoveSelectedFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die   Page ähnelt.
        /// </summary>
        public static string ReportPageHeader {
            get {
                return ResourceManager.GetString("ReportPageHeader", resourceCulture);
            }
        }
        
        public static string ReportPageHeaderPageNo {
            get {
                return ResourceManager.GetString("ReportPageHeaderPageNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Revalidate filter pairs ähnelt.
        /// </summary>
        public static string RevalidateFilterPairs {
            get {
                return ResourceManager.GetString("RevalidateFilterPairs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Click to revalidate filter pairs after scaling factor changing ähnelt.
        /// </summary>
        public static string RevalidateFilterPairsTooltip {
            get {
                return ResourceManager.GetString("RevalidateFilterPairsTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Start print ähnelt.
        /// </summary>
        public static string RunReportBtn {
            get {
                return ResourceManager.GetString("RunReportBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Scaling factor ähnelt.
        /// </summary>
        public static string ScalingFactor {
            get {
                return ResourceManager.GetString("ScalingFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Normal ähnelt.
        /// </summary>
        public static string ScalingFactorNormal {
            get {
                return ResourceManager.GetString("ScalingFactorNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Small ähnelt.
        /// </summary>
        public static string ScalingFactorSmall {
            get {
                return ResourceManager.GetString("ScalingFactorSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Too large value for scaling factor. V ähnelt.
        /// </summary>
        public static string ScalingFactorTooLargeValidationMessage {
            get {
                return ResourceManager.GetString("ScalingFactorTooLargeValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Scaling factor has too many decimal places ähnelt.
        /// </summary>
        public static string ScalingFactorTooManyDecimalValidationMessage {
            get {
                return ResourceManager.GetString("ScalingFactorTooManyDecimalValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Too small value for scaling factor. The impact to measurement value will be too sensitive to luminous change ähnelt.
        /// </summary>
        public static string ScalingFactorTooSmallValidationMessage {
            get {
                return ResourceManager.GetString("ScalingFactorTooSmallValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Set as default ähnelt.
        /// </summary>
        public static string SetDefaultInstrumentButtonTooltipContent {
            get {
                return ResourceManager.GetString("SetDefaultInstrumentButtonTooltipContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Align: step 1 ähnelt.
        /// </summary>
        public static string SetupLumiAlignStep1Title {
            get {
                return ResourceManager.GetString("SetupLumiAlignStep1Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Align: step 2 ähnelt.
        /// </summary>
        public static string SetupLumiAlignStep2Title {
            get {
                return ResourceManager.GetString("SetupLumiAlignStep2Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Align: step 3 ähnelt.
        /// </summary>
        public static string SetupLumiAlignStep3Title {
            get {
                return ResourceManager.GetString("SetupLumiAlignStep3Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calib: step 1 ähnelt.
        /// </summary>
        public static string SetupLumiCalibrateStep1Title {
            get {
                return ResourceManager.GetString("SetupLumiCalibrateStep1Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calib: step 2 ähnelt.
        /// </summary>
        public static string SetupLumiCalibrateStep2Title {
            get {
                return ResourceManager.GetString("SetupLumiCalibrateStep2Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calib: step 3 ähnelt.
        /// </summary>
        public static string SetupLumiCalibrateStep3Title {
            get {
                return ResourceManager.GetString("SetupLumiCalibrateStep3Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt; Back ähnelt.
        /// </summary>
        public static string SetupWizardBackBtn {
            get {
                return ResourceManager.GetString("SetupWizardBackBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cancel ähnelt.
        /// </summary>
        public static string SetupWizardCancelBtn {
            get {
                return ResourceManager.GetString("SetupWizardCancelBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Finish ähnelt.
        /// </summary>
        public static string SetupWizardFinishBtn {
            get {
                return ResourceManager.GetString("SetupWizardFinishBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Next &gt; ähnelt.
        /// </summary>
        public static string SetupWizardNextBtn {
            get {
                return ResourceManager.GetString("SetupWizardNextBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Validate  ähnelt.
        /// </summary>
        public static string SetupWizardValidateBtn {
            get {
                return ResourceManager.GetString("SetupWizardValidateBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Initializing, please wait ähnelt.
        /// </summary>
        public static string StartUpInitialization {
            get {
                return ResourceManager.GetString("StartUpInitialization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The filters are revalidated, please wait... ähnelt.
        /// </summary>
        public static string ValidatingProgressText {
            get {
                return ResourceManager.GetString("ValidatingProgressText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Filter validation ähnelt.
        /// </summary>
        public static string Validation {
            get {
                return ResourceManager.GetString("Validation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The parameter you are trying to modify is not valid ähnelt.
        /// </summary>
        public static string ValidationErrorGeneral {
            get {
                return ResourceManager.GetString("ValidationErrorGeneral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Applying the change.. ähnelt.
        /// </summary>
        public static string WaitIndicatorApplying {
            get {
                return ResourceManager.GetString("WaitIndicatorApplying", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die wash ähnelt.
        /// </summary>
        public static string WashButtonText {
            get {
                return ResourceManager.GetString("WashButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wash dispenser pumps ähnelt.
        /// </summary>
        public static string WashButtonTooltip {
            get {
                return ResourceManager.GetString("WashButtonTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wavelength ähnelt.
        /// </summary>
        public static string Wavelength {
            get {
                return ResourceManager.GetString("Wavelength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Input accepts only decimal numbers ähnelt.
        /// </summary>
        public static string WavelengthBindingErrorValidationMessage {
            get {
                return ResourceManager.GetString("WavelengthBindingErrorValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wavelength  ähnelt.
        /// </summary>
        public static string WavelengthLabel {
            get {
                return ResourceManager.GetString("WavelengthLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Too large wavelength values are not allowed: Input is greater than 1000 ähnelt.
        /// </summary>
        public static string WavelengthTooLargeValidationMessage {
            get {
                return ResourceManager.GetString("WavelengthTooLargeValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Too small wavelength values are not allowed: Input is smaller than 200 ähnelt.
        /// </summary>
        public static string WavelengthTooSmallValidationMessage {
            get {
                return ResourceManager.GetString("WavelengthTooSmallValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Negative and zero wavelength values are not allowed: Input is smaller or equal than 0 ähnelt.
        /// </summary>
        public static string WavelengthZeroOrNegativeValidationMessage {
            get {
                return ResourceManager.GetString("WavelengthZeroOrNegativeValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Port should be between 8000 - 60000. Don&apos;t modify the port before you know what you are doing ähnelt.
        /// </summary>
        public static string WebServiceEventReceiverPortDescription {
            get {
                return ResourceManager.GetString("WebServiceEventReceiverPortDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Port used by pc app to receive event report ähnelt.
        /// </summary>
        public static string WebServiceEventReceiverPortTooltip {
            get {
                return ResourceManager.GetString("WebServiceEventReceiverPortTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please restart the application, because web service event receiver settings were changed. ähnelt.
        /// </summary>
        public static string WebServiceEventReceiverRestartRequiredMessage {
            get {
                return ResourceManager.GetString("WebServiceEventReceiverRestartRequiredMessage", resourceCulture);
            }
        }
    }
}
