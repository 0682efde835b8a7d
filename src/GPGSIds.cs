/// <summary>
/// Holds string constants naming one leaderboard per role and the achievement identifiers, kept in
/// one static class so callers share the same spelling; as const fields their values are copied
/// into calling code when compiled.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_string = "LEADERBOARD_STRING_ID_PLACEHOLDER";
    public const string achievement_bonus_harvester = "ACHIEVEMENT_BONUS_HARVESTER_ID_PLACEHOLDER";
    public const string achievement_diamond_tycoon = "ACHIEVEMENT_DIAMOND_TYCOON_ID_PLACEHOLDER";
    public const string achievement_novice = "ACHIEVEMENT_NOVICE_ID_PLACEHOLDER";
    public const string achievement_peak_speed = "ACHIEVEMENT_PEAK_SPEED_ID_PLACEHOLDER";
    public const string achievement_famous_car_collector = "ACHIEVEMENT_FAMOUS_CAR_COLLECTOR_ID_PLACEHOLDER";
    public const string leaderboard_achivement = "LEADERBOARD_ACHIVEMENT_ID_PLACEHOLDER";
}
