using System;

namespace GameConfig.ViewModel.Core
{
    /// <summary>
    /// Use this attribute to link non-existent properties with get functions to fields.
    /// 
    /// Without a get function, regular properties are fully implemented. This attribute allows building an interface
    /// as a concatenation of fully-implemented properties, and non-existent properties that retrieve values from arbitrary sources.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class VMExtraPropertyAttribute : Attribute
    {
        /// <summary>
        /// Read by the view model base to raise change events for derived properties alongside the
        /// marked property.
        /// </summary>
        private string m_propertyName;

        /// <summary>
        /// Create an attribute naming an additional property of the view model that depends on the targetted property.
        /// </summary>
        /// <param name="propertyName">A string containing the name of the additional property.</param>
        public VMExtraPropertyAttribute(string propertyName)
        {
            m_propertyName = propertyName;
        }

        /// <summary>
        /// The name of the target property in the view model.
        /// </summary>
        public string PropertyName
        {
            get => m_propertyName;
        }
    }
}
