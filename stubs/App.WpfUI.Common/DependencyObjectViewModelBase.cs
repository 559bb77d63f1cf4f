// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.DependencyObjectViewModelBase):
// view-model base for view models that keep their state in dependency properties.
using System;
using System.Windows;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// View-model base deriving from <see cref="DependencyObject"/>.
    /// </summary>
    public class DependencyObjectViewModelBase : DependencyObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance with the id of the view it belongs to.
        /// </summary>
        public DependencyObjectViewModelBase(Guid viewId)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Closes the view model's view; does nothing unless overridden.
        /// </summary>
        public virtual void Close()
        {
        }

        #endregion
    }
}
