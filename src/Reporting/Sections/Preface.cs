namespace Brimerel.MIP.UI.InstrumentModule.Reporting.Sections
{
    using System.Text;

    using C1.C1Preview;

    using global::Brimerel.MIP.Platform.Domain;

    using Brimerel.MIP.UI.App.WpfUI.Common;

    /// <summary>
    /// The Preface.
    /// </summary>
    public class Preface : SectionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Preface"/> class.
        /// </summary>
        /// <param name="section">
        /// The ReportSection to read data from.
        /// </param>
        /// <param name="reportCreated">
        /// Date and time of the export.
        /// </param>
        /// <param name="isDde">
        /// Tells if this is DDE or RE.
        /// </param>
        public Preface(ReportSection section, string reportCreated, bool isDde)
        {
            var rtPreface = new RenderTable();
            // The header takes rows 0 to 2, so "report created" lands on row 3, PC info on row 4,
            // and the Data pairs from row 5 on.
            int i = this.SetSectionHeader1(section.Header, ref rtPreface, 0, false);
            rtPreface.Cells[i, 0].Text = Resources.InstrumentModule.PrefaceReportCreated;
            rtPreface.Cells[i++, 1].Text = reportCreated;
            rtPreface.Cells[i, 0].Text = Resources.InstrumentModule.PrefacePCInfo;
            
            rtPreface.Cells[i++, 1].Text = this.GetAssemblyNameAndVersion(isDde);
            foreach (var d in section.Data)
            {
                rtPreface.Cells[i, 0].Text = d.Key;
                rtPreface.Cells[i++, 1].Text = d.Value;
            }

            this.RenderObjects.Add(rtPreface);
        }

        /// <summary>
        /// Builds "&lt;application name&gt; &lt;DDE or RE text&gt;, ver. a.b.c.d", with four
        /// version components always requested.
        /// </summary>
        private string GetAssemblyNameAndVersion(bool isDde)
        {
            var sb = new StringBuilder();
            sb.Append(PlatformVariables.ApplicationNameWithoutVersion);
            sb.Append(" ");
            sb.Append(isDde
                ? Resources.InstrumentModule.ApplicationVersionDDE
                : Resources.InstrumentModule.ApplicationVersionRE);
            sb.Append(", ver. ");
            sb.Append(PlatformVariables.ApplicationVersion.ToString(4));

            return sb.ToString();
        }
    }
}
