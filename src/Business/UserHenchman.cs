using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra;

namespace EVL.Business {
    /// <summary>
    /// A henchman of the save, owned or not. UserService sets Henchman, HenchmanSkill (null when the
    /// henchman has none) and the two lists (every skill level, every upgrade) when it loads or
    /// creates the object; HenchmanSkillLevel and NextHenchmanUpgrade are looked up in them by the
    /// current levels. CombatDamage and IsCriticalDamage hold the last hit this henchman dealt.
    /// </summary>
    public class UserHenchman : ObservableObject {
        private int _level;
        private int _actionRemainTime;
        private string _actionType;
        private int _currentHealth;

        public int HenchmanId { get; set; }
        public int Level { get { return _level; } set { SetProperty(ref _level, value); } }
        public int SkillLevel { get; set; }
        public int EarnCoinRemainTime { get; set; }
        public int EarnIntelRemainTime { get; set; }
        public int EarnGemRemainTime { get; set; }
        public int ActionRemainTime { get { return _actionRemainTime; } set { SetProperty(ref _actionRemainTime, value); } }
        public string ActionType { get { return _actionType; } set { SetProperty(ref _actionType, value); } }
        public int CurrentHealth { get { return _currentHealth; } set { SetProperty(ref _currentHealth, value); } }
        public int TotalHealth { get; set; }
        public bool IsOwned { get; set; }
        public bool IsNew { get; set; }

        public Henchman Henchman { get; set; }
        public HenchmanSkill HenchmanSkill { get; set; }
        public List<HenchmanSkillLevel> HenchmanSkillLevelList { get; set; }
        public List<HenchmanUpgrade> HenchmanUpgradeList { get; set; }
        public int CombatDamage { get; set; }
        public bool IsCriticalDamage { get; set; }

        public HenchmanSkillLevel HenchmanSkillLevel {
            get { return HenchmanSkillLevelList.FirstOrDefault(x => x.HenchmanId == HenchmanId && x.Level == SkillLevel); }
        }

        /// <summary>
        /// The upgrade of this henchman's growth type to the level above; null at the top level.
        /// </summary>
        public HenchmanUpgrade NextHenchmanUpgrade {
            get { return HenchmanUpgradeList.FirstOrDefault(x => x.GrowthType == Henchman.GrowthType && x.Level == Level + 1); }
        }

        /// <summary>
        /// A henchman that is disabled, wounded, fighting or on a quest keeps its spot.
        /// </summary>
        public bool CanSwitch {
            get { return ActionType != "Disabled" && ActionType != "Wounded" && ActionType != "Fight" && !ActionType.Contains("Quest"); }
        }

        public bool IsAvailable {
            get { return IsOwned && CanSwitch; }
        }

        /// <summary>
        /// Higher rank first, then higher level, then lower id.
        /// </summary>
        public static Comparison<UserHenchman> DescendingSort() {
            return (x, y) => x.Henchman.Rank != y.Henchman.Rank ? y.Henchman.Rank.CompareTo(x.Henchman.Rank)
                : x.Level != y.Level ? y.Level.CompareTo(x.Level) : x.HenchmanId.CompareTo(y.HenchmanId);
        }
    }
}
