/*
 * Intervals at which a leaderboard can reset, including Never.
 */
namespace GameConfig.ViewModel
{
    public enum LeaderboardResetType
    {
        Never,
        Weekly,
        Biweekly,
        Monthly,
        Bimonthly,
        Annually,
    }
}
