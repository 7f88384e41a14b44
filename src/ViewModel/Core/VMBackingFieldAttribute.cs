/*
 * Attribute that records, for one view-model property, the name of the field backing it; only one
 * may be applied per property.
 */
using System;

namespace GameConfig.ViewModel.Core
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class VMBackingFieldAttribute : Attribute
    {
        private string m_fieldName;

        public VMBackingFieldAttribute(string fieldName)
        {
            m_fieldName = fieldName;
        }

        public string FieldName
        {
            get { return m_fieldName;  }
        }
    }
}
