/*
 * Contract for commands that can be run with Execute and inverted with Inverse.
 */
namespace GameConfig.UndoSystem
{
    public interface ICommand
    {
        void Execute();
        void Inverse();
    }
}
