namespace Brimerel.MIP.UI.InstrumentModule.Models
{
    using System;

    public class SetupModelLumino : Platform.Common.NotifyBaseClass
    {
        #region Fields

        /// <summary>
        /// _productId, is the product id of the instrument, needed for LAT or Luminoskan
        /// </summary>
        private readonly short _productId;

        /// <summary>
        /// _lumiSerial, the serial number of the Luminoskan optical head
        /// </summary>
        private string _lumiSerial;

        /// <summary>
        /// _tempLumiSerial, the temporary serial number of the Luminoskan optical head
        /// When the user change this in the GUI and fails to program it into DDE,  then we need
        /// to revert to the old value as LumiSerial
        /// </summary>
        private string _tempLumiSerial;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SetupModelLumino"/> class.
        /// </summary>
        /// <param name="productId">
        /// The product id.
        /// </param>
        public SetupModelLumino(short productId)
        {
            // The product id is fixed for the life of the instance, so IsLatModule, Title and the
            // serial label never change after construction.
            this._productId = productId;
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Gets or sets LumiCalibrationDate.
        /// Date for the Luminoskan/LAT calibration
        /// </summary>
        public DateTime LumiCalibrationDate
        {
            get
            {
                return this.Get<DateTime>();
            }
            set
            {
                // Seconds and sub-second parts are dropped, so 10:15:42.7 is stored as 10:15:00.
                // The new value has DateTimeKind.Unspecified whatever the Kind of the incoming
                // value was.
                var date = new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, 0);
                this.Set(date);
            }
        }

        /// <summary>
        /// Gets or sets LumiSerial.
        /// The serial number of the external optical head
        /// </summary>
        public string LumiSerial
        {
            get
            {
                return this._lumiSerial;
            }

            set
            {
                // Committing a serial also overwrites the temporary copy, so any pending edit in
                // TempLumiSerial is discarded. TempLumiSerial raises its own notification before
                // LumiSerial does.
                this._lumiSerial = value;
                this.TempLumiSerial = value;
                this.OnPropertyChanged(() => this.LumiSerial);
            }
        }


        /// <summary>
        /// Gets or sets the serial number of the temporary Luminoskan optical head
        /// When the user change this in the GUI and fails to program it into DDE,  then we need
        /// to revert to the old value as LumiSerial
        /// </summary>
        public string TempLumiSerial
        {
            get
            {
                return this._tempLumiSerial;
            }
            set
            {
                // Only the temporary copy changes here. LumiSerial keeps the last committed value
                // until it is assigned directly.
                this._tempLumiSerial = value;
                this.OnPropertyChanged(() => this.TempLumiSerial);
            }
        }

        /// <summary>
        /// Gets or sets LatTrfSerial.
        /// The serial number of the TrLume filter module, only for the Luminoskan LAT
        /// </summary>
        public string LatTrfSerial { get; set; }

        /// <summary>
        /// Gets or sets LatAlphaSerial.
        /// The serial number of the ALPHA filter module, only for the Luminoskan LAT
        /// </summary>
        public string LatAlphaSerial { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether HasLumino.
        /// True if a Luminoskan or Luminoskan LAT is detected
        /// </summary>
        public bool HasLumino { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether HasTrf.
        /// True if a the TrLume Filter Module is detected
        /// </summary>
        public bool HasTrf { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether HasAlpha.
        /// True if a the ALPHA Filter Module is detected
        /// </summary>
        public bool HasAlpha { get; set; }

        /// <summary>
        /// Gets a value indicating whether IsLatModule.
        /// Set to true if the instrument is LAT. All LAT related controls will then be visible in Instrument Setup.
        /// </summary>
        public bool IsLatModule
        {
            get
            {
                // 3020 is the Luminoskan LAT
                return this._productId == 3020;
            }
        }

        /// <summary>
        /// Gets a value indicating whether IsLatTrfVisible.
        /// Set to true if the connected GO has a LAT module and TrLume is connected.
        /// This controls label visibility
        /// </summary>
        public bool IsLatTrfVisible
        {
            get
            {
                // Evaluated on every read from the product id and HasTrf; the value is not stored
                // anywhere.
                return this.IsLatModule && this.HasTrf;
            }
        }

        /// <summary>
        /// Gets a value indicating whether IsLatAlphaVisible.
        /// Set to true if the connected GO has a LAT module and ALPHA is connected.
        /// This controls label visibility
        /// </summary>
        public bool IsLatAlphaVisible
        {
            get
            {
                return this.IsLatModule && this.HasAlpha;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsAlignEnabled.
        /// This is used in section LumiRefCoparison, and enabled the SELECT button, when user
        /// is reading a unit (No need to select a plate when just taking a measurement)
        /// </summary>
        public bool IsAlignEnabled { get; set; }

        /// <summary>
        /// Gets or sets LumiCalibrationResult.
        /// Luminoskan Calibration Result
        /// </summary>
        public AliCaliResult LumiCalibrationResult
        {
            get
            {
                return this.Get<AliCaliResult>();
            }
            set
            {
                this.Set(value);
            }
        }

        /// <summary>
        /// Gets or sets LumiAlignDate.
        /// Luminoskan Alignment Date
        /// </summary>
        public DateTime LumiAlignDate
        {
            get
            {
                return this.Get<DateTime>();
            }
            set
            {
                this.Set(value);
            }
        }

        /// <summary>
        /// Gets or sets LumiAlignmentResult.
        /// Luminoskan Alignment Result
        /// </summary>
        public AliCaliResult LumiAlignmentResult
        {
            get
            {
                return this.Get<AliCaliResult>();
            }
            set
            {
                this.Set(value);
            }
        }

        /// <summary>
        /// Gets or sets LumiScalingFactor
        /// </summary>
        public float LumiScalingFactor { get; set; }

        /// <summary>
        /// Gets or sets LumiScalingFactorString
        /// </summary>
        public string LumiScalingFactorString
        {
            get
            {
                // Formatted with the current culture, so 1.5 shows as "1,5" under a culture that
                // uses a comma as the decimal separator.
                return this.LumiScalingFactor.ToString();
            }

            set
            {
                // Parsed with the current culture, which matches the getter. Non-numeric text
                // throws FormatException, null throws ArgumentNullException, and LumiScalingFactor
                // is then left unchanged.
                this.LumiScalingFactor = float.Parse(value);
            }
        }

        /// <summary>
        /// Gets the Title.
        /// </summary>
        public string Title
        {
            get
            {
                // The header depends only on the product id, not on which modules are detected.
                if (this.IsLatModule)
                {
                    return Resources.InstrumentModule.InstrumentInfoLATTabHeader;
                }
                return Resources.InstrumentModule.InstrumentInfoLumiSensTabHeader;
            }
        }

        /// <summary>
        /// Gets the Module Serial Number Label.
        /// "LATSerial" is used if the instrument is a LAT
        /// </summary>
        public string LuminoModuleSerialnumberLabel
        {
            get
            {
                return this.IsLatModule
                           ? Resources.InstrumentModule.CalibrateStep2LumiLATSerialLbl
                           : Resources.InstrumentModule.CalibrateStep2LumiSerialLbl;
            }
        }
        #endregion
    }
}
