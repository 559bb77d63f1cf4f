// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.Factories):
// creates a view of a given type over a view model (used by the wizard view for its steps).
using System;
using System.Windows;
using System.Windows.Controls;

namespace Brimerel.MIP.UI.App.WpfUI.Common.Factories
{
    /// <summary>
    /// Creates views for view models.
    /// </summary>
    public static class ViewFactory
    {
        #region Public Methods

        /// <summary>
        /// Creates an instance of <paramref name="viewType"/> (parameterless constructor) with the view model as DataContext;
        /// without a view type the view model is shown through the data templates in scope.
        /// </summary>
        public static FrameworkElement CreateView(Type viewType, object viewModel)
        {
            if (viewType == null)
            {
                return new ContentPresenter { Content = viewModel };
            }
            var view = (FrameworkElement)Activator.CreateInstance(viewType);
            view.DataContext = viewModel;
            return view;
        }

        #endregion
    }
}
