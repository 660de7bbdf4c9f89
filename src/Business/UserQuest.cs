/*
 * Mirrors the four columns of DB.UserQuest, whose key QuestId allows one row per quest.
 */
namespace EVL.Business {
    public class UserQuest {
        public int QuestId { get; set; }
        public int HenchmanId { get; set; }
        public string ActionType { get; set; }
        public int ActionRemainTime { get; set; }
    }
}
