using System;
using System.IO;
using System.Linq;
using EVL.Managers;
using EVL.Models;
using EVL.Services;
using Melsatra;
using Melsatra.Data;
using SQLite4Unity3d;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EVL
{
    /// <summary>
    /// The scene's root. Awake opens the save, registers the services and managers and loads the
    /// player's state; Start shows the loading screen, then the first screens.
    /// </summary>
    public class ProjectRoot : MonoBehaviour
    {
        /// <summary>
        /// Seconds the loading screen stays before the game's panels are ready.
        /// </summary>
        public const float LOADING_TIME = 1.5f;

        private UserService _UserService;
        private ViewManager _ViewManager;

        private static string SavePath {
            get { return Path.Combine(Application.persistentDataPath, "evl.db"); }
        }

        public void Awake()
        {
            // A missing save is made from the shipped script: the tables, the config and a new player.
            var newSave = !File.Exists(SavePath);
            Directory.CreateDirectory(Application.persistentDataPath);
            var connection = new SQLiteConnection(SavePath, true);
            if (newSave) {
                connection.Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "evl.sql")));
            }
            IDataAccessObjectExtensionMethods.Connection = connection;

            SC.Clear();
            SC.Register(new StatisticsService());
            SC.Register(new TapjoyService());
            SC.Register(new AdColonyService());
            SC.Register(new VungleService());
            SC.Register(new CloudService());
            SC.Register(new ServerMailService());
            var iapService = new IAPService();
            iapService.OnPurchaseEnded = OnPurchaseEnded;
            SC.Register(iapService);
            _ViewManager = GetComponent<ViewManager>();
            SC.Register(_ViewManager);
            SC.Register(GetComponent<SoundManager>());
            SC.Register(GetComponent<EffectManager>());
            SC.Register(GetComponent<UpdateManager>());
            _UserService = new UserService();
            SC.Register(_UserService);

            _UserService.Preload();
            // Only a started game has a vault to fill while the player was away.
            if (_UserService.UserData.Inited) {
                _UserService.UpdateOfflineVaultCoin((float)(DateTime.UtcNow - _UserService.UserData.SignOutTime).TotalSeconds);
                // The absence is credited once, however this run ends.
                SaveSignOutTime();
            }
        }

        public void Start()
        {
            _ViewManager.HideAllPanels();
            _ViewManager.LoadingScreenView.Show(false);
            _ViewManager.LoadingScreenView.Init();
            _ViewManager.ShowLoadingText(true);
            _ViewManager.MenuButtonView.Init();
            _ViewManager.BackHUDView.Init();
            Invoke("EndLoading", LOADING_TIME);
        }

        /// <summary>
        /// A new player is asked for a name; when the cloud holds a save, restoring it is offered
        /// on top. A returning player collects the vault filled while away.
        /// </summary>
        private void EndLoading()
        {
            _ViewManager.LoadingScreenView.Close(false);
            _ViewManager.ShowLoadingText(false);
            if (!_UserService.UserData.Inited) {
                _ViewManager.InitGamePanelView.Show();
                _ViewManager.InitGamePanelView.Init();
                if (SC.Resolve<CloudService>().HasCloudSave()) {
                    _ViewManager.CloudActionPanelView.Init(true, OnCloudRestoreAnswer);
                    _ViewManager.CloudActionPanelView.Show();
                }
            } else if (_UserService.UserData.OfflineVaultCoin > 0) {
                _ViewManager.EarnCurrencyPanelView.Show();
                _ViewManager.EarnCurrencyPanelView.Init("Coin", _UserService.UserData.OfflineVaultCoin, EVL.Views.EarnType.Others);
                _UserService.CollectOfflineVaultCoin();
            }
        }

        private void OnCloudRestoreAnswer(bool restore)
        {
            _ViewManager.CloudActionPanelView.Close();
            if (restore) {
                IDataAccessObjectExtensionMethods.Connection.Close();
                SC.Resolve<CloudService>().RestoreDatabaseFromCloud();
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
        }

        /// <summary>
        /// A paid purchase grants the store product with that sku; either way the store may buy again.
        /// </summary>
        private void OnPurchaseEnded(string sku, bool paid)
        {
            if (paid) {
                var storeProduct = _UserService.StoreProductList.First(x => x.Sku == sku);
                _UserService.EarnCurrency(storeProduct.ProductType, (long)storeProduct.Amount);
            }
            _ViewManager.StorePanelView.IsPurchasing = false;
        }

        public void ResetGame()
        {
            IDataAccessObjectExtensionMethods.Connection.Close();
            File.Delete(SavePath);
            PlayerPrefs.DeleteAll();
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        public void OnApplicationPause(bool pause)
        {
            if (pause) {
                SaveSignOutTime();
            }
        }

        public void OnApplicationQuit()
        {
            SaveSignOutTime();
        }

        private void SaveSignOutTime()
        {
            _UserService.UserData.SignOutTime = DateTime.UtcNow;
            UserDataDao.Save(_UserService.UserData);
        }
    }
}
