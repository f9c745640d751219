/// <summary>
/// Holds thirty compile-time string identifiers: twenty-four named for achievements and six named
/// for leaderboards (large, small, medium, special, race and quest). Callers can refer to an entry
/// through a constant instead of repeating a string literal. The achievement names include the
/// powers of two from 16 to 2048 alongside named milestones. Every member is a const, so its value
/// is inlined into each use at compile time, and any code that reads a changed value must be
/// recompiled. The class is static, holds no state and has no behavior, and the order of the
/// entries carries no meaning.
/// </summary>
public static class GPGSIds {
	public const string achievement_1024 = "ACHIEVEMENT_1024_ID";
	public const string achievement_back_to_nothing = "ACHIEVEMENT_BACK_TO_NOTHING_ID";
	public const string achievement_star = "ACHIEVEMENT_STAR_ID";
	public const string achievement_256 = "ACHIEVEMENT_256_ID";
	public const string achievement_last_star = "ACHIEVEMENT_LAST_STAR_ID";
	public const string achievement_remover = "ACHIEVEMENT_REMOVER_ID";
	public const string achievement_fourth_star = "ACHIEVEMENT_FOURTH_STAR_ID";
	public const string achievement_16 = "ACHIEVEMENT_16_ID";
	public const string achievement_the_void = "ACHIEVEMENT_THE_VOID_ID";
	public const string achievement_apprentice = "ACHIEVEMENT_APPRENTICE_ID";
	public const string achievement_the_star = "ACHIEVEMENT_THE_STAR_ID";
	public const string achievement_the_bright = "ACHIEVEMENT_THE_BRIGHT_ID";
	public const string leaderboard_large = "LEADERBOARD_LARGE_ID";
	public const string leaderboard_small = "LEADERBOARD_SMALL_ID";
	public const string achievement_second_star = "ACHIEVEMENT_SECOND_STAR_ID";
	public const string achievement_link = "ACHIEVEMENT_LINK_ID";
	public const string achievement_deity = "ACHIEVEMENT_DEITY_ID";
	public const string achievement_512 = "ACHIEVEMENT_512_ID";
	public const string achievement_64 = "ACHIEVEMENT_64_ID";
	public const string achievement_third_star = "ACHIEVEMENT_THIRD_STAR_ID";
	public const string achievement_epic_link = "ACHIEVEMENT_EPIC_LINK_ID";
	public const string achievement_128 = "ACHIEVEMENT_128_ID";
	public const string achievement_32 = "ACHIEVEMENT_32_ID";
	public const string leaderboard_medium = "LEADERBOARD_MEDIUM_ID";
	public const string achievement_master = "ACHIEVEMENT_MASTER_ID";
	public const string achievement_the_dark = "ACHIEVEMENT_THE_DARK_ID";
	public const string leaderboard_special = "LEADERBOARD_SPECIAL_ID";
	public const string leaderboard_race = "LEADERBOARD_RACE_ID";
	public const string achievement_2048 = "ACHIEVEMENT_2048_ID";
	public const string leaderboard_quest = "LEADERBOARD_QUEST_ID";
}
