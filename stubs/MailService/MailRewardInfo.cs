// Stands in for the mail server's reward record: a type ("coin", "gem", "learning", "token",
// "trader" ...) and its value.
namespace Melsatra.MailService
{
    public class MailRewardInfo
    {
        public string RewardType { get; set; }

        public long RewardValue { get; set; }
    }
}
