using System.Collections.Generic;
using System.Linq;
using Melsatra;

namespace EVL.Business {
    /// <summary>
    /// The player's progress in one achievement type. UserService sets AchievementList (every
    /// achievement row) when it loads or creates the object.
    /// </summary>
    public class UserAchievement : ObservableObject {
        private int _rating;
        private long _amount;

        public int UserAchievementId { get; set; }
        public string AchievementType { get; set; }
        public int Rating { get { return _rating; } set { SetProperty(ref _rating, value); } }
        public long Amount { get { return _amount; } set { SetProperty(ref _amount, value); } }

        public List<Achievement> AchievementList { get; set; }

        /// <summary>
        /// The row of this type one rating above the player's; at the top rating, the top row,
        /// whose Rating then equals the player's.
        /// </summary>
        public Achievement Achievement {
            get {
                var achievements = AchievementList.Where(x => x.AchievementType == AchievementType).OrderBy(x => x.Rating).ToList();
                return achievements.FirstOrDefault(x => x.Rating > Rating) ?? achievements.Last();
            }
        }
    }
}
