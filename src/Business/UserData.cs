/*
 * Holds the player's currencies and countdown timers, read and written through UserDataDao, which
 * copies every stored field both ways by UserId. Only UserGem assigns through SetProperty;
 * UserCoin, UserIntel and the other fields are plain setters.
 */
using System;
using Melsatra;

namespace EVL.Business {
    /// <summary>
    /// The player's currencies and timers. The tap counters and FightingHenchman live only while
    /// the game runs and are not stored.
    /// </summary>
    public class UserData : ObservableObject {
        private long _userGem;

        public int UserId { get; set; }
        public long UserCoin { get; set; }
        public long UserGem { get { return _userGem; } set { SetProperty(ref _userGem, value); } }
        public long UserIntel { get; set; }
        public long UserPhaseToken { get; set; }
        public bool Inited { get; set; }
        public DateTime LaunchTime { get; set; }
        public string LaunchVersion { get; set; }
        public float GameTime { get; set; }
        public DateTime SignOutTime { get; set; }
        public int StartMissionRemainTime { get; set; }
        public int FinishMissionRemainTime { get; set; }
        public int NewsRemainTime { get; set; }
        public int HenchmanSleepRemainTime { get; set; }
        public int AdsGemRemainTime { get; set; }
        public int OfflineVaultCoin { get; set; }
        public int GemGachaRank4Count { get; set; }
        public int EventGachaDuplicateCount { get; set; }

        /// <summary>
        /// Neither UserDataDao map copies the four tap counters or FightingHenchman, so after
        /// GetAll they read 0 and null until game code sets them.
        /// </summary>
        public int CurrentGemTapCount { get; set; }
        public int RewardGemTapCount { get; set; }
        public int CurrentIntelTapCount { get; set; }
        public int RewardIntelTapCount { get; set; }
        public UserHenchman FightingHenchman { get; set; }
    }
}
