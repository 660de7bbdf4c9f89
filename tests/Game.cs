using System;
using System.IO;
using EVL.Managers;
using EVL.Services;
using Melsatra;
using Microsoft.Data.Sqlite;
using SQLite4Unity3d;
using UnityEngine;

namespace EVL.Tests {
    /// <summary>
    /// Plays the game in the host's scene: a save folder, made beforehand with a state when a test
    /// needs one, a start through ProjectRoot, and the host's commands.
    /// </summary>
    public static class Game {
        /// <summary>
        /// A new save folder whose save is made from evl.sql and then the given statements, such as
        /// "UPDATE user_data SET inited = 1" for a player past the first run.
        /// </summary>
        public static string NewSave(params string[] statements) {
            var saveFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(saveFolder);
            if (statements.Length > 0) {
                var connection = new SQLiteConnection(Path.Combine(saveFolder, "evl.db"), true);
                connection.Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "evl.sql")));
                connection.Execute(string.Join(";\n", statements));
                connection.Close();
            }
            return saveFolder;
        }

        /// <summary>
        /// Starts the host's scene on the save folder and lets the loading screen end.
        /// </summary>
        public static UserService Start(string saveFolder) {
            Application.persistentDataPath = saveFolder;
            PlayerPrefs.FilePath = Path.Combine(saveFolder, "prefs.json");
            Host.Scene.Start();
            EngineLoop.Run(ProjectRoot.LOADING_TIME + 0.5f);
            return SC.Resolve<UserService>();
        }

        /// <summary>
        /// A started player (inited save) with the given statements run on the save first.
        /// </summary>
        public static UserService StartInited(params string[] statements) {
            var all = new string[statements.Length + 1];
            all[0] = "UPDATE user_data SET inited = 1";
            statements.CopyTo(all, 1);
            return Start(NewSave(all));
        }

        public static ViewManager Views {
            get { return SC.Resolve<ViewManager>(); }
        }

        /// <summary>
        /// One value read from the save on disk.
        /// </summary>
        public static string Row(string saveFolder, string sql) {
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(saveFolder, "evl.db") + ";Pooling=False")) {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = sql;
                return Convert.ToString(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Runs host commands, one a line, and gives what they printed.
        /// </summary>
        public static string Run(params string[] lines) {
            var output = new StringWriter();
            foreach (var line in lines) {
                Host.Commands.Run(line, output);
            }
            return output.ToString();
        }
    }
}
