/*
 * Wraps an Input model node for the view, holding local copies of its id, name, value bounds and
 * data type. The model keeps the data type as a string, while the view model keeps it as an
 * InputDataType enum. Each property setter updates its local copy, notifies the view, then passes
 * the old and new values to the model. Data type changes made on the model side come back through
 * the weak event handler and are parsed into the enum.
 */
using System;
using GameConfig.Model;
using GameConfig.Model.Core;
using GameConfig.ViewModel.ConstraintEnforcement;
using System.Windows.Media.Media3D;
using GameConfig.ViewModel.Core;
using System.ComponentModel;

namespace GameConfig.ViewModel
{
    /// <summary>
    /// ViewModel used to represent an Input node and its attendant properties
    /// </summary>
    public class InputViewModel : ViewModelBase
    {
        #region Private Data members

        /// <summary>
        /// Parsed from the model's string in the constructor only when the enum match constraint
        /// reports Valid; otherwise it keeps the enum's default value.
        /// </summary>
        private InputDataType m_dataType;
        private string m_name;
        private string m_id;
        private string m_minVal;
        private string m_maxVal;        

        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="input"></param>
        public InputViewModel(Input input, ViewModelBase parent)
            : base(input, parent)
        {
            // listen for property changes on the input we are wrapping
            PropertyChangedWeakEventManager.AddListener(input, this);

            // initialize our properties
            m_id = input.Id;
            m_name = input.Name;            
            // The bounds are kept as strings exactly as the model holds them; nothing here parses
            // them.
            m_minVal = input.MinVal;
            m_maxVal = input.MaxVal;    

            // to convert a data type string into the enum, we'll need to test all of these candidates out
            InputEnumerationMatchConstraint enumMatchConstraint = new InputEnumerationMatchConstraint(this);
            // The constraint is evaluated before its state is read, so Enum.Parse below is only
            // reached when the string is known to match an InputDataType name. The same constraint
            // stays in Status under EnumMatchKey.
            enumMatchConstraint.DetectViolations();
            Status.AddConstraint(ConstraintKeys.EnumMatchKey, enumMatchConstraint);
            
            if (enumMatchConstraint.State == ConstraintState.Valid)
            {
                // successfully converted!
                m_dataType = (InputDataType)Enum.Parse(typeof(InputDataType), input.DataType);
            }            
        }

        public override ModelBase DeepContextClone()
        {
            // The clone carries the name, the bounds and the data type turned back into its string
            // form; Id is not copied.
            return new Input() 
            { 
                Name = Name,
                DataType = DataType.ToString(),
                MinVal = MinVal,
                MaxVal = MaxVal,
            };
        }

        public override void InitializeConstraints()
        {
            // Id uniqueness, a C-style Name and defined min/max values are each registered under
            // their own key.
            Status.AddConstraint(ConstraintKeys.UidUniquenessKey, new InputIdUniquenessConstraint(this));
            Status.AddConstraint(ConstraintKeys.CStyleVariableNameKey, new CStyleVariableNameConstraint(this, "Name"));
            Status.AddConstraint(ConstraintKeys.MinMaxDefined, new InputMinMaxColumnDefinedConstraint(this));
        }

        public override void InvalidateStatus()
        {
            Status.Invalidate();
        }

        #region Properties

        /// <summary>
        /// Identifier
        /// </summary>
        [VMBackingField("m_id")]
        public string Id
        {
            get
            {
                return m_id;
            }
            set
            {
                // Every setter here follows the same pattern. Equal values are ignored, so no
                // notification or model change is raised. The view is notified first, and then the
                // change with its old value goes to the wrapped Input.
                if (m_id != value)
                {
                    string oldValue = m_id;
                    m_id = value;
                    NotifyPropertyChanged("Id");
                    
                    this.InitiatePropertyChange((ModelContext as Input), value, oldValue, "Id");  
                }
            }
        }
        /// <summary>
        /// Name property
        /// </summary>
        [VMBackingField("m_name")]
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                if (m_name != value)
                {
                    string oldValue = m_name;
                    m_name = value;
                    NotifyPropertyChanged("Name");

                    this.InitiatePropertyChange((ModelContext as Input), value, oldValue, "Name");                    
                }                
            }
        }

        /// <summary>
        /// DataType property
        /// </summary>
        [VMBackingField("m_dataType")]
        public InputDataType DataType
        {
            get
            {
                return m_dataType;
            }
            set
            {
                if (m_dataType != value)
                {
                    InputDataType oldValue = m_dataType;
                    m_dataType = value;
                    NotifyPropertyChanged("DataType");

                    // The model stores the data type as text, so both the new and the old value
                    // are passed as enum member names rather than enum values.
                    this.InitiatePropertyChange((ModelContext as Input), value.ToString(), oldValue.ToString(), "DataType");  
                }
            }
        }

        /// <summary>MinVal property</summary>
        [VMBackingField("m_minVal")]
        public string MinVal
        {
            get
            {
                return m_minVal;
            }
            set
            {
                if (m_minVal != value)
                {
                    string oldValue = m_minVal;
                    m_minVal = value;
                    NotifyPropertyChanged("MinVal");

                    this.InitiatePropertyChange((ModelContext as Input), value, oldValue, "MinVal");                    
                }
            }
        }

        /// <summary>MaxVal property</summary>
        [VMBackingField("m_maxVal")]
        public string MaxVal
        {
            get
            {
                return m_maxVal;
            }
            set
            {
                if (m_maxVal != value)
                {
                    string oldValue = m_maxVal;
                    m_maxVal = value;
                    NotifyPropertyChanged("MaxVal");

                    this.InitiatePropertyChange((ModelContext as Input), value, oldValue, "MaxVal");                    
                }
            }
        }




        #endregion

        #region Event Handlers


        /// <summary>
        /// Handles change notices from the wrapped Input. Only DataType is handled here; every
        /// other property name is passed on to the base class.
        /// </summary>
        public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // is this a property change on the Input model node?
            PropertyChangedEventArgs propChange = (e as PropertyChangedEventArgs);
            if (propChange.PropertyName == "DataType")
            {
                Input model = (ModelContext as Input); 
                // When the model's string already equals the name of the current enum value,
                // nothing is re-parsed or re-notified. Otherwise the field is set directly rather
                // than through the setter, so the change is not sent back to the model.
                if (model.DataType != DataType.ToString())
                {
                    // data type property on the model object has changed.  update our
                    // own value, and fire our own PropertyChanged event after doing so
                    m_dataType = (InputDataType)Enum.Parse(typeof(InputDataType), model.DataType);

                    // now fire PropertyChanged...
                    NotifyPropertyChanged("DataType"); 
                }
                
                // Returning true tells the weak event manager the event was handled, whether or
                // not the value actually changed.
                return true;
            }

            // delegate it
            return base.ReceiveWeakEvent(managerType, sender, e);
        }

        #endregion
    }
}
