// Stands in for the game's mail server: the mailbox is a JSON file (a list of MailInfo) named by
// MailboxPath (the host's --mailbox option).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Melsatra.MailService
{
    public class MailService
    {
        public static readonly MailService Instance = new MailService();

        public static string MailboxPath;

        public void GetMailList(Action<List<MailInfo>> callback)
        {
            callback(ReadMailbox());
        }

        /// <summary>
        /// Calls back with the removed mail, or null when the mailbox holds no mail of that id.
        /// </summary>
        public void RemoveMail(long mailId, Action<MailInfo> callback)
        {
            var mailList = ReadMailbox();
            var mailInfo = mailList.Find(x => x.MailId == mailId);
            if (mailInfo != null) {
                mailList.Remove(mailInfo);
                File.WriteAllText(MailboxPath, JsonSerializer.Serialize(mailList));
            }
            callback(mailInfo);
        }

        private List<MailInfo> ReadMailbox()
        {
            if (MailboxPath == null || !File.Exists(MailboxPath)) {
                return new List<MailInfo>();
            }
            return JsonSerializer.Deserialize<List<MailInfo>>(File.ReadAllText(MailboxPath));
        }
    }
}
