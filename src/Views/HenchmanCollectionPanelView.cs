using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace EVL.Views
{
    /// <summary>
    /// The henchmen collection: how many of all henchmen are owned, with a notice while a newly
    /// gained one is there.
    /// </summary>
    public class HenchmanCollectionPanelView : BasePanelView
    {
        public Text CollectionCountText;
        public GameObject CollectionNotice;

        /// <summary>
        /// The panel has one tab, so 0 is the only one.
        /// </summary>
        public void Init(int tab)
        {
            var henchmen = UserService.UserHenchmanDict.Values;
            CollectionCountText.text = henchmen.Count(x => x.IsOwned) + "/" + henchmen.Count();
            UpdateCollectionNotice();
            RefreshLanguage();
        }

        public void UpdateCollectionNotice()
        {
            CollectionNotice.SetActive(UserService.UserHenchmanDict.Values.Any(x => x.IsOwned && x.IsNew));
        }
    }
}
