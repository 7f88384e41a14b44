/*
 * Severity a constraint can report, listed from Valid up to Error.
 */
namespace GameConfig.ViewModel.ConstraintEnforcement
{
    public enum ConstraintState
    {
        Valid,
        Info,
        Warning,
        Error
    }
}
