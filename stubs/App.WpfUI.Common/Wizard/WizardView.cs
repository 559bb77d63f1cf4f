// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.WizardView):
// shows the current step of the IWizardViewModel in its DataContext (the step's view type over the step's view model),
// with the step name above and Back, Next, Finish, Cancel below, bound to the wizard's commands.
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Brimerel.MIP.UI.App.WpfUI.Common.Factories;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// View of a wizard (DataContext: an <see cref="IWizardViewModel"/>).
    /// </summary>
    public class WizardView : UserControl
    {
        #region Dependency Properties

        /// <summary>Identifies <see cref="ShowFinishAndCancel"/>.</summary>
        public static readonly DependencyProperty ShowFinishAndCancelProperty = DependencyProperty.Register(
            "ShowFinishAndCancel", typeof(bool), typeof(WizardView), new PropertyMetadata(true, OnShowFinishAndCancelChanged));

        /// <summary>Identifies <see cref="FinishText"/>.</summary>
        public static readonly DependencyProperty FinishTextProperty = DependencyProperty.Register(
            "FinishText", typeof(string), typeof(WizardView), new PropertyMetadata("Finish"));

        #endregion

        #region Fields

        private readonly ContentControl _stepHost = new ContentControl { Margin = new Thickness(8) };
        private readonly Button _finishButton;
        private readonly Button _cancelButton;
        private IWizardViewModel _wizard;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the wizard view.
        /// </summary>
        public WizardView()
        {
            var header = new TextBlock { FontWeight = FontWeights.Bold, FontSize = 14, Margin = new Thickness(8) };
            header.SetBinding(TextBlock.TextProperty, new Binding("CurrentStepName"));

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(8) };
            buttons.Children.Add(CreateButton("< Back", "BackCommand"));
            buttons.Children.Add(CreateButton("Next >", "NextCommand"));
            _finishButton = CreateButton(null, "FinishCommand");
            _finishButton.SetBinding(ContentProperty, new Binding("FinishText") { Source = this });
            buttons.Children.Add(_finishButton);
            _cancelButton = CreateButton("Cancel", "CancelCommand");
            buttons.Children.Add(_cancelButton);

            var root = new DockPanel();
            DockPanel.SetDock(header, Dock.Top);
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(header);
            root.Children.Add(buttons);
            root.Children.Add(_stepHost);
            Content = root;

            DataContextChanged += (s, e) => Attach(e.NewValue as IWizardViewModel);
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets whether the Finish and Cancel buttons are shown (a host may offer its own).</summary>
        public bool ShowFinishAndCancel
        {
            get { return (bool)GetValue(ShowFinishAndCancelProperty); }
            set { SetValue(ShowFinishAndCancelProperty, value); }
        }

        /// <summary>Gets or sets the text of the Finish button.</summary>
        public string FinishText
        {
            get { return (string)GetValue(FinishTextProperty); }
            set { SetValue(FinishTextProperty, value); }
        }

        #endregion

        #region Private Methods

        private static Button CreateButton(string text, string commandPath)
        {
            var button = new Button { Content = text, MinWidth = 75, Margin = new Thickness(4, 0, 0, 0) };
            button.SetBinding(Button.CommandProperty, new Binding(commandPath));
            return button;
        }

        private static void OnShowFinishAndCancelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = (WizardView)d;
            var visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
            view._finishButton.Visibility = visibility;
            view._cancelButton.Visibility = visibility;
        }

        private void Attach(IWizardViewModel wizard)
        {
            if (_wizard != null)
            {
                _wizard.PropertyChanged -= Wizard_PropertyChanged;
            }
            _wizard = wizard;
            if (_wizard != null)
            {
                _wizard.PropertyChanged += Wizard_PropertyChanged;
            }
            ShowCurrentStep();
        }

        private void Wizard_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentStepViewModel")
            {
                if (Dispatcher.CheckAccess())
                {
                    ShowCurrentStep();
                }
                else
                {
                    Dispatcher.BeginInvoke(new System.Action(ShowCurrentStep));
                }
            }
        }

        private void ShowCurrentStep()
        {
            _stepHost.Content = _wizard != null && _wizard.CurrentStepViewModel != null
                ? ViewFactory.CreateView(_wizard.CurrentStepViewType, _wizard.CurrentStepViewModel)
                : null;
        }

        #endregion
    }
}
