/*
 * Builds one QuestSlotElementView per quest slot, ordered by slot number, each given its own
 * slot's tasks. The rows last for the panel's life: Close only clears their disposables, and a
 * later Init resubscribes the same rows instead of building new ones, so the set of slots read at
 * the first Init stays fixed. RefreshLanguage passes down to every row.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EVL.Business;

namespace EVL.Views
{
    /// <summary>
    /// The quests: a row per quest slot with its henchman and its tasks.
    /// </summary>
    public class QuestPanelView : BasePanelView
    {
        public LayoutGroup QuestSlotElementGrid;
        public GameObject QuestSlotElementPrefab;
        public List<QuestSlotElementView> List = new List<QuestSlotElementView>();
        private bool _inited;

        public void Init()
        {
            // Rows are made on the first Init; later ones resubscribe them, as Close cleared them.
            if (!_inited)
            {
                _inited = true;
                List = UserService.UserQuestSlotDict.Values.OrderBy(x => x.Slot).Select(x => CreateElementView(x)).ToList();
            }
            else
            {
                foreach (var view in List)
                {
                    view.Resubscribe();
                }
            }
            RefreshLanguage();
        }

        public QuestSlotElementView CreateElementView(UserQuestSlot userQuestSlot)
        {
            var go = Instantiate(QuestSlotElementPrefab);
            // SetParent keeps world position by default, so the scale is reset to one afterwards
            // to undo any change taken from the grid's scale.
            go.transform.SetParent(QuestSlotElementGrid.transform);
            go.transform.localScale = Vector3.one;
            var elementView = go.GetComponent<QuestSlotElementView>();
            elementView.Init(userQuestSlot, UserService.UserQuestTaskList.Where(x => x.Slot == userQuestSlot.Slot));
            return elementView;
        }

        public void RefreshQuestSlotHenchman(UserQuestSlot userQuestSlot)
        {
            // First throws when no row has this slot number, as happens before the first Init.
            List.First(x => x.UserQuestSlot.Slot == userQuestSlot.Slot).RefreshHenchman();
        }

        public override void Close(bool transition = true)
        {
            foreach (var view in List)
            {
                view.ClearDisposables();
            }
            base.Close(transition);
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
