/*
 * Mirrors DB.UserStats column for column, keyed by the auto-assigned UserStatsId.
 */
namespace EVL.Business {
    public class UserStats {
        public int UserStatsId { get; set; }
        public bool Paid { get; set; }
        public long MaxPlayerInvestmentProfit { get; set; }
        public long AchievementGems { get; set; }
    }
}
