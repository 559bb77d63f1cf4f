// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.ViewModels.ExecutionProgressCircleViewModel):
// view model of a progress indicator shown while an operation runs.
namespace Brimerel.MIP.UI.App.WpfUI.Common.ViewModels
{
    /// <summary>
    /// View model of a progress indicator.
    /// </summary>
    public class ExecutionProgressCircleViewModel
    {
    }
}
