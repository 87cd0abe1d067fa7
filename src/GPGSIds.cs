/// <summary>
/// Holds seven string constants, five for achievements and two for leaderboards, so that callers
/// refer to each identifier by a named field.
/// </summary>
public static class GPGSIds
{
    public const string achievement_master_survivalist = "ACHIEVEMENT_MASTER_SURVIVALIST_ID";
    public const string leaderboard_survival_highscore = "LEADERBOARD_SURVIVAL_HIGHSCORE_ID";
    public const string achievement_master_longwalker = "ACHIEVEMENT_MASTER_LONGWALKER_ID";
    public const string achievement_longwalker = "ACHIEVEMENT_LONGWALKER_ID";
    public const string achievement_puzzle_solver = "ACHIEVEMENT_PUZZLE_SOLVER_ID";
    public const string leaderboard_endless_highscore = "LEADERBOARD_ENDLESS_HIGHSCORE_ID";
    public const string achievement_survivalist = "ACHIEVEMENT_SURVIVALIST_ID";
}
