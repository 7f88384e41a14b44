using System.Collections.Generic;
using System.ComponentModel;

namespace GameConfig.UndoSystem
{
    public class UndoManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Net changes since the last save or reset: Do and Redo add one, Undo subtracts one. It
        /// can go negative. For example, saving after two edits and then undoing one gives -1,
        /// which still counts as unsaved. Undoing back to the saved point returns it to 0. A new
        /// change made below the saved point drops that point with the redo history, so the
        /// counter is then set where no undo or redo can bring it back to 0.
        /// </summary>
        private int m_changeStateCounter;
        private Stack<ICommand> m_undoStack;
        private Stack<ICommand> m_redoStack;

        public UndoManager()
        {
            this.Reset();
        }

        public void Reset()
        {
            this.m_changeStateCounter = 0;

            this.m_undoStack = new Stack<ICommand>();
            this.m_redoStack = new Stack<ICommand>();

            // Both histories were replaced, so all three properties may have changed.
            this.NotifyPropertyChanged("UserShouldSave");
            this.NotifyPropertyChanged("CanRedo");
            this.NotifyPropertyChanged("CanUndo");

        }

        /// <summary>
        /// Only the counter is zeroed; both histories survive a save, so undo and redo stay
        /// available.
        /// </summary>
        public void NotifyProjectSaved()
        {
            this.m_changeStateCounter = 0;
            this.NotifyPropertyChanged("UserShouldSave");
        }

        public bool UserShouldSave
        {
            get
            {
                return this.m_changeStateCounter != 0;
            }
        }

        public bool CanUndo
        {
            get
            {
                return this.m_undoStack.Count > 0;
            }
        }

        public bool CanRedo
        {
            get
            {
                return this.m_redoStack.Count > 0;
            }
        }

        public void Do(ICommand command)
        {
            if (this.m_changeStateCounter < 0)
                this.m_changeStateCounter = this.m_undoStack.Count + 1;
            this.m_changeStateCounter++;

            this.m_undoStack.Push(command);
            // A new change makes the redo history stale, so it is dropped.
            this.m_redoStack.Clear();

            command.Execute();

            this.NotifyPropertyChanged("UserShouldSave");
            this.NotifyPropertyChanged("CanUndo");
            this.NotifyPropertyChanged("CanRedo");

        }
        
        public void Undo()
        {
            // Does nothing, and sends no notifications, when the history is empty.
            if (this.CanUndo)
            {
                this.m_changeStateCounter--;
                ICommand top = this.m_undoStack.Pop();
                this.m_redoStack.Push(top);
                top.Inverse();

                this.NotifyPropertyChanged("UserShouldSave");
                this.NotifyPropertyChanged("CanUndo");
                this.NotifyPropertyChanged("CanRedo");
            }
        }

        public void Redo()
        {
            if (this.CanRedo)
            {
                this.m_changeStateCounter++;
                ICommand top = this.m_redoStack.Pop();
                this.m_undoStack.Push(top);
                top.Execute();

                this.NotifyPropertyChanged("UserShouldSave");
                this.NotifyPropertyChanged("CanUndo");
                this.NotifyPropertyChanged("CanRedo");
            }
        }
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
