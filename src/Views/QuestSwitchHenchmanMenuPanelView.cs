using EVL.Business;
using EVL.Managers;
using Melsatra;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
namespace EVL.Views {
    /// <summary>
    /// Lists owned workers in descending active accuracy so the best choice sits at the top; rows
    /// are reused between openings.
    /// </summary>
    public class QuestSwitchHenchmanMenuPanelView : BasePanelView
    {
        public LayoutGroup QuestSwitchHenchmanElementGrid;
        public GameObject QuestSwitchHenchmanElementPrefab;
        public List<QuestSwitchHenchmanElementView> List = new List<QuestSwitchHenchmanElementView>();
        public void Init(UserQuestSlot userQuestSlot)
        {
            int num = 0;
            foreach (UserHenchman current in from x in UserService.UserHenchmanDict.Values
                                             where x.IsOwned
                                             orderby UserService.GetActiveAccuracy(x, true) descending
                                             select x)
            {
                // Rows are matched by henchman id, so each worker has at most one row however
                // often the panel is opened.
                QuestSwitchHenchmanElementView questSwitchHenchmanElementView = this.List.FirstOrDefault((QuestSwitchHenchmanElementView x) => x.UserHenchman.HenchmanId == current.HenchmanId);
                if (questSwitchHenchmanElementView == null)
                {
                    questSwitchHenchmanElementView = this.CreateElementView(current, userQuestSlot);
                    this.List.Add(questSwitchHenchmanElementView);
                }
                else
                {
                    questSwitchHenchmanElementView.Init(current, userQuestSlot);
                }
                // Sibling order follows the sorted order, so reused rows are re-sorted when
                // accuracies have changed since the last opening.
                questSwitchHenchmanElementView.transform.SetSiblingIndex(num);
                num++;
            }
            RectTransform component = base.GetComponentInChildren<VerticalLayoutGroup>().GetComponent<RectTransform>();
            // Scrolls the list back to the top on each opening.
            component.anchoredPosition = new Vector2(component.anchoredPosition.x, 0f);
            // The job keeps every row's accuracy text live while the panel is visible.
            UpdateManager.AddUpdateJob(base.gameObject, new UpdateManager.Job(this.UpdateInfo));
            this.RefreshLanguage();
        }
        public void UpdateInfo()
        {
            foreach (QuestSwitchHenchmanElementView current in this.List)
            {
                current.UpdateHenchmanInfo();
            }
        }
        public QuestSwitchHenchmanElementView CreateElementView(UserHenchman userHenchman, UserQuestSlot userQuestSlot)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate(this.QuestSwitchHenchmanElementPrefab);
            gameObject.transform.SetParent(this.QuestSwitchHenchmanElementGrid.transform);
            gameObject.transform.localScale = Vector3.one;
            QuestSwitchHenchmanElementView component = gameObject.GetComponent<QuestSwitchHenchmanElementView>();
            component.Init(userHenchman, userQuestSlot);
            return component;
        }
        /// <summary>
        /// Only drops the row from the list; its GameObject stays under the grid.
        /// </summary>
        public void RemoveElementView(UserHenchman userHenchman)
        {
            this.List.Remove(this.List.FirstOrDefault((QuestSwitchHenchmanElementView x) => x.UserHenchman.HenchmanId == userHenchman.HenchmanId));
        }
        public override void Close(bool transition = true)
        {
            // Row subscriptions are released before closing so hidden rows stop reacting to model
            // changes.
            foreach (QuestSwitchHenchmanElementView current in this.List)
            {
                current.ClearDisposables();
            }
            base.Close(transition);
        }
        public override void RefreshLanguage()
        {
            foreach (QuestSwitchHenchmanElementView current in this.List)
            {
                current.RefreshLanguage();
            }
            base.RefreshLanguage();
        }
    }
}
