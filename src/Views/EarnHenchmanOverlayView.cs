using EVL.Business;

namespace EVL.Views
{
    /// <summary>
    /// The henchman gained from a server mail, shown over the mail list.
    /// </summary>
    public class EarnHenchmanOverlayView : EarnHenchmanPanelView
    {
        /// <summary>
        /// A skill name is given only when the henchman was owned already and its skill rose.
        /// </summary>
        public void Init(UserHenchman userHenchman, string skillName, int skillLevel)
        {
            Init(userHenchman, !string.IsNullOrEmpty(skillName), skillName, skillLevel);
        }
    }
}
