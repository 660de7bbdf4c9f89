using System.Collections.Generic;
using System.Linq;
using Melsatra;

namespace EVL.Business {
    /// <summary>
    /// A player skill and its level. UserService sets PlayerSkill and PlayerSkillUpgradeList (every
    /// upgrade of every skill) when it loads or creates the object.
    /// </summary>
    public class UserPlayerSkill : ObservableObject {
        private int _level;

        public int PlayerSkillId { get; set; }
        public int Level { get { return _level; } set { SetProperty(ref _level, value); } }
        public string ActionType { get; set; }
        public int ActionRemainTime { get; set; }

        public PlayerSkill PlayerSkill { get; set; }
        public List<PlayerSkillUpgrade> PlayerSkillUpgradeList { get; set; }

        /// <summary>
        /// The upgrade of the current level; null at level 0, which has none.
        /// </summary>
        public PlayerSkillUpgrade CurrentPlayerSkillUpgrade {
            get { return PlayerSkillUpgradeList.FirstOrDefault(x => x.PlayerSkillId == PlayerSkillId && x.Level == Level); }
        }

        /// <summary>
        /// The upgrade to the level above; null at the top level.
        /// </summary>
        public PlayerSkillUpgrade NextPlayerSkillUpgrade {
            get { return PlayerSkillUpgradeList.FirstOrDefault(x => x.PlayerSkillId == PlayerSkillId && x.Level == Level + 1); }
        }
    }
}
