using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace Brimerel.MIP.UI.InstrumentModule.Infrastructure
{
    /// <summary>
    /// Executes <see cref="Command"/> with <see cref="CommandParameter"/> when the element it is attached to
    /// (through <see cref="EventBindings"/>) raises the event named by <see cref="Event"/>.
    /// A <see cref="Freezable"/>, so that its bindings see the element's DataContext and names.
    /// </summary>
    public class EventBinding : Freezable
    {
        #region Fields

        /// <summary>Identifies the <see cref="Command"/> dependency property.</summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof(ICommand), typeof(EventBinding), new PropertyMetadata(null));

        /// <summary>Identifies the <see cref="CommandParameter"/> dependency property.</summary>
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
            "CommandParameter", typeof(object), typeof(EventBinding), new PropertyMetadata(null));

        /// <summary>
        /// Found by name once per type. Renaming OnEvent leaves this null, and CreateDelegate then
        /// fails.
        /// </summary>
        private static readonly MethodInfo HandlerMethod =
            typeof(EventBinding).GetMethod("OnEvent", BindingFlags.NonPublic | BindingFlags.Instance);

        private string _event;
        private DependencyObject _element;
        private EventInfo _eventInfo;
        private Delegate _handler;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name of the element's event (a routed event's CLR name, e.g. <c>MouseUp</c>).
        /// </summary>
        public string Event
        {
            get { return _event; }
            set
            {
                // Detach must run before _event changes, because it removes the handler of the
                // event found for the old name.
                Detach();
                _event = value;
                Subscribe();
            }
        }

        /// <summary>
        /// Gets or sets the command executed when the event is raised.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the parameter handed to the command.
        /// </summary>
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Attaches the binding to the element whose event it listens to.
        /// </summary>
        /// <param name="element">The element.</param>
        public void Attach(DependencyObject element)
        {
            // Unsubscribes from the previous element first, so re-attaching never leaves a handler
            // on the old one.
            Detach();
            _element = element;
            Subscribe();
        }

        /// <summary>
        /// Stops listening to the element's event.
        /// </summary>
        public void Detach()
        {
            // _element and _eventInfo stay from the last Subscribe, so the handler is removed from
            // the same element and event it was added to.
            if (_handler != null)
            {
                _eventInfo.RemoveEventHandler(_element, _handler);
                _handler = null;
            }
        }

        /// <summary>
        /// Creates a new instance of this freezable.
        /// </summary>
        /// <returns>A new <see cref="EventBinding"/>.</returns>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable cloning copies dependency properties only. Event is a plain property, so a
            // clone has no event name and does not subscribe.
            return new EventBinding();
        }

        private void Subscribe()
        {
            // Event may be set before or after Attach, so subscribing waits until both the element
            // and the name are known.
            if (_element == null || string.IsNullOrEmpty(_event))
            {
                return;
            }

            // Looks up a public CLR event on the element's runtime type, e.g. MouseUp for a routed
            // event.
            _eventInfo = _element.GetType().GetEvent(_event);
            if (_eventInfo == null)
            {
                throw new ArgumentException("Unknown event " + _event + " on " + _element.GetType().Name + ".");
            }

            // OnEvent(object, EventArgs) binds to any handler type whose arguments derive from
            // EventArgs. A delegate with another signature makes CreateDelegate throw.
            _handler = Delegate.CreateDelegate(_eventInfo.EventHandlerType, this, HandlerMethod);
            _eventInfo.AddEventHandler(_element, _handler);
        }

        private void OnEvent(object sender, EventArgs e)
        {
            var command = Command;
            var parameter = CommandParameter;
            // CanExecute is checked on every event. Without a command, the event is ignored.
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }

        #endregion
    }
}
