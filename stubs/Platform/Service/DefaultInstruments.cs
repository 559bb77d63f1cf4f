// Stand-in for the instrument service (device server): the default simulated instruments — one of each family
// the module handles — and plate templates, as a host or test seeds them.
namespace Brimerel.MIP.Platform.Simulation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Brimerel.MIP.Platform.Domain;

    /// <summary>Creates the default simulated instruments and plate templates.</summary>
    public static class DefaultInstruments
    {
        #region Fields

        /// <summary>The luminometric filter wheel's stepper.</summary>
        public const int LuminoFilterStepper = 11;

        private static readonly DateTime Installed = new DateTime(2021, 3, 15, 9, 30, 0);

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates the default set: Varioskan Flash 3001-0451 (two dispensers, LumiSens module L2041-17),
        /// Varioskan LUX 3020-0107 (LAT module with TRF and Alpha modules, gas control), Multiskan FC 357-01188
        /// (filter wheel), Multiskan GO 1510-03231 (power save) and Fluoroskan FL 374-00612 (filter pairs).
        /// All are present and ready.
        /// </summary>
        public static List<SimulatedInstrument> Create()
        {
            var varioskan = new Instrument
            {
                SerialNumber = "3001-0451",
                Name = "Varioskan Flash",
                InstrumentType = InstrumentIdentification.VarioskanFlash,
                CommProtocol = "<protocol type=\"Usb\" />",
                AutoPrimeSetting = AutoPrimeVolume.PrimeVolume2,
                ExtraSettings = new ExtraInstrumentSettings { LuminoScalingFactory = 1.0f, LuminoAlignmentDate = Installed },
                InstrumentModules =
                {
                    Module("Photometric module", InstrumentModuleKind.Photometric, "P3001-0451"),
                    Module("Fluorometric module", InstrumentModuleKind.Fluorometric, "F3001-0451"),
                    Module("LumiSens module", InstrumentModuleKind.Luminometric, "L2041-17", Wheel("Luminometric filters", FilterContainerType.Emission, 8, Filter(1, "Lum 482", 482, 20), Filter(2, "Lum 535", 535, 25))),
                    Module("Dispenser module", InstrumentModuleKind.Dispenser, "D3001-0451"),
                    Module("Incubator", InstrumentModuleKind.Incubator, null),
                    Module("Shaker", InstrumentModuleKind.Shaker, null)
                },
                Dispensers = { Dispenser(1), Dispenser(2) }
            };

            var lat = Module("LAT module", InstrumentModuleKind.Lat, "L3120-04", Wheel("Luminometric filters", FilterContainerType.Emission, 8, Filter(1, "Lum 615", 615, 30)));
            lat.InstrumentModules.Add(Module("TRF module", InstrumentModuleKind.LatTrf, "T1102-33"));
            lat.InstrumentModules.Add(Module("Alpha module", InstrumentModuleKind.LatAlpha, "A0871-12"));
            var lux = new Instrument
            {
                SerialNumber = "3020-0107",
                Name = "Varioskan LUX",
                InstrumentType = InstrumentIdentification.VarioskanLux,
                CommProtocol = "<protocol type=\"Usb\" />",
                IncubatorSetTemperature = 370,
                ExtraSettings = new ExtraInstrumentSettings { GasControlCarbonDioxideLevel = 50, LuminoScalingFactory = 1.0f, LuminoAlignmentDate = Installed },
                InstrumentModules =
                {
                    Module("Photometric module", InstrumentModuleKind.Photometric, "P3020-0107"),
                    lat,
                    Module("Incubator", InstrumentModuleKind.Incubator, null),
                    Module("Gas control", InstrumentModuleKind.GasControl, "G0420-11")
                }
            };

            var multiskanFc = new Instrument
            {
                SerialNumber = "357-01188",
                Name = "Multiskan FC",
                InstrumentType = InstrumentIdentification.MultiskanFC,
                CommProtocol = "<protocol type=\"Usb\" />",
                InstrumentModules =
                {
                    Module("Photometric module", InstrumentModuleKind.Photometric, null, Wheel("Filter wheel", FilterContainerType.Excitation, 8, Filter(1, "405", 405, null), Filter(2, "450", 450, null), Filter(3, "492", 492, null), Filter(4, "620", 620, null))),
                    Module("Incubator", InstrumentModuleKind.Incubator, null),
                    Module("Shaker", InstrumentModuleKind.Shaker, null)
                }
            };

            var multiskanGo = new Instrument
            {
                SerialNumber = "1510-03231",
                Name = "Multiskan GO",
                InstrumentType = InstrumentIdentification.MultiskanGO,
                CommProtocol = "<protocol type=\"Usb\" />",
                ExtraSettings = new ExtraInstrumentSettings { PowerSave = new PowerSave { Mode = PowerSaveMode.Half, UiDelay = 15 } },
                InstrumentModules =
                {
                    Module("Photometric module", InstrumentModuleKind.Photometric, null),
                    Module("Incubator", InstrumentModuleKind.Incubator, null)
                }
            };

            var fluorometric = Module(
                "Fluorometric module",
                InstrumentModuleKind.Fluorometric,
                "F0374-612",
                Wheel("Excitation filters", FilterContainerType.Excitation, 6, Filter(1, "Ex 355", 355, null), Filter(2, "Ex 485", 485, null), Filter(3, "Ex 544", 544, null)),
                Wheel("Emission filters", FilterContainerType.Emission, 6, Filter(1, "Em 460", 460, null), Filter(2, "Em 527", 527, null), Filter(3, "Em 590", 590, null)));
            fluorometric.FilterPairContainers.Add(new FilterPairContainer
            {
                NumSlots = 8,
                FilterPairs = { Pair(1, 355, 1, 460, 1m), Pair(2, 485, 2, 527, 1m), Pair(3, 544, 3, 590, 1m), Pair(0, 0, 2, 527, 0m), Pair(0, 0, 7, 0, 0m) }
            });
            var fluoroskan = new Instrument
            {
                SerialNumber = "374-00612",
                Name = "Fluoroskan FL",
                InstrumentType = InstrumentIdentification.FluoroskanFL,
                CommProtocol = "<protocol type=\"AscentBase\" />",
                InstrumentModules = { fluorometric }
            };

            var instruments = new[] { varioskan, lux, multiskanFc, multiskanGo, fluoroskan }.Select(i => new SimulatedInstrument(i)).ToList();
            foreach (var instrument in instruments.Where(i => i.Instrument.GetInstrumentModules(true, false).Any(m => m.IsLuminoModule()) || i.Instrument.GetFilterPairContainers().Any()))
            {
                instrument.StepperPositions[LuminoFilterStepper] = 0;
            }

            return instruments;
        }

        /// <summary>Creates the default plate templates (two of them 384-well plates, as the LumiSens alignment needs).</summary>
        public static List<PlateTemplate> CreatePlateTemplates()
        {
            return new List<PlateTemplate>
            {
                new PlateTemplate { Name = "384 white flat bottom", WellCount = 384 },
                new PlateTemplate { Name = "384 black flat bottom", WellCount = 384 },
                new PlateTemplate { Name = "96 clear flat bottom", WellCount = 96 },
                new PlateTemplate { Name = "96 white flat bottom", WellCount = 96 }
            };
        }

        #endregion

        #region Methods

        private static InstrumentModule Module(string name, InstrumentModuleKind kind, string serialNumber, params FilterContainer[] wheels)
        {
            var module = new InstrumentModule { Name = name, Kind = kind, SerialNumber = serialNumber, CalibrationDate = serialNumber == null ? (DateTime?)null : Installed };
            foreach (var wheel in wheels)
            {
                module.FilterContainers.Add(wheel);
            }

            return module;
        }

        private static FilterContainer Wheel(string name, FilterContainerType type, int slots, params Filter[] filters)
        {
            return new FilterContainer { Id = Guid.NewGuid(), Name = name, Type = type, NumSlots = slots, Filters = filters.ToList() };
        }

        private static Filter Filter(int position, string name, int wavelength, int? bandwidth)
        {
            return new Filter { Id = Guid.NewGuid(), Name = name, Position = position, Wavelength = wavelength, Bandwidth = bandwidth, InstallationDate = Installed };
        }

        private static FilterPair Pair(int exPosition, int exWavelength, int emPosition, int emWavelength, decimal small)
        {
            return new FilterPair
            {
                Id = Guid.NewGuid(),
                Name = exPosition == 0 ? (emWavelength == 0 ? "Open" : "Lum " + emWavelength) : exWavelength + "/" + emWavelength,
                InstallationDate = Installed,
                ExcitationPosition = exPosition,
                ExcitationWavelength = exWavelength,
                EmissionPosition = emPosition,
                EmissionWavelength = emWavelength,
                ScalingFactorNormal = 1m,
                ScalingFactorSmall = small
            };
        }

        private static DispenserParameters Dispenser(uint number)
        {
            return new DispenserParameters
            {
                Dispenser = number,
                Name = number.ToString(),
                SyringeSize = 1000,
                TipType = 40,
                PullBackVolume = 10,
                TipPosition = InstrumentTipPosition.Standard,
                AspirateSpeed = 100,
                StartSpeed = 10,
                TopSpeed = 200,
                CutOffSpeed = 20,
                Slope = 5,
                WhenSet = Installed
            };
        }

        #endregion
    }
}
