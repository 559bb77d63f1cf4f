// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.Reporting.IReport):
// a report that is built from report data, previewed and exported.
namespace Brimerel.MIP.UI.App.WpfUI.Common.Reporting
{
    /// <summary>
    /// A report built from the instrument's report data.
    /// </summary>
    public interface IReport
    {
    }
}
