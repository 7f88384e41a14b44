using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.Serialization;
using GameConfig.ViewModel;
using GameConfig.ViewModel.ConstraintEnforcement;
using GameConfig.ViewModel.Core;
using Xunit;

namespace GameConfig.Tests
{
    /// <summary>
    /// The constraints' checks over a leaderboard's columns. Under Mono the view model constructors
    /// cannot run (the weak event managers throw), so the view models are made without them and
    /// given only the fields the checks read. Setting a constraint's Message needs WPF, so only
    /// checks that set none can run here.
    /// </summary>
    public class ConstraintTests
    {
        private readonly LeaderboardViewModel board = Make<LeaderboardViewModel>(null);

        public ConstraintTests()
        {
            Reflect.Set(board, "m_columns", new ObservableCollection<ColumnViewModel>());
        }

        /// <summary>
        /// A's ratio reads B, B's reads C and C's reads B, so A is not in the cycle. The column the
        /// constraint is made for has no aggregation, so its constructor checks nothing, and the
        /// input walk is run on its own.
        /// </summary>
        [Fact]
        public void RatioInputs_CycleAmongOtherColumns_WalkEndsAndFindsOnlyThatCycle()
        {
            ColumnViewModel a = AddColumn("A", AggregationType.Ratio, "B", "B");
            ColumnViewModel b = AddColumn("B", AggregationType.Ratio, "C", "C");
            AddColumn("C", AggregationType.Ratio, "B", "B");
            ColumnViewModel plain = Make<ColumnViewModel>(board);

            string first = string.Empty;
            Assert.False(new ColumnInputAcyclicConstraint(plain).DetectViolations_Aux(a, ref first));
            first = string.Empty;
            Assert.True(new ColumnInputAcyclicConstraint(plain).DetectViolations_Aux(b, ref first));
        }

        private ColumnViewModel AddColumn(string id, AggregationType type, params string[] inputIds)
        {
            ColumnViewModel column = Make<ColumnViewModel>(board);
            Reflect.Set(column, "m_id", id);
            AggregationViewModel aggregation = Make<AggregationViewModel>(column);
            Reflect.Set(aggregation, "m_type", type);
            ObservableCollection<ColumnInputViewModel> inputs = new ObservableCollection<ColumnInputViewModel>();
            foreach (string inputId in inputIds)
            {
                ColumnInputViewModel input = Make<ColumnInputViewModel>(aggregation);
                Reflect.Set(input, "m_columnId", inputId);
                inputs.Add(input);
            }
            Reflect.Set(aggregation, "m_columnInput", inputs);
            column.Aggregation = aggregation;
            board.Columns.Add(column);
            return column;
        }

        private static T Make<T>(ViewModelBase parent) where T : ViewModelBase
        {
            T vm = (T)FormatterServices.GetUninitializedObject(typeof(T));
            vm.Parent = parent;
            typeof(ViewModelBase).GetField("m_climber", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(vm, new ViewModelClimber(vm));
            return vm;
        }
    }
}
