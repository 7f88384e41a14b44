using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;
using GameConfig.Model.Core;
using GameConfig.UndoSystem;
using GameConfig.ViewModel.ConstraintEnforcement;

namespace GameConfig.ViewModel.Core
{
	/// <summary>
	/// Base ViewModel class that provides default implementation
	/// </summary>
	public abstract class ViewModelBase : INotifyPropertyChanged, IWeakEventListener
	{
        /// <summary>
        /// Directly use PropertyChanged event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Backing field for property parent
        /// </summary>
        protected ViewModelBase m_parent;

        /// <summary>
        /// Backing field for property ModelContext
        /// </summary>
        protected ModelBase m_modelContext;

        /// <summary>
        /// Backing field for property IsExpanded
        /// </summary>
        private bool m_isExpanded;

        /// <summary>
        /// Backing field for property IsSelected
        /// </summary>
        private bool m_isSelected;
        
        /// <summary>
        /// Backing field for property ParentOfType
        /// </summary>
        private ViewModelClimber m_climber;

        /// <summary>
        /// Backing field for property Status
        /// </summary>
        private ViewModelStatus m_status;
		
		/// <summary>
		/// Initialize all constraints in this view model
		/// </summary>
		public abstract void InitializeConstraints();

		/// <summary>
		/// Invalidate the status of this view model
		/// </summary>
		public abstract void InvalidateStatus();

		/// <summary>
		/// Get a deep clone of the model context
		/// </summary>
		/// <returns>Deep Clone of the model context assigned to this ViewModel</returns>
		public abstract ModelBase DeepContextClone();

		/// <summary>
        /// Abstract base constructor that assigns the model context to this viewmodel 
        /// </summary>
        /// <param name="modelContext">Model context to assign the deeper logical tree to</param>
        /// <param name="parent">The parent view model</param>
        public ViewModelBase(ModelBase modelContext, ViewModelBase parent)
        {
            // Model and parent are set before the climber is built from this instance. No handler
            // can be attached yet, so these notifications reach no one.
            ModelContext = modelContext; // Assign the model context to the viewmodel
            Parent = parent; // Assign the parent to the viewmodel
            ParentOfType = new ViewModelClimber(this);
            Status = new ViewModelStatus();
        }
		
		#region Undo/BackingFields stuff
		/// <summary>
		/// To be called from Setters in child classes to register the change.
		/// </summary>
		/// <typeparam name="TH">Type of the target to change</typeparam>
		/// <typeparam name="S">Type of the new data</typeparam>
		/// <param name="target">Object instance to modify</param>
		/// <param name="newData">Data to modify with</param>
		/// <param name="oldData">Data to modify for undo</param>
		/// <param name="propertyName">Name of property that changed</param>
		protected void InitiatePropertyChange<TH, S>(TH target, S newData, S oldData, string propertyName)
		{
			// Both old and new values go into the command so App.UndoManager can reverse the
			// change.
			ICommand command = new TargetSetPropertyCommand<TH, S>(target, newData, oldData, propertyName);
			App.UndoManager.Do(command);
		}
		
		
		/// <summary>
		/// Called internally by the ViewModels to register a collection change
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="target"></param>
		/// <param name="data"></param>
		/// <param name="mode"></param>
		protected void InitiateCollectionChange<T>(ObservableCollection<T> target, T data, ModifyCollectionMode mode)
		{
			// Non-remove modes use Count, so the item goes at the end. Remove uses the item's
			// current position, which is -1 when it is not in the collection.
			int index = target.Count;
			if (mode == ModifyCollectionMode.Remove)
				index = target.IndexOf(data);
			
			ICommand command = new ModifyCollectionCommand<T>(target, data, index, mode);
			App.UndoManager.Do(command);
		}
		
		protected void InitiateRangeCollectionChange<T>(ObservableCollection<T> target, List<T> data, ModifyCollectionMode mode)
		{
			List<ICommand> commands = new List<ICommand>();
			
			// Each index is read from the collection as it stands before any command in the batch
			// runs, so all added items carry the same Count.
			foreach (T instance in data)
			{
				int index = target.Count;
				if (mode == ModifyCollectionMode.Remove)
					index = target.IndexOf(instance);
				
				commands.Add(new ModifyCollectionCommand<T>(target, instance, index, mode));
			}
			
			// The batch goes to the undo manager as one command.
			App.UndoManager.Do(new ComplexCommand(commands));
		}
		
		#endregion
		
		/// <summary>
		/// Mirrors a change in the model collection onto the matching view-model collection.
		/// TVMCollType needs a public constructor taking (model item, parent view model), or
		/// Activator throws. Always invalidates status and returns true.
		/// </summary>
		protected virtual bool ProcessCollectionChangedWeakEvent<TVMCollType, TModelType>(ref ObservableCollection<TVMCollType> vmCollection, ObservableCollection<TModelType> modelCollection, NotifyCollectionChangedEventArgs e, string vmPropertyName)
			where TVMCollType : ViewModelBase
		{
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				// Constraints are initialized before insertion, so observers of the collection
				// never see an uninitialized view model.
				TVMCollType vm = (TVMCollType)Activator.CreateInstance(typeof(TVMCollType), new object[] { modelCollection[e.NewStartingIndex], this });
				vm.InitializeConstraints();
				vmCollection.Insert(e.NewStartingIndex, vm);
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				vmCollection.RemoveAt(e.OldStartingIndex);
			}
			else if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				// Reset swaps in a new collection through the ref, so bindings to the old instance
				// stay on it until the property change below.
				vmCollection = new ObservableCollection<TVMCollType>();
				
