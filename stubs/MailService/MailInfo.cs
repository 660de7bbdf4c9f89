// Stands in for the mail server's mail record, as read from the mailbox file.
using System.Collections.Generic;

namespace Melsatra.MailService
{
    public class MailInfo
    {
        public long MailId { get; set; }

        public string Message { get; set; }

        public List<MailRewardInfo> RewardList { get; set; } = new List<MailRewardInfo>();
    }
}
