/*
 * Weak event manager for INotifyPropertyChanged sources. Listeners get PropertyChanged through
 * IWeakEventListener.ReceiveWeakEvent without the source holding a strong reference to them.
 */
using System;
using System.Windows;
using System.ComponentModel;

namespace GameConfig.ViewModel.Core
{
    public class PropertyChangedWeakEventManager : WeakEventManager
    {
        #region WeakEventManager Overrides

        /// <summary>
        /// The manager is created on first use and registered, so later calls reuse the same
        /// instance.
        /// </summary>
        public static PropertyChangedWeakEventManager CurrentManager
        {
            get
            {
                Type managerType = typeof(PropertyChangedWeakEventManager);

                PropertyChangedWeakEventManager manager =
                  GetCurrentManager(managerType) as PropertyChangedWeakEventManager;

                if (manager == null)
                {
                    manager = new PropertyChangedWeakEventManager();
                    SetCurrentManager(managerType, manager);
                }
                return manager;
            }
        }


        public static void AddListener(INotifyPropertyChanged source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(source, listener);
        }


        public static void RemoveListener(INotifyPropertyChanged source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }


        /// <summary>
        /// WeakEventManager calls this when the first listener for a source is added, and
        /// StopListening after the last one is removed. DeliverEvent forwards each event to the
        /// registered listeners.
        /// </summary>
        protected override void StartListening(Object source)
        {
            (source as INotifyPropertyChanged).PropertyChanged += DeliverEvent;
        }


        protected override void StopListening(Object source)
        {
            (source as INotifyPropertyChanged).PropertyChanged -= DeliverEvent;
        }

        #endregion
    }
}
