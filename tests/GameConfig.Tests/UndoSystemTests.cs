using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.Serialization;
using GameConfig.Model;
using GameConfig.UndoSystem;
using GameConfig.ViewModel;
using GameConfig.ViewModel.ConstraintEnforcement;
using GameConfig.ViewModel.ConstraintResolution;
using GameConfig.ViewModel.Core;
using Xunit;

namespace GameConfig.Tests
{
    /// <summary>
    /// The undo system as the editor drives it: view models hand commands that write the model to
    /// App.UndoManager, and the model's PropertyChanged tells the view models what changed.
    /// </summary>
    public class UndoSystemTests
    {
        [Fact]
        public void PropertyEdit_DoUndoRedo_WritesModelAndNotifiesByName()
        {
            UndoManager undo = new UndoManager();
            Leaderboard model = new Leaderboard { Name = "Old" };
            List<string> changed = new List<string>();
            model.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // What LeaderboardViewModel.Name's setter records.
            undo.Do(new TargetSetPropertyCommand<Leaderboard, string>(model, "New", "Old", "Name"));
            Assert.Equal("New", model.Name);
            Assert.True(undo.UserShouldSave);
            Assert.True(undo.CanUndo);

            undo.Undo();
            Assert.Equal("Old", model.Name);
            Assert.False(undo.UserShouldSave);
            Assert.False(undo.CanUndo);
            Assert.True(undo.CanRedo);

            undo.Redo();
            Assert.Equal("New", model.Name);
            Assert.True(undo.UserShouldSave);
            Assert.False(undo.CanRedo);

            // The view models mirror the model by these names.
            Assert.Equal(new[] { "Name", "Name", "Name" }, changed);
        }

        [Fact]
        public void UserShouldSave_FollowsTheSavedPoint()
        {
            UndoManager undo = new UndoManager();
            Input model = new Input { Id = "1" };

            undo.Do(new TargetSetPropertyCommand<Input, string>(model, "2", "1", "Id"));
            undo.Do(new TargetSetPropertyCommand<Input, string>(model, "3", "2", "Id"));
            // ProjectManager.Save and SaveAs call this after writing the file.
            undo.NotifyProjectSaved();
            Assert.False(undo.UserShouldSave);
            Assert.True(undo.CanUndo);

            undo.Undo();
            Assert.Equal("2", model.Id);
            Assert.True(undo.UserShouldSave);

            undo.Redo();
            Assert.Equal("3", model.Id);
            Assert.False(undo.UserShouldSave);

            // A different edit made after undoing past the save leaves the saved text behind.
            undo.Undo();
            undo.Do(new TargetSetPropertyCommand<Input, string>(model, "4", "2", "Id"));
            Assert.True(undo.UserShouldSave);
            undo.Undo();
            Assert.True(undo.UserShouldSave);
        }

        [Fact]
        public void ModifyCollectionCommand_InsertRemoveMove_AndTheirInverse()
        {
            Column a = new Column { Id = "a" };
            Column b = new Column { Id = "b" };
            Column c = new Column { Id = "c" };
            ObservableCollection<Column> columns = new ObservableCollection<Column> { a, b };

            // Insert at the end, as AddNewColumn does.
            ModifyCollectionCommand<Column> insert = new ModifyCollectionCommand<Column>(columns, c, columns.Count, ModifyCollectionMode.Insert);
            insert.Execute();
            Assert.Equal(new[] { a, b, c }, columns);
            insert.Inverse();
            Assert.Equal(new[] { a, b }, columns);

            // Remove records the item's index, so its inverse puts it back in place.
            ModifyCollectionCommand<Column> remove = new ModifyCollectionCommand<Column>(columns, a, columns.IndexOf(a), ModifyCollectionMode.Remove);
            remove.Execute();
            Assert.Equal(new[] { b }, columns);
            remove.Inverse();
            Assert.Equal(new[] { a, b }, columns);

            // Moves take index -1, as MoveColumnUp and MoveColumnDown pass.
            ModifyCollectionCommand<Column> moveUp = new ModifyCollectionCommand<Column>(columns, b, -1, ModifyCollectionMode.MoveUp);
            moveUp.Execute();
            Assert.Equal(new[] { b, a }, columns);
            moveUp.Inverse();
            Assert.Equal(new[] { a, b }, columns);

            ModifyCollectionCommand<Column> moveDown = new ModifyCollectionCommand<Column>(columns, a, -1, ModifyCollectionMode.MoveDown);
            moveDown.Execute();
            Assert.Equal(new[] { b, a }, columns);
            moveDown.Inverse();
            Assert.Equal(new[] { a, b }, columns);
        }

