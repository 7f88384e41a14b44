/*
 * Names the kinds of edit to a collection: insert, remove, move up, move down.
 */
using GameConfig.ViewModel.Core;
using GameConfig.ViewModel;

namespace GameConfig.UndoSystem
{
    public enum ModifyCollectionMode
    {
        Insert,
        Remove,
        MoveUp,
        MoveDown
    }
}
