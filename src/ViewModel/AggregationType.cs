/*
 * Kinds of aggregation; new column models from ColumnViewModel default to Last.
 */
namespace GameConfig.ViewModel
{
    public enum AggregationType
    {
        Min,
        Max,
        Sum,
        Last,
        Ratio,
    }
}