        [Fact]
        public void ComplexCommand_UndoesTheWholeBatchInOneStep()
        {
            UndoManager undo = new UndoManager();
            GameInput gameInput = new GameInput { InputId = "1" };
            Aggregation model = new Aggregation { Type = "Last", GameInput = gameInput };
            ObservableCollection<ColumnInput> ratioInputs = new ObservableCollection<ColumnInput>
            {
                new ColumnInput { Ordinal = "0" },
                new ColumnInput { Ordinal = "1" }
            };

            // The batch AggregationViewModel records when a column is switched to Ratio.
            undo.Do(new ComplexCommand(new List<ICommand>
            {
                new TargetSetPropertyCommand<Aggregation, ObservableCollection<ColumnInput>>(model, ratioInputs, null, "ColumnInput"),
                new TargetSetPropertyCommand<Aggregation, GameInput>(model, null, gameInput, "GameInput"),
                new TargetSetPropertyCommand<Aggregation, string>(model, "Ratio", "Last", "Type")
            }));
            Assert.Equal("Ratio", model.Type);
            Assert.Same(ratioInputs, model.ColumnInput);
            Assert.Null(model.GameInput);

            undo.Undo();
            Assert.Equal("Last", model.Type);
            Assert.Null(model.ColumnInput);
            Assert.Same(gameInput, model.GameInput);
            Assert.False(undo.CanUndo);
            Assert.False(undo.UserShouldSave);

            undo.Redo();
            Assert.Equal("Ratio", model.Type);
            Assert.Same(ratioInputs, model.ColumnInput);
        }

        /// <summary>
        /// Under Mono the view model constructors cannot run (the weak event managers throw), so
        /// the view model is made without its constructor and the model's event is handed to
        /// ReceiveWeakEvent the way PropertyChangedWeakEventManager does in the editor. Undoing
        /// the first ranking column choice sets the model back to an empty list.
        /// </summary>
        [Fact]
        public void RankingColumnChoice_Undo_RebuildsTheRankingColumnViewModels()
        {
            UndoManager undo = new UndoManager();
            Leaderboard model = LeaderboardViewModel.ConstructModelContext();
            LeaderboardViewModel vm = (LeaderboardViewModel)FormatterServices.GetUninitializedObject(typeof(LeaderboardViewModel));
            vm.ModelContext = model;
            typeof(ViewModelBase).GetField("m_status", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(vm, new ViewModelStatus());
            Reflect.Set(vm, "m_columns", new ObservableCollection<ColumnViewModel>());
            Reflect.Set(vm, "m_categoryPermutations", new ObservableCollection<CategoryPermutationViewModel>());
            ColumnInputViewModel shown = (ColumnInputViewModel)FormatterServices.GetUninitializedObject(typeof(ColumnInputViewModel));
            Reflect.Set(vm, "m_rankingColumns", new ObservableCollection<ColumnInputViewModel> { shown });

            // What the RankingColumns setter records when the first ranking column is chosen.
            ObservableCollection<ColumnInput> chosen = new ObservableCollection<ColumnInput> { new ColumnInput { ColumnId = "5", Ordinal = "0" } };
            undo.Do(new TargetSetPropertyCommand<Leaderboard, ObservableCollection<ColumnInput>>(model, chosen, model.RankingColumns, "RankingColumns"));

            model.PropertyChanged += (s, e) => vm.ReceiveWeakEvent(typeof(PropertyChangedWeakEventManager), s, e);
            undo.Undo();

            Assert.Empty(model.RankingColumns);
            Assert.Empty(vm.RankingColumns);
        }

        [Fact]
        public void ObservableDictionary_IndexerSet_RaisesCollectionChanged()
        {
            ObservableDictionary<string, string> dictionary = new ObservableDictionary<string, string>();
            int raised = 0;
            dictionary.CollectionChanged += (s, e) => raised++;

            dictionary["a"] = "1";
            dictionary["a"] = "2";

            Assert.Equal(2, raised);
        }

        /// <summary>
        /// The resolution window binds its text box to NewText.
        /// </summary>
        [Fact]
        public void CategoryPermutationExistenceResolution_NotifiesNewText()
        {
            CategoryPermutationViewModel vm = (CategoryPermutationViewModel)FormatterServices.GetUninitializedObject(typeof(CategoryPermutationViewModel));
            vm.ModelContext = new CategoryPermutation { Value = "A,Missing" };
            CategoryPermutationCategoryExistenceResolution resolution = new CategoryPermutationCategoryExistenceResolution(vm);
            List<string> changed = new List<string>();
            resolution.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            resolution.NewText = "A";

            Assert.Equal(new[] { "NewText" }, changed);
        }
    }
}
