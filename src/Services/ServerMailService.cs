using System;
using System.Collections.Generic;
using Melsatra.MailService;

namespace EVL.Services
{
    /// <summary>
    /// The game's side of the mail server: the server mail panel lists the player's mails through it.
    /// </summary>
    public class ServerMailService
    {
        /// <summary>
        /// The panel asks for a fresh list (false); the server is asked on every call either way.
        /// </summary>
        public void GetMailList(Action<List<MailInfo>> callback, bool useCache)
        {
            MailService.Instance.GetMailList(callback);
        }
    }
}
