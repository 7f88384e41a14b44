/*
 * Root view model of a leaderboards configuration. It mirrors the model's Inputs, Categories and
 * Leaderboards as view model collections, and passes constraint setup, status invalidation and
 * cloning on to every child. Add, remove and paste never edit the view model lists directly. They
 * change the model collections through InitiateCollectionChange or ModifyCollectionCommand, and
 * the weak collection listeners carry each change back into the matching view model list. New Ids
 * come from the largest numeric Id already present, and new category names from the largest
 * trailing digit run.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using GameConfig.Model;
using GameConfig.Model.Core;
using GameConfig.UndoSystem;
using GameConfig.ViewModel.Core;
using System;
using System.Linq;

namespace GameConfig.ViewModel
{
    public class LeaderboardsConfigurationViewModel : ViewModelBase
    {
        private ObservableCollection<LeaderboardViewModel> m_leaderboards;
        private ObservableCollection<CategoryViewModel> m_categories;
        private ObservableCollection<InputViewModel> m_inputs;

        public LeaderboardsConfigurationViewModel(LeaderboardsConfiguration leaderboardsConfiguration, ViewModelBase parent)
            : base(leaderboardsConfiguration, parent)
        {
            // Changes to the model collections come back through ReceiveWeakEvent, which
            // dispatches on the sender's exact type.
            CollectionChangedWeakEventManager.AddListener(leaderboardsConfiguration.Inputs, this);
            CollectionChangedWeakEventManager.AddListener(leaderboardsConfiguration.Categories, this);
            CollectionChangedWeakEventManager.AddListener(leaderboardsConfiguration.Leaderboards, this);

            m_inputs = new ObservableCollection<InputViewModel>();
            foreach (Input input in leaderboardsConfiguration.Inputs)
            {
                m_inputs.Add(new InputViewModel(input, this));
            }

            // Categories are built before Leaderboards so that the list is ready for any
            // descendant that reads it during construction, as CategoryPermutationViewModel does.
            m_categories = new ObservableCollection<CategoryViewModel>();
            foreach (Category category in leaderboardsConfiguration.Categories)
            {
                m_categories.Add(new CategoryViewModel(category, this));
            }

            m_leaderboards = new ObservableCollection<LeaderboardViewModel>();
            foreach (Leaderboard leaderboard in leaderboardsConfiguration.Leaderboards)
            {
                m_leaderboards.Add(new LeaderboardViewModel(leaderboard, this));
            }
        }

        /// <summary>
        /// All three collections are new instances, and each child is cloned through its own view
        /// model's DeepContextClone in the current display order.
        /// </summary>
        public override ModelBase DeepContextClone()
        {
            LeaderboardsConfiguration leaderboardsConfiguration = new LeaderboardsConfiguration();

            leaderboardsConfiguration.Inputs = new ObservableCollection<Input>();
            leaderboardsConfiguration.Categories = new ObservableCollection<Category>();
            leaderboardsConfiguration.Leaderboards = new ObservableCollection<Leaderboard>();

            foreach (InputViewModel input in Inputs)
            {
                leaderboardsConfiguration.Inputs.Add(input.DeepContextClone() as Input);
            }

            foreach (CategoryViewModel category in Categories)
            {
                leaderboardsConfiguration.Categories.Add(category.DeepContextClone() as Category);
            }

            foreach (LeaderboardViewModel leaderboard in Leaderboards)
            {
                leaderboardsConfiguration.Leaderboards.Add(leaderboard.DeepContextClone() as Leaderboard);
            }

            return leaderboardsConfiguration;
        }

        /// <summary>
        /// Only the children register constraints; nothing is registered at this level.
        /// </summary>
        public override void InitializeConstraints()
        {
            foreach (InputViewModel inputVM in Inputs)
            {
                inputVM.InitializeConstraints();
            }

            foreach (CategoryViewModel categoryVM in Categories)
            {
                categoryVM.InitializeConstraints();
            }

            foreach (LeaderboardViewModel leaderboardVM in Leaderboards)
            {
                leaderboardVM.InitializeConstraints();
            }
        }

        public override void InvalidateStatus()
        {
            Status.Invalidate();
            foreach (InputViewModel inputVM in Inputs)
            {
                inputVM.InvalidateStatus();
            }

            foreach (CategoryViewModel categoryVM in Categories)
            {
                categoryVM.InvalidateStatus();
            }

            foreach (LeaderboardViewModel leaderboardVM in Leaderboards)
            {
                leaderboardVM.InvalidateStatus();
            }
        }

        /// <summary>
        /// Builds an empty configuration model whose three collections are non-null, as the
        /// constructor above needs.
        /// </summary>
        public static LeaderboardsConfiguration ConstructModelContext()
        {
            return new LeaderboardsConfiguration()
            {
                Inputs = new ObservableCollection<Input>(),
                Leaderboards = new ObservableCollection<Leaderboard>(),
                Categories = new ObservableCollection<Category>()
            };
        }

        /// <summary>
        /// Returns one more than the largest Id that parses as an int; Ids that do not parse are
        /// ignored. For example, Ids "1", "4" and "x" give 5. An empty list, or one with no numeric
        /// Ids, gives 1.
        /// </summary>
        private int GetNextInputId()
        {
            if (Inputs.Count == 0)
            {
                return 1;
            }

            int maxId = 0;
            foreach (InputViewModel input in Inputs)
            {
                int currentId;
                bool success = int.TryParse(input.Id, out currentId);
                if (success && currentId > maxId)
                {
                    maxId = currentId;
                }
            }

            return maxId + 1;
        }

        /// <summary>
        /// Same rule as GetNextInputId, applied to leaderboard Ids: Ids "2" and "9" give 10.
        /// </summary>
        private int GetNextLeaderboardId()
        {
            if (Leaderboards.Count == 0)
            {
                return 1;
            }

            int maxId = 0;
            foreach (LeaderboardViewModel leaderboard in Leaderboards)
            {
                int currentId;
                bool success = int.TryParse(leaderboard.Id, out currentId);
                if (success && currentId > maxId)
                {
                    maxId = currentId;
                }
            }

            return maxId + 1;
        }

        /// <summary>
        /// Takes the run of digits at the end of each category name and returns the largest value
        /// plus one. For example, "Lap10" and "NewCategory3" give 11. A name without trailing
        /// digits yields an empty string, which fails TryParse and is skipped, as is a digit run
        /// too long for an int.
        /// </summary>
        private int GetNextCategorySuffix()
        {
            if (Categories.Count == 0)
            {
                return 1;
            }

            int maxSuffix = 0;
            foreach (CategoryViewModel category in Categories)
            {
                char[] chars = category.Name.ToCharArray();
                string endNumbers = string.Empty;
                // Scans from the last character backwards and prepends each digit, which keeps the
                // digits in their original order.
                for (int i = chars.Count() - 1; i >= 0; i--)
                {
                    char c = chars[i];
                    if (!char.IsNumber(c))
                    {
                        break;
                    }
                    else
                    {
                        endNumbers = c + endNumbers;
                    }
                }

                int currentId;
                bool success = int.TryParse(endNumbers, out currentId);
                if (success && currentId > maxSuffix)
                {
                    maxSuffix = currentId;
                }
            }

            return maxSuffix + 1;
        }

        /// <summary>
        /// With next Id 5 this inserts a leaderboard with Id "5", Name "NewLeaderboard5" and
        /// EntryExpiration "0". Its view model appears only when the model collection's change
        /// event reaches ReceiveWeakEvent.
        /// </summary>
        public void AddNewLeaderboard()
        {
            Leaderboard newLeaderboard = LeaderboardViewModel.ConstructModelContext();
            newLeaderboard.Id = GetNextLeaderboardId().ToString();
            newLeaderboard.Name = "NewLeaderboard" + newLeaderboard.Id;
            newLeaderboard.EntryExpiration = "0";
            this.InitiateCollectionChange<Leaderboard>(
                (ModelContext as LeaderboardsConfiguration).Leaderboards,
                newLeaderboard,
                ModifyCollectionMode.Insert);
        }

        public void RemoveLeaderboard(LeaderboardViewModel targetVM)
        {
            Leaderboard removeTarget = targetVM.ModelContext as Leaderboard;
            // The log entry is written before the removal is started, while the model still holds
            // its Id and Name.
            App.DebugOutput.Append("Leaderboard Deleted. Id: [" + removeTarget.Id + "]. Name: [" + removeTarget.Name + "].");
            this.InitiateCollectionChange<Leaderboard>(
                (ModelContext as LeaderboardsConfiguration).Leaderboards,
                removeTarget,
                ModifyCollectionMode.Remove);
        }

        public void RemoveLeaderboardRange(List<LeaderboardViewModel> targetRange)
        {
            // Sorts the selection into current display order, so the range removal gets the models
            // in collection order whatever the selection order was. List.Sort reorders the
            // caller's list in place.
            targetRange.Sort((left, right) =>
            {
                return this.Leaderboards.IndexOf(left).CompareTo(this.Leaderboards.IndexOf(right));
            });

            List<Leaderboard> leaderboards = new List<Leaderboard>();
            foreach (LeaderboardViewModel leaderboard in targetRange)
            {
                leaderboards.Add(leaderboard.ModelContext as Leaderboard);
            }

            this.InitiateRangeCollectionChange<Leaderboard>(
                (ModelContext as LeaderboardsConfiguration).Leaderboards,
                leaderboards,
                ModifyCollectionMode.Remove);
        }

        /// <summary>
        /// New inputs get the next numeric Id, a matching "NewInput" name and the int data type.
        /// </summary>
        public void AddNewInput()
        {
            Input newInput = new Input();
            newInput.Id = GetNextInputId().ToString();
            newInput.Name = "NewInput" + newInput.Id;
            newInput.DataType = InputDataType.@int.ToString();
            this.InitiateCollectionChange<Input>(
                (ModelContext as LeaderboardsConfiguration).Inputs,
                newInput,
                ModifyCollectionMode.Insert);
        }

        public void RemoveInput(InputViewModel targetVM)
        {
            Input removeTarget = targetVM.ModelContext as Input;
            App.DebugOutput.Append("Input Deleted. Id: [" + removeTarget.Id + "]. Name: [" + removeTarget.Name + "].");
            this.InitiateCollectionChange<Input>(
                (ModelContext as LeaderboardsConfiguration).Inputs,
                removeTarget,
                ModifyCollectionMode.Remove);
        }

        public void AddNewCategory()
        {
            // Categories have no Id; the name suffix from GetNextCategorySuffix keeps default
            // names distinct, for example "NewCategory4".
            Category newCategory = new Category();
            newCategory.Name = "NewCategory" + GetNextCategorySuffix();
            this.InitiateCollectionChange<Category>(
                (ModelContext as LeaderboardsConfiguration).Categories,
                newCategory,
                ModifyCollectionMode.Insert);
        }

        public void RemoveCategory(CategoryViewModel targetVM)
        {
            Category removeTarget = targetVM.ModelContext as Category;
            App.DebugOutput.Append("Category Deleted. Name: [" + removeTarget.Name + "].");
            this.InitiateCollectionChange<Category>(
                (ModelContext as LeaderboardsConfiguration).Categories,
                removeTarget,
                ModifyCollectionMode.Remove);
        }

        public ObservableCollection<InputViewModel> Inputs
        {
            get => m_inputs;
            set
            {
                m_inputs = value;
                NotifyPropertyChanged("Inputs");
            }
        }

        public ObservableCollection<CategoryViewModel> Categories
        {
            get => m_categories;
            set
            {
                m_categories = value;
                NotifyPropertyChanged("Categories");
            }
        }

        public ObservableCollection<LeaderboardViewModel> Leaderboards
        {
            get => m_leaderboards;
            set
            {
                m_leaderboards = value;
                NotifyPropertyChanged("Leaderboards");
            }
        }

        /// <summary>
        /// Collection events are routed by the sender's exact runtime type. Any collection that is
        /// neither the Input nor the Category type is treated as the leaderboard collection. All
        /// other events go to the base class.
        /// </summary>
        public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(CollectionChangedWeakEventManager))
            {
                if (sender.GetType() == typeof(ObservableCollection<Input>))
                {
                    return ProcessCollectionChangedWeakEvent<InputViewModel, Input>(ref m_inputs,
                        sender as ObservableCollection<Input>,
                        e as NotifyCollectionChangedEventArgs,
                        "Inputs");
                }
                else if (sender.GetType() == typeof(ObservableCollection<Category>))
                {
                    return ProcessCollectionChangedWeakEvent<CategoryViewModel, Category>(ref m_categories,
                        sender as ObservableCollection<Category>,
                        e as NotifyCollectionChangedEventArgs,
                        "Categories");
                }
                else
                {
                    return ProcessCollectionChangedWeakEvent<LeaderboardViewModel, Leaderboard>(ref m_leaderboards,
                        sender as ObservableCollection<Leaderboard>,
                        e as NotifyCollectionChangedEventArgs,
                        "Leaderboards");
                }
            }

            return base.ReceiveWeakEvent(managerType, sender, e);
        }

        /// <summary>
        /// True when the clipboard holds a list of leaderboards, inputs or categories.
        /// </summary>
        public bool CanProcessClipboard()
        {
            IDataObject data = Clipboard.GetDataObject();
            if (data.GetDataPresent(typeof(List<Leaderboard>)))
            {
                return true;
            }

            if (data.GetDataPresent(typeof(List<Input>)))
            {
                return true;
            }

            if (data.GetDataPresent(typeof(List<Category>)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Pastes only one kind per call, checked in this order: leaderboards, then categories,
        /// then inputs. Each incoming item is wrapped in a temporary view model only to deep clone
        /// it. The clones are appended after the existing items in clipboard order, and all inserts
        /// go to the undo manager together as one ComplexCommand.
        /// </summary>
        public void ProcessPaste()
        {
            IDataObject data = Clipboard.GetDataObject();
            if (data.GetDataPresent(typeof(List<Leaderboard>)))
            {                
                List<ICommand> leaderboardCommands = new List<ICommand>();
                // Insert positions start at the current count, so pasted items follow the existing
                // ones and keep their clipboard order.
                int index = (ModelContext as LeaderboardsConfiguration).Leaderboards.Count;
                List<Leaderboard> incomingLeaderboards = data.GetData(typeof(List<Leaderboard>)) as List<Leaderboard>;
                int nextId = GetNextLeaderboardId();
                foreach (Leaderboard leaderboard in incomingLeaderboards)
                {
                    LeaderboardViewModel vm = new LeaderboardViewModel(leaderboard, this);
                    Leaderboard newLeaderboard = vm.DeepContextClone() as Leaderboard;

                    // Pasted leaderboards get sequential Ids from the next free Id. For example,
                    // "Main" pasted with next Id 7 becomes Id "7", Name "MainCopy7".
                    newLeaderboard.Id = nextId.ToString();
                    newLeaderboard.Name = newLeaderboard.Name + "Copy" + nextId;
                    nextId++;

                    leaderboardCommands.Add(new ModifyCollectionCommand<Leaderboard>(
                        (ModelContext as LeaderboardsConfiguration).Leaderboards,
                        newLeaderboard,
                        index,
                        ModifyCollectionMode.Insert));

                    ++index;
                }

                App.UndoManager.Do(new ComplexCommand(leaderboardCommands));
            }
            else if (data.GetDataPresent(typeof(List<Category>)))
            {
                List<ICommand> categoryCommands = new List<ICommand>();
                int index = (ModelContext as LeaderboardsConfiguration).Categories.Count;
                List<Category> incomingCategories = data.GetData(typeof(List<Category>)) as List<Category>;
                foreach (Category category in incomingCategories)
                {
                    // Pasted categories keep their names unchanged; only leaderboards and inputs
                    // are renumbered.
                    CategoryViewModel vm = new CategoryViewModel(category, m_parent);
                    Category newCategory = vm.DeepContextClone() as Category;

                    categoryCommands.Add(new ModifyCollectionCommand<Category>(
                        (ModelContext as LeaderboardsConfiguration).Categories,
                        newCategory,
                        index,
                        ModifyCollectionMode.Insert));

                    ++index;
                }

                App.UndoManager.Do(new ComplexCommand(categoryCommands));
            }
            else if (data.GetDataPresent(typeof(List<Input>)))
            {
                List<ICommand> inputCommands = new List<ICommand>();
                int index = (ModelContext as LeaderboardsConfiguration).Inputs.Count;
                List<Input> incomingInputs = data.GetData(typeof(List<Input>)) as List<Input>;
                int nextId = GetNextInputId();
                foreach (Input input in incomingInputs)
                {
                    InputViewModel vm = new InputViewModel(input, m_parent);
                    Input newInput = vm.DeepContextClone() as Input;

                    // Same renumbering as for leaderboards: input "Score" with next Id 3 becomes
                    // Id "3", Name "ScoreCopy3".
                    newInput.Id = nextId.ToString();
                    newInput.Name = newInput.Name + "Copy" + nextId;
                    nextId++;

                    inputCommands.Add(new ModifyCollectionCommand<Input>(
                        (ModelContext as LeaderboardsConfiguration).Inputs,
                        newInput,
                        index,
                        ModifyCollectionMode.Insert));

                    ++index;
                }

                App.UndoManager.Do(new ComplexCommand(inputCommands));
            }
        }
    }
}
