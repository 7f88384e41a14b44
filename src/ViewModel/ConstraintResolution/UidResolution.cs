/*
 * Lets the user edit a non-unique identifier property on a view model's model, reading and writing
 * that property by name through reflection and rechecking the uniqueness constraint afterwards.
 */
using GameConfig.ViewModel.ConstraintEnforcement;
using GameConfig.ViewModel.Core;
using System.Reflection;

namespace GameConfig.ViewModel.ConstraintResolution
{
    public class UidResolution : Resolution
    {
        ViewModelBase m_targetVM;
        object m_targetModel;
        string m_newUid;

        string m_propertyName;

        public UidResolution(ViewModelBase targetVM, string propertyName)
        {
            m_targetVM = targetVM;
            m_targetModel = targetVM.ModelContext;
            m_propertyName = propertyName;

            // The named property must exist on the model and hold a string, otherwise this lookup
            // or the cast throws. NewUid starts as the current value so the field shows it for
            // editing.
            PropertyInfo model_pi = m_targetModel.GetType().GetProperty(m_propertyName);
            m_newUid = (string)model_pi.GetValue(m_targetModel, null);
            Prompt = "The current value of the property \"" + propertyName + "\" is not unique. " +
                "You can edit the text directly in the field below. This action cannot be undone.";
            Label = propertyName + ":";
        }

        public override void Resolve()
        {
            PropertyInfo model_pi = m_targetModel.GetType().GetProperty(m_propertyName);
            model_pi.SetValue(m_targetModel, m_newUid, null);
            // Revalidates only after the new value is written, so the check sees it.
            m_targetVM.Status[ConstraintKeys.UidUniquenessKey].DetectViolations();
            base.Resolve();
        }

        public string NewUid
        {
            get { return m_newUid; }
            set
            {
                m_newUid = value;
                NotifyPropertyChanged(nameof(NewUid));
            }
        }
    }
}
