
/*
 * Collects achievement and leaderboard identifiers as public string constants in one static class,
 * so other code can refer to each by a field name rather than repeating the literal. The class has
 * no state and no methods.
 */
namespace LanroZo
{
    public static class GooglePlayGames
    {
        /// <summary>
        /// Because these are const fields, C# copies each value into any assembly that uses it at
        /// compile time, so after changing a value every such assembly must be rebuilt to pick up
        /// the new string.
        /// </summary>
        public const string achievement_3 = "YOUR_ACHIEVEMENT_3_ID";
        public const string achievement_4 = "YOUR_ACHIEVEMENT_4_ID";
        public const string leaderboard_power = "YOUR_LEADERBOARD_POWER_ID";
        public const string leaderboard_user_level = "YOUR_LEADERBOARD_USER_LEVEL_ID";
        public const string achievement_4_6 = "YOUR_ACHIEVEMENT_4_6_ID";
        public const string achievement_4_5 = "YOUR_ACHIEVEMENT_4_5_ID";
        public const string achievement_4_4 = "YOUR_ACHIEVEMENT_4_4_ID";
        public const string achievement_4_3 = "YOUR_ACHIEVEMENT_4_3_ID";
        public const string achievement_4_2 = "YOUR_ACHIEVEMENT_4_2_ID";
        public const string achievement_3_2 = "YOUR_ACHIEVEMENT_3_2_ID";
        public const string achievement_2_2 = "YOUR_ACHIEVEMENT_2_2_ID";
        public const string achievement_1_2 = "YOUR_ACHIEVEMENT_1_2_ID";
        public const string achievement_1_3 = "YOUR_ACHIEVEMENT_1_3_ID";
        public const string achievement_1_4 = "YOUR_ACHIEVEMENT_1_4_ID";
        public const string achievement_1_5 = "YOUR_ACHIEVEMENT_1_5_ID";
        public const string achievement_1_6 = "YOUR_ACHIEVEMENT_1_6_ID";
        public const string achievement_3_3 = "YOUR_ACHIEVEMENT_3_3_ID";
        public const string achievement_3_4 = "YOUR_ACHIEVEMENT_3_4_ID";
        public const string achievement_3_5 = "YOUR_ACHIEVEMENT_3_5_ID";
        public const string achievement_3_6 = "YOUR_ACHIEVEMENT_3_6_ID";
        public const string achievement_2_3 = "YOUR_ACHIEVEMENT_2_3_ID";
        public const string achievement_2_4 = "YOUR_ACHIEVEMENT_2_4_ID";
        public const string achievement_2_5 = "YOUR_ACHIEVEMENT_2_5_ID";
        public const string achievement_2_6 = "YOUR_ACHIEVEMENT_2_6_ID";
        /// <summary>
        /// Each field name is paired with its value by hand, so renaming a field leaves the
        /// identifier it holds unchanged.
        /// </summary>
        public const string achievement_1 = "YOUR_ACHIEVEMENT_1_ID";
        public const string achievement_2 = "YOUR_ACHIEVEMENT_2_ID";
    }
}
