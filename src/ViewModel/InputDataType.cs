/*
 * Member names are the C# keywords int, long and double, escaped with @.
 */
namespace GameConfig.ViewModel
{
    public enum InputDataType
    {
        @int,
        @long,
        @double
    }
}
