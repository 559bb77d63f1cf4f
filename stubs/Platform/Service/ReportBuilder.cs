// Stand-in for the instrument service (device server): builds the report data a GetReportsProcedure asks for
// from the simulated instrument's state — one ReportData per requested report type (the slow report: the measured
// types, from the filters' transmission curves and the detector modules), its sections holding key/value lines,
// tables, filter transmission graphs or the error log.
namespace Brimerel.MIP.Platform.Simulation
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Brimerel.MIP.Platform.Domain;

    /// <summary>Builds report data from a simulated instrument. Callers hold the store's lock.</summary>
    internal static class ReportBuilder
    {
        #region Fields

        /// <summary>The measured report types the slow report answers with.</summary>
        private static readonly ReportType[] MeasuredTypes =
        {
            ReportType.Fitting, ReportType.FittingMeasured, ReportType.Residuals, ReportType.SensitivityCalibration, ReportType.XAxisCalibration
        };

        #endregion

        #region Methods

        internal static IList<ReportData> Build(SimulatedInstrument simulated, IList<ReportType> types)
        {
            return types.SelectMany(t => t == ReportType.InstrumentReportTypeSlow ? MeasuredTypes : new[] { t })
                .Select(t => new ReportData { ReportType = t, Sections = Sections(simulated, t, types) }).ToList();
        }

        private static List<ReportSection> Sections(SimulatedInstrument simulated, ReportType type, IList<ReportType> all)
        {
            var instrument = simulated.Instrument;
            var containers = instrument.GetFilterContainers();
            var modules = instrument.GetInstrumentModules(true, true).ToList();
            var sections = new List<ReportSection>();
            switch (type)
            {
                case ReportType.ReportSelection:
                    sections.Add(Lines("Instrument report", Identity(instrument).Concat(new[] { Line("Report groups", string.Join(", ", all.Where(t => t != ReportType.ReportSelection))) })));
                    break;
                case ReportType.Summary:
                    sections.Add(Lines("Summary", Identity(instrument).Concat(new[]
                    {
                        Line("State", simulated.State.ToString()),
                        Line("Modules", string.Join(", ", instrument.GetModuleDisplayNames())),
                        Line("Incubator", Temperature(instrument)),
                        Line("Dispensers", instrument.Dispensers.Count.ToString(CultureInfo.InvariantCulture))
                    })));
                    break;
                case ReportType.Definition:
                    sections.Add(Table("Modules", new[] { "Module", "Serial number", "Calibrated" }, modules.Select(m => new[] { m.Name, m.SerialNumber ?? string.Empty, Date(m.CalibrationDate) })));
                    break;
                case ReportType.ExcitationFilter:
                case ReportType.Emission:
                case ReportType.AlphaSFilter:
                case ReportType.Fc:
                    var wanted = type == ReportType.ExcitationFilter ? FilterContainerType.Excitation : FilterContainerType.Emission;
                    sections.AddRange(containers.Where(c => type == ReportType.Fc || c.Type == wanted).Select(FilterTable));
                    sections.AddRange(instrument.GetFilterPairContainers().Where(c => type == ReportType.Emission && c.FilterPairs.Any()).Select(PairTable));
                    break;
                case ReportType.Dispenser:
                    var dispensers = Table("Dispensers", new[] { "Dispenser", "Syringe (µl)", "Tip", "Pull-back (µl)", "Set" }, instrument.Dispensers.Select(d => new[]
                    {
                        d.Name, d.SyringeSize.ToString(CultureInfo.InvariantCulture), (d.TipType / 100.0).ToString("0.00", CultureInfo.InvariantCulture) + " mm",
                        d.PullBackVolume.ToString(CultureInfo.InvariantCulture), Date(d.WhenSet)
                    }));
                    dispensers.Data.Add(Line("Auto-prime volume", instrument.AutoPrimeSetting.ToString()));
                    sections.Add(dispensers);
                    break;
                case ReportType.ErrorLog:
                    var errors = new ReportSection { Header = "Error log" };
                    for (var i = 0; i < simulated.ErrorLog.Count; i++)
                    {
                        errors.ErrorLogDatas.Add(i + 1, simulated.ErrorLog[i]);
                    }

                    sections.Add(errors);
                    break;
                case ReportType.MeasurementGraph:
                    var graphs = new ReportSection { Header = "Filter transmission" };
                    foreach (var container in containers)
                    {
                        foreach (var filter in container.Filters)
                        {
                            graphs.GraphDatas[container.Name + ", position " + filter.Position + ": " + filter.Name] = Transmission(filter);
                        }
                    }

                    sections.Add(graphs);
                    break;
                case ReportType.Fitting:
                case ReportType.FittingMeasured:
                case ReportType.Residuals:
                case ReportType.XAxisCalibration:
                    sections.AddRange(containers.Where(c => c.Filters.Any()).Select(c => Table(
                        c.Name,
                        new[] { "Position", "Name", "Nominal (nm)", MeasuredColumn(type) },
                        c.Filters.Select(f => new[] { f.Position.ToString(CultureInfo.InvariantCulture), f.Name, f.Wavelength.ToString(CultureInfo.InvariantCulture), Measured(type, f) }))));
                    break;
                case ReportType.SensitivityCalibration:
                    sections.Add(Table("Detectors", new[] { "Module", "Serial number", "Calibrated", "Scaling factor" }, modules.Where(m => m.IsLuminoModule()).Select(m => new[]
                    {
                        m.Name, m.SerialNumber ?? string.Empty, Date(m.CalibrationDate), instrument.GetExtraSettings().LuminoScalingFactory.ToString(CultureInfo.InvariantCulture)
                    })));
                    break;
                default:
                    sections.Add(Lines(type.ToString(), Identity(instrument).Concat(modules.Select(m => Line(m.Name, (m.SerialNumber ?? "-") + ", calibrated " + Date(m.CalibrationDate))))));
                    break;
            }

            return sections;
        }

        private static KeyValuePair<string, string> Line(string key, string value)
        {
            return new KeyValuePair<string, string>(key, value);
        }

        private static IEnumerable<KeyValuePair<string, string>> Identity(Instrument instrument)
        {
            yield return Line("Instrument", instrument.Name);
            yield return Line("Serial number", instrument.SerialNumber);
            yield return Line("Type", instrument.InstrumentType?.Identifier);
        }

        private static ReportSection Lines(string header, IEnumerable<KeyValuePair<string, string>> lines)
        {
            return new ReportSection { Header = header, Data = lines.ToList() };
        }

        private static ReportSection Table(string header, IEnumerable<string> columns, IEnumerable<string[]> rows)
        {
            var section = new ReportSection { Header = header, TableHeaders = columns.ToList() };
            foreach (var row in rows)
            {
                section.TableDatas.Add(section.TableDatas.Count + 1, new ReportTableData { IdString = string.Empty, Values = row.ToList() });
            }

            return section;
        }

        private static ReportSection FilterTable(FilterContainer container)
        {
            return Table(container.Name, new[] { "Position", "Name", "Wavelength (nm)", "Bandwidth (nm)", "Installed" }, container.Filters.Select(f => new[]
            {
                f.Position.ToString(CultureInfo.InvariantCulture), f.Name, f.Wavelength.ToString(CultureInfo.InvariantCulture),
                f.Bandwidth.HasValue ? f.Bandwidth.Value.ToString(CultureInfo.InvariantCulture) : "-", Date(f.InstallationDate)
            }));
        }

        private static ReportSection PairTable(FilterPairContainer container)
        {
            return Table("Filter pairs", new[] { "Name", "Excitation", "Emission", "Scaling (normal)", "Scaling (small)" }, container.FilterPairs.Select(p => new[]
            {
                p.Name, p.ExcitationPosition + ": " + p.ExcitationWavelength + " nm", p.EmissionPosition + ": " + p.EmissionWavelength + " nm",
                p.ScalingFactorNormal.ToString(CultureInfo.InvariantCulture), p.ScalingFactorSmall.ToString(CultureInfo.InvariantCulture)
            }));
        }

        private static string MeasuredColumn(ReportType type)
        {
            return type == ReportType.FittingMeasured ? "Measured peak (nm)" : type == ReportType.Fitting ? "Fitted centre / FWHM (nm)"
                : type == ReportType.Residuals ? "RMS residual (%)" : "Offset (nm)";
        }

        /// <summary>
        /// Measures the filter's transmission curve: its peak, and a Gaussian fitted by the curve's moments with its
        /// residuals and its centre's offset from the nominal wavelength.
        /// </summary>
        private static string Measured(ReportType type, Filter filter)
        {
            var curve = Transmission(filter);
            var points = curve.XValues.Zip(curve.YValues, (x, y) => new { x, y }).ToList();
            var peak = points.OrderByDescending(p => p.y).First();
            if (type == ReportType.FittingMeasured)
            {
                return peak.x.ToString("0.0", CultureInfo.InvariantCulture);
            }

            var weight = points.Sum(p => p.y);
            var centre = points.Sum(p => p.x * p.y) / weight;
            var sigma = Math.Sqrt(points.Sum(p => (p.x - centre) * (p.x - centre) * p.y) / weight);
            var residual = Math.Sqrt(points.Average(p => Math.Pow(p.y - peak.y * Math.Exp(-(p.x - centre) * (p.x - centre) / (2 * sigma * sigma)), 2)));
            return type == ReportType.Fitting ? string.Format(CultureInfo.InvariantCulture, "{0:0.0} / {1:0.0}", centre, 2 * Math.Sqrt(2 * Math.Log(2)) * sigma)
                : type == ReportType.Residuals ? residual.ToString("0.000", CultureInfo.InvariantCulture) : (centre - filter.Wavelength).ToString("+0.00;-0.00;0.00", CultureInfo.InvariantCulture);
        }

        private static GraphData Transmission(Filter filter)
        {
            var width = (double)(filter.Bandwidth ?? 10);
            var graph = new GraphData { XAxisTitle = "Wavelength (nm)", YAxisTitle = "Transmission (%)" };
            for (var i = -15; i <= 15; i++)
            {
                var offset = i * width / 7.5;
                graph.XValues.Add(filter.Wavelength + offset);
                graph.YValues.Add(100 * Math.Exp(-4 * Math.Log(2) * offset * offset / (width * width)));
            }

            return graph;
        }

        private static string Temperature(Instrument instrument)
        {
            if (!instrument.IsIncubatorInstalled())
            {
                return "not installed";
            }

            return instrument.IncubatorSetTemperature == 0 ? "off" : (instrument.IncubatorSetTemperature / 10.0).ToString("0.0", CultureInfo.InvariantCulture) + " °C";
        }

        private static string Date(DateTime? date)
        {
            return date.HasValue && date.Value > DateTime.MinValue ? date.Value.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) : "-";
        }

        #endregion
    }
}
