namespace EVL.Business {
    /// <summary>
    /// The visiting salesman. Paused holds his visit while his panel is open; it is not stored.
    /// </summary>
    public class UserSalesman {
        public int UserSalesmanId { get; set; }
        public int DecorationId { get; set; }
        public string ActionType { get; set; }
        public int ActionRemainTime { get; set; }
        public float Discount { get; set; }

        public bool Paused { get; set; }
    }
}
