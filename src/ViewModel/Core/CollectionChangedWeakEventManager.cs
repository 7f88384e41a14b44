/*
 * Delivers CollectionChanged events through WPF's weak event system, so a source does not hold its
 * listeners alive. AddListener and RemoveListener go through the shared manager instance. WPF
 * calls StartListening when a source gains its first listener and StopListening when it loses its
 * last. DeliverEvent passes each raised event on to the registered listeners.
 */
using System.Collections.Specialized;
using System.Windows;

namespace GameConfig.ViewModel.Core
{
    public class CollectionChangedWeakEventManager : WeakEventManager
    {
        /// <summary>
        /// Created on first use and registered under its own type, so later calls get the same
        /// instance back.
        /// </summary>
        public static CollectionChangedWeakEventManager CurrentManager
        {
            get
            {
                var type = typeof(CollectionChangedWeakEventManager);
                var manager = GetCurrentManager(type) as CollectionChangedWeakEventManager;
                if (manager == null)
                {
                    manager = new CollectionChangedWeakEventManager();
                    SetCurrentManager(type, manager);
                }
                return manager;
            }
        }

        public static void AddListener(INotifyCollectionChanged source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(INotifyCollectionChanged source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }

        /// <summary>
        /// The source arrives as object; AddListener accepts only INotifyCollectionChanged, so the
        /// cast matches what was registered.
        /// </summary>
        protected override void StartListening(object source)
        {
            var typedSource = source as INotifyCollectionChanged;
            typedSource.CollectionChanged += DeliverEvent;
        }

        /// <summary>
        /// Removes the same DeliverEvent handler that StartListening added, which detaches the
        /// manager from the source.
        /// </summary>
        protected override void StopListening(object source)
        {
            var typedSource = source as INotifyCollectionChanged;
            typedSource.CollectionChanged -= DeliverEvent;
        }
    }
}
