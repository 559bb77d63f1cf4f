using System.Collections.Specialized;
using System.Windows;

namespace Brimerel.MIP.UI.InstrumentModule.Infrastructure
{
    /// <summary>
    /// Owner of the attached collection <c>EventBindings</c>: each <see cref="EventBinding"/> added to an element's
    /// collection executes its command when the element raises the named event.
    /// </summary>
    public static class EventBindings
    {
        #region Fields

        /// <summary>
        /// Holds the collection. Registered under another name so that XAML goes through <see cref="GetEventBindings"/>,
        /// which creates the collection on first use.
        /// </summary>
        public static readonly DependencyProperty EventBindingsProperty = DependencyProperty.RegisterAttached(
            "ShadowEventBindings", typeof(FreezableCollection<EventBinding>), typeof(EventBindings), new PropertyMetadata(null));

        #endregion

        #region Methods

        /// <summary>
        /// Gets the event bindings of an element, creating the collection on first use.
        /// </summary>
        /// <param name="element">The element raising the events.</param>
        /// <returns>The element's event bindings.</returns>
        public static FreezableCollection<EventBinding> GetEventBindings(DependencyObject element)
        {
            var bindings = (FreezableCollection<EventBinding>)element.GetValue(EventBindingsProperty);
            // The first access creates, stores and hooks the collection; later calls return that
            // same instance, so the hook is added only once.
            if (bindings == null)
            {
                bindings = new FreezableCollection<EventBinding>();
                element.SetValue(EventBindingsProperty, bindings);
                ((INotifyCollectionChanged)bindings).CollectionChanged += (s, e) =>
                {
                    // Removed bindings detach before added ones attach, so a Replace first
                    // releases the old binding and then attaches the new one.
                    if (e.OldItems != null)
                    {
                        foreach (EventBinding binding in e.OldItems)
                        {
                            binding.Detach();
                        }
                    }

                    if (e.NewItems != null)
                    {
                        foreach (EventBinding binding in e.NewItems)
                        {
                            // The element comes from the closure, so each binding attaches to the
                            // element that owns this collection.
                            binding.Attach(element);
                        }
                    }
                };
            }

            return bindings;
        }

        #endregion
    }
}
