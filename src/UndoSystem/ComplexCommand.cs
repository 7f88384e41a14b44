/*
 * Runs a list of commands as one command. Execute and Inverse each loop over the stored list in
 * list order. A null list makes both do nothing. The caller's list is stored as is, not copied.
 */
using System.Collections.Generic;

namespace GameConfig.UndoSystem
{
    /// <summary>
    /// This command batches other commands together
    /// </summary>
    public class ComplexCommand : ICommand
    {
        List<ICommand> m_commands;

        public ComplexCommand(List<ICommand> commands)
        {
            m_commands = commands;
        }

        public void Execute()
        {
            if (m_commands != null)
            {
                foreach (var command in m_commands)
                    command.Execute();
            }
        }

        public void Inverse()
        {
            if (m_commands != null)
            {
                foreach (var command in m_commands)
                    command.Inverse();
            }
        }
    }
}
