/*
 * Init rebuilds the whole list on each call: it destroys the previous rows' objects, then makes
 * one row per idle henchman, each given the target spot, and refreshes their text.
 * RemoveElementView takes a single row out by henchman id, keeping List in step with the rows on
 * screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EVL.Business;

namespace EVL.Views
{
    /// <summary>
    /// Lists the owned henchmen without a spot; choosing one opens its detail to put it in the
    /// target spot.
    /// </summary>
    public class SwitchHenchmanMenuPanelView : BasePanelView
    {
        public LayoutGroup SwitchHenchmanElementGrid;
        public GameObject SwitchHenchmanElementPrefab;
        public List<SwitchHenchmanElementView> List = new List<SwitchHenchmanElementView>();

        public void Init(UserHenchmanSpot targetUserHenchmanSpot)
        {
            foreach (var view in List)
            {
                // Destroying only the objects is enough, because the next line replaces List
                // outright.
                Destroy(view.gameObject);
            }
            List = UserService.IdleHenchmanList.Select(x => CreateElementView(x, targetUserHenchmanSpot)).ToList();
            RefreshLanguage();
        }

        public SwitchHenchmanElementView CreateElementView(UserHenchman userHenchman, UserHenchmanSpot targetUserHenchmanSpot)
        {
            var go = Instantiate(SwitchHenchmanElementPrefab);
            go.transform.SetParent(SwitchHenchmanElementGrid.transform);
            go.transform.localScale = Vector3.one;
            var elementView = go.GetComponent<SwitchHenchmanElementView>();
            elementView.Init(userHenchman, targetUserHenchmanSpot);
            return elementView;
        }

        public void RemoveElementView(UserHenchman userHenchman)
        {
            // Rows are matched by HenchmanId, not by reference; First throws when no row has that
            // id, so only a listed henchman may be passed.
            var view = List.First(x => x.UserHenchman.HenchmanId == userHenchman.HenchmanId);
            List.Remove(view);
            Destroy(view.gameObject);
        }

        public override void RefreshLanguage()
        {
            foreach (var view in List)
            {
                view.RefreshLanguage();
            }
            base.RefreshLanguage();
        }
    }
}
