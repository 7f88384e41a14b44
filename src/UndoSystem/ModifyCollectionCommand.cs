/*
 * Records one change to an ObservableCollection so it can be applied and then reversed. The
 * constructor captures the collection, item, index and mode. Execute carries out that mode, and
 * Inverse carries out the opposite mode chosen by InvMode, using the same item and index. Insert
 * uses the stored index, while Remove and the moves find the item by equality at call time, so
 * Inverse expects to run after Execute on a collection still holding that item.
 */
using System.Collections.ObjectModel;

namespace GameConfig.UndoSystem
{
    public class ModifyCollectionCommand<T> : ICommand
    {
        private ObservableCollection<T> m_target;
        private T m_data;
        private int m_index;
        private ModifyCollectionMode m_mode;

        public ModifyCollectionCommand(ObservableCollection<T> target, T data, int index, ModifyCollectionMode mode)
        {
            m_target = target; m_data = data; m_mode = mode; m_index = index;
        }

        public void Execute()
        {
            if (m_mode == ModifyCollectionMode.Insert)
                m_target.Insert(m_index, m_data);
            else if (m_mode == ModifyCollectionMode.Remove)
                m_target.Remove(m_data);
            else if (m_mode == ModifyCollectionMode.MoveUp)
            {
                // The item's position is looked up fresh on each call, so an item found at index 3
                // moves to 2; the stored m_index is not used by the moves.
                int oldIndex = m_target.IndexOf(m_data);
                m_target.Move(oldIndex, oldIndex - 1);
            }
            else if (m_mode == ModifyCollectionMode.MoveDown)
            {
                int oldIndex = m_target.IndexOf(m_data);
                m_target.Move(oldIndex, oldIndex + 1);
            }
        }

        /// <summary>
        /// Undoes Execute by running the opposite mode: an executed Insert becomes a Remove of
        /// m_data, and an executed MoveUp becomes a MoveDown of the same item.
        /// </summary>
        public void Inverse()
        {
            ModifyCollectionMode invMode = InvMode(m_mode);
            if (invMode == ModifyCollectionMode.Insert)
                m_target.Insert(m_index, m_data);
            else if (invMode == ModifyCollectionMode.Remove)
                m_target.Remove(m_data);
            else if (invMode == ModifyCollectionMode.MoveUp)
            {
                int oldIndex = m_target.IndexOf(m_data);
                m_target.Move(oldIndex, oldIndex - 1);
            }
            else if (invMode == ModifyCollectionMode.MoveDown)
            {
                int oldIndex = m_target.IndexOf(m_data);
                m_target.Move(oldIndex, oldIndex + 1);
            }
        }

        /// <summary>
        /// Insert and Remove swap, and MoveUp becomes MoveDown.
        /// </summary>
        public static ModifyCollectionMode InvMode(ModifyCollectionMode mode)
        {
            if (mode == ModifyCollectionMode.Insert || mode == ModifyCollectionMode.Remove)
            {
                if (mode == ModifyCollectionMode.Insert)
                    return ModifyCollectionMode.Remove;
                return ModifyCollectionMode.Insert;
            }
            if (mode == ModifyCollectionMode.MoveUp)
                return ModifyCollectionMode.MoveDown;
            // Reached for MoveDown, and also for any other enum value, which likewise maps to
            // MoveUp.
            return ModifyCollectionMode.MoveUp;
        }
    }
}
