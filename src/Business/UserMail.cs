namespace EVL.Business {
    /// <summary>
    /// The current mail. UserService sets Mail when it loads or creates the object.
    /// </summary>
    public class UserMail {
        public int UserMailId { get; set; }
        public int MailId { get; set; }
        public long Amount { get; set; }
        public string ActionType { get; set; }
        public int ActionRemainTime { get; set; }
        public bool AdsWatched { get; set; }

        public Mail Mail { get; set; }
    }
}
