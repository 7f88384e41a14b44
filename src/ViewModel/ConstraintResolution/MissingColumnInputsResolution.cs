using GameConfig.Model;
using GameConfig.ViewModel.ConstraintEnforcement;

namespace GameConfig.ViewModel.ConstraintResolution
{
    /// <summary>
    /// Guided fix for a Ratio column that lacks its two column inputs: the missing ones are added
    /// with no column chosen, for the user to pick afterwards.
    /// </summary>
    public class MissingColumnInputsResolution : Resolution
    {
        ColumnViewModel m_targetVM;
        Aggregation m_targetModel;

        public MissingColumnInputsResolution(ColumnViewModel targetVM)
        {
            m_targetVM = targetVM;
            m_targetModel = (targetVM.ModelContext as Column).Aggregation;
            Prompt = "The ratio column is missing one or both of its two column inputs. " +
                "Hit Resolve to add the missing inputs, then choose their columns. This action cannot be undone.";
            Label = "Column Inputs:";
        }

        public override void Resolve()
        {
            // Added to the model's list in place, so the aggregation view model mirrors each one
            // through its collection listener. Ordinals "0" and "1" are the two sides of the
            // ratio, as when a column is switched to Ratio.
            for (int i = m_targetModel.ColumnInput.Count; i < 2; i++)
            {
                m_targetModel.ColumnInput.Add(new ColumnInput { Ordinal = i.ToString() });
            }
            // Re-check only the column input check so the status updates before the base
            // resolution completes.
            m_targetVM.Status[ConstraintKeys.ColumnInputAcyclicKey].DetectViolations();
            base.Resolve();
        }
    }
}
