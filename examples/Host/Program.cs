using System;
using System.IO;
using EVL;
using EVL.Services;
using Melsatra.MailService;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Does what the Unity player does for the game: loads the scene, runs frames and passes the
    /// player's commands (see Commands) from a file or standard input.
    /// Options: --save DIR (the save and settings), --mailbox FILE (the mail server's mailbox),
    /// --cloud DIR (the cloud save folder), --cheat (debug buttons), --lang EN|zhTW|zhCN (the
    /// device's language).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string commandFile = null;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--save": Application.persistentDataPath = Path.GetFullPath(args[++i]); break;
                    case "--mailbox": MailService.MailboxPath = Path.GetFullPath(args[++i]); break;
                    case "--cloud": CloudService.CloudDirectory = Path.GetFullPath(args[++i]); break;
                    case "--cheat": EVLApplicationDetails.CurrentDetails.EnableCheat = true; break;
                    case "--lang":
                        var lang = args[++i];
                        Application.systemLanguage = lang == "zhTW" ? SystemLanguage.ChineseTraditional : lang == "zhCN" ? SystemLanguage.ChineseSimplified : SystemLanguage.English;
                        break;
                    default: commandFile = args[i]; break;
                }
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            PlayerPrefs.FilePath = Path.Combine(Application.persistentDataPath, "prefs.json");
            Scene.Start();
            var input = commandFile != null ? new StreamReader(commandFile) : Console.In;
            string line;
            while ((line = input.ReadLine()) != null)
            {
                Commands.Run(line, Console.Out);
            }
            EngineLoop.Broadcast("OnApplicationQuit");
        }
    }
}