				foreach (TModelType entry in modelCollection)
				{
					TVMCollType vm = (TVMCollType)Activator.CreateInstance(typeof(TVMCollType), new object[] { entry, this });
					vm.InitializeConstraints();
					vmCollection.Add(vm);
				}
				
				NotifyPropertyChanged(vmPropertyName);
			}
			else if (e.Action == NotifyCollectionChangedAction.Replace)
			{
				TVMCollType vm = (TVMCollType)Activator.CreateInstance(typeof(TVMCollType), new object[] { modelCollection[e.NewStartingIndex], this });
				vm.InitializeConstraints();
				// Removed and reinserted at the old index, which puts the new view model where the
				// replaced one was.
				vmCollection.RemoveAt(e.OldStartingIndex);
				vmCollection.Insert(e.OldStartingIndex, vm);
			}
			else if (e.Action == NotifyCollectionChangedAction.Move)
			{
				vmCollection.Move(e.OldStartingIndex, e.NewStartingIndex);
			}

			InvalidateStatus();
			return true;
		}

		/// <summary>
        /// Property Name of observable property "ModelContext"
        /// </summary>
        public ModelBase ModelContext
        {
            get { return m_modelContext; }
            set
            {
                m_modelContext = value;
                NotifyPropertyChanged("ModelContext");
            }
        }
		
        /// <summary>
        /// parent Observable Property
        /// </summary>
        public ViewModelBase Parent 
        {
            get { return m_parent; }
            set 
            {
                m_parent = value;
                NotifyPropertyChanged("Parent");
            }
        }

		/// <summary>
		/// Property representing if the viewmodel is expanded
		/// </summary>
		public bool IsExpanded
		{
			get
			{
				return m_isExpanded;
			}

			set
			{
				m_isExpanded = value;
				NotifyPropertyChanged("IsExpanded");
			}
		}

		/// <summary>
		/// Property representing if the view model is selected
		/// </summary>
		public bool IsSelected
		{
			get
			{
				return m_isSelected;
			}

			set
			{
				m_isSelected = value;
				NotifyPropertyChanged("IsSelected");
			}
		}

        /// <summary>
        /// Property for declaring top level view model for a certain type
        /// </summary>
        public ViewModelClimber ParentOfType
        {
            get
            {
                return m_climber;
            }
            private set
            {
                m_climber = value;
                NotifyPropertyChanged("ParentOfType");
            }
        }

        /// <summary>
        /// Property for the status of this ViewModel
        /// </summary>
        public ViewModelStatus Status
        {
            get
            {
                return m_status;
            }
            private set
            {
                m_status = value;
                NotifyPropertyChanged("Status");
            }
        }
		
		#region NotifyPropertyChanged
		/// <summary>
        /// Helper method to emit the PropertyChanged event for property "propertyName".
        /// </summary>
        /// <param name="propertyName">Name of the property that has changed</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            // Null when nothing is subscribed.
            if (PropertyChanged != null)
			{
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
        }
        #endregion NotifyPropertyChanged

        /// <summary>
        /// Receives weak event handling for certain property changes
        /// </summary>
        /// <param name="managerType">manager type to receive events from</param>
        /// <param name="sender">object sending the event</param>
        /// <param name="e">args to the event</param>
        /// <returns>true always</returns>
        public virtual bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Only property-changed events are mirrored. Events from other managers are ignored
            // but still reported as handled.
            if (managerType == typeof(PropertyChangedWeakEventManager))
            {
                string propertyName = (e as PropertyChangedEventArgs).PropertyName;
                Type type = GetType();
                // The sender and this view model must both expose a property with this name, or
                // nothing happens.
                PropertyInfo info = type.GetProperty(propertyName);
                PropertyInfo infoSrc = sender.GetType().GetProperty(propertyName);
                if (info != null && infoSrc != null)
                {
                    object myData = info.GetValue(this, null);
                    object data = infoSrc.GetValue(sender,null);
                    // Checked both ways so a null on either side still counts as a change, while
                    // equal values raise no notification.
                    if ((myData != null && !myData.Equals(data)) ||
                        (data != null && !data.Equals(myData)))
                    {
                        List<object> attributes = info.GetCustomAttributes(typeof(VMBackingFieldAttribute), true).ToList();
                        VMBackingFieldAttribute attr = attributes.FirstOrDefault() as VMBackingFieldAttribute;
                        if (attr != null)
                        {
                            // Looked up on the runtime type only, so a private field declared on a
                            // base class is not found and the update is skipped.
                            FieldInfo field = type.GetField(attr.FieldName, BindingFlags.NonPublic | BindingFlags.Instance);
                            if (field != null)
                            {
                                // Writes the field, not the property, so setter logic, such as
                                // registering an undo change, does not run for values copied from
                                // the source.
                                field.SetValue(this, data);
                                NotifyPropertyChanged(propertyName);
                                List<object> extraAttr = info.GetCustomAttributes(typeof(VMExtraPropertyAttribute), true).ToList();
                                VMExtraPropertyAttribute extraAttribute = extraAttr.FirstOrDefault() as VMExtraPropertyAttribute;
                                if (extraAttribute != null)
                                {
                                    // Lets a dependent property named by VMExtraPropertyAttribute
                                    // refresh along with this one.
                                    NotifyPropertyChanged(extraAttribute.PropertyName);
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }
    }
}
