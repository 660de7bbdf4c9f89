/*
 * Builds and maintains the list of owned henchmen that can be switched onto a quest slot. Init
 * sorts owned henchmen by active accuracy, highest first, reuses the existing row for each
 * henchman id or creates one from the prefab, and sets sibling order so the grid follows the sort.
 * It then scrolls the content back to the top and registers UpdateInfo as an update job that
 * refreshes every row's accuracy. Close clears each row's disposables before the base close, and
 * RefreshLanguage forwards to each row before the base.
 */
using EVL.Business;
using EVL.Managers;
using Melsatra;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
namespace EVL.Views {
    public class QuestSwitchHenchmanMenuPanelView : BasePanelView
    {
        public LayoutGroup QuestSwitchHenchmanElementGrid;
        public GameObject QuestSwitchHenchmanElementPrefab;
        public List<QuestSwitchHenchmanElementView> List = new List<QuestSwitchHenchmanElementView>();
        public void Init(UserQuestSlot userQuestSlot)
        {
            int siblingIndex = 0;
            // The sort uses GetActiveAccuracy with the flag true, while each row displays the
            // value computed with false plus any quest override.
            foreach (UserHenchman userHenchman in from x in UserService.UserHenchmanDict.Values
                                             where x.IsOwned
                                             orderby UserService.GetActiveAccuracy(x, true) descending
                                             select x)
            {
                // Matching on HenchmanId keeps one view per henchman across repeated Init calls.
                // Rows already in List whose henchman is not in this query are left as they are.
                QuestSwitchHenchmanElementView questSwitchHenchmanElementView = this.List.FirstOrDefault((QuestSwitchHenchmanElementView x) => x.UserHenchman.HenchmanId == userHenchman.HenchmanId);
                if (questSwitchHenchmanElementView == null)
                {
                    questSwitchHenchmanElementView = this.CreateElementView(userHenchman, userQuestSlot);
                    this.List.Add(questSwitchHenchmanElementView);
                }
                else
                {
                    questSwitchHenchmanElementView.Init(userHenchman, userQuestSlot);
                }
                // Indices count up from 0 in sort order, so the third henchman in the sort gets
                // index 2 and the layout places the highest accuracy first.
                questSwitchHenchmanElementView.transform.SetSiblingIndex(siblingIndex);
                siblingIndex++;
            }
            // Setting the anchored y to 0 resets the scroll content, found as the first
            // VerticalLayoutGroup in the children, to its top.
            RectTransform rectTransform = base.GetComponentInChildren<VerticalLayoutGroup>().GetComponent<RectTransform>();
            rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, 0f);
            // The job is keyed to the panel's gameObject and runs UpdateInfo, which walks List.
            UpdateManager.AddUpdateJob(base.gameObject, this.UpdateInfo);
            this.RefreshLanguage();
        }
        public void UpdateInfo()
        {
            foreach (QuestSwitchHenchmanElementView view in this.List)
            {
                view.UpdateHenchmanInfo();
            }
        }
        public QuestSwitchHenchmanElementView CreateElementView(UserHenchman userHenchman, UserQuestSlot userQuestSlot)
        {
            GameObject newElementObject = Instantiate(this.QuestSwitchHenchmanElementPrefab);
            // SetParent keeps world scale by default, so the local scale is reset to one
            // afterwards to match the grid.
            newElementObject.transform.SetParent(this.QuestSwitchHenchmanElementGrid.transform);
            newElementObject.transform.localScale = Vector3.one;
            QuestSwitchHenchmanElementView elementView = newElementObject.GetComponent<QuestSwitchHenchmanElementView>();
            elementView.Init(userHenchman, userQuestSlot);
            return elementView;
        }
        public void RemoveElementView(UserHenchman userHenchman)
        {
            // With no match, FirstOrDefault yields null and Remove(null) changes nothing. Only the
            // list entry is dropped; the row object stays in the grid.
            this.List.Remove(this.List.FirstOrDefault((QuestSwitchHenchmanElementView x) => x.UserHenchman.HenchmanId == userHenchman.HenchmanId));
        }
        public override void Close(bool transition = true)
        {
            foreach (QuestSwitchHenchmanElementView view in this.List)
            {
                view.ClearDisposables();
            }
            base.Close(transition);
        }
        public override void RefreshLanguage()
        {
            foreach (QuestSwitchHenchmanElementView view in this.List)
            {
                view.RefreshLanguage();
            }
            base.RefreshLanguage();
        }
    }
}
