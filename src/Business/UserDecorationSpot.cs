/*
 * UserDecorationSpotDao fills this plain holder field for field from its row and never saves it
 * back.
 */
namespace EVL.Business {
    public class UserDecorationSpot {
        public int UserDecorationSpotId { get; set; }
        public int DecorationId { get; set; }
        public string DecorationType { get; set; }
        public bool Show { get; set; }
        public int EarnCurrencyRemainTime { get; set; }
    }
}
