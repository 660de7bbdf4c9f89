namespace EVL.Business {
    /// <summary>
    /// The player. TriggerPopGem and TriggerPopIntel are set to 1 when a tap earns a gem or intel
    /// and are not stored.
    /// </summary>
    public class UserPlayer {
        public int UserPlayerId { get; set; }
        public string PlayerName { get; set; }
        public int PlayerCharacterId { get; set; }
        public string ActionType { get; set; }
        public int ActionRemainTime { get; set; }

        public int TriggerPopGem { get; set; }
        public int TriggerPopIntel { get; set; }
    }
}
