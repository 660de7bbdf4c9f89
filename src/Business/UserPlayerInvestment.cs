namespace EVL.Business {
    /// <summary>
    /// The player's holding of one stock or resource. UserService sets PlayerInvestment when it
    /// loads or creates the object.
    /// </summary>
    public class UserPlayerInvestment {
        public int UserPlayerInvestmentId { get; set; }
        public int InvestmentId { get; set; }
        public int ShareCount { get; set; }
        public float BuyPrice { get; set; }
        public float CurrentPrice { get; set; }
        public float ChartPrice1 { get; set; }
        public float ChartPrice2 { get; set; }
        public float ChartPrice3 { get; set; }
        public float ChartPrice4 { get; set; }
        public int RemainRefreshTime { get; set; }
        public int CurrentPattern { get; set; }
        public int RemainPatternCount { get; set; }
        public bool Unlocked { get; set; }
        public int NewsId { get; set; }

        public PlayerInvestment PlayerInvestment { get; set; }
    }
}
