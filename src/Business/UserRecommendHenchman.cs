namespace EVL.Business {
    /// <summary>
    /// The visiting henchman for hire. Paused holds the visit while its panel is open; it is not
    /// stored.
    /// </summary>
    public class UserRecommendHenchman {
        public int UserRecommendHenchmanId { get; set; }
        public int HenchmanId { get; set; }
        public string ActionType { get; set; }
        public int ActionRemainTime { get; set; }

        public bool Paused { get; set; }
    }
}
