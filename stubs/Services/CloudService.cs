// Stands in for the iCloud save: the cloud is a local folder named by CloudDirectory (the host's
// --cloud option).
using System;
using System.IO;
using UnityEngine;

namespace EVL.Services
{
    public class CloudService
    {
        public static string CloudDirectory;

        private static string SavePath { get { return Path.Combine(Application.persistentDataPath, "evl.db"); } }

        private static string CloudPath { get { return Path.Combine(CloudDirectory, "evl.db"); } }

        public void UploadDatabaseToCloud(Action<bool> callback)
        {
            try {
                File.Copy(SavePath, CloudPath, true);
            } catch (Exception) {
                callback(false);
                return;
            }
            PlayerPrefs.SetString("last_cloud_save_date", DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
            callback(true);
        }

        public bool HasCloudSave()
        {
            return CloudDirectory != null && File.Exists(CloudPath);
        }

        public void RestoreDatabaseFromCloud()
        {
            File.Copy(CloudPath, SavePath, true);
        }
    }
}
