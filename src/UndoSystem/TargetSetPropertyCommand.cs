/*
 * Sets one property of a target object through reflection and can set it back. The constructor
 * stores the new and old values and looks up the property once; Execute writes the new value and
 * Inverse writes the old one, each passing the same index arguments, which are null for a property
 * without parameters.
 */
using System.Reflection;

namespace GameConfig.UndoSystem
{
    public class TargetSetPropertyCommand<T,S> : ICommand
    {
        private T m_target = default(T);
        private S m_newData = default(S);
        private S m_oldData = default(S);

        private PropertyInfo m_info = null;
        private string m_propertyName = null;
        object[] m_indexedProperties = null;

        public TargetSetPropertyCommand(T target, S newData, S oldData, string propertyName, object[] indexedProperties = null)
        {
            m_target = target;
            m_newData = newData;
            m_oldData = oldData;

            // The lookup uses the declared type T rather than the target's runtime type, so a
            // property declared only on a subclass is not found.
            m_info = typeof(T).GetProperty(propertyName);
            m_propertyName = propertyName;
            m_indexedProperties = indexedProperties;
        }

        public void Execute()
        {
            m_info.SetValue(m_target, m_newData, m_indexedProperties);
        }

        public void Inverse()
        {
            m_info.SetValue(m_target, m_oldData, m_indexedProperties);
        }
    }
}
