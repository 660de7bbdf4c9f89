/*
 * Base for panels that show and hide by switching their GameObject on and off, through
 * TransitionIn and TransitionOut hooks that subclasses can override. The default hooks run the
 * callback immediately. Close disposes the panel before hiding it, then stops its coroutines. The
 * close button plays a sound, asks ViewManager to close this panel and clears the menu highlight.
 */
using System;
using DG.Tweening;
using Melsatra;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace EVL.Views {
    public class BaseTogglePanelView : BaseView {
        public virtual void Show(bool transition = true) {
            if (transition) {
                TransitionIn(()=> { 
                    gameObject.SetActive(true);
                });
            } else {
                gameObject.SetActive(true);
            }
        }
        
        public virtual void Close(bool transition = true) {
            // Disposal comes before the transition, so subscriptions end even while a transition
            // is still running.
            Dispose(true);
            if (transition) {
                TransitionOut(()=> { 
                    gameObject.SetActive(false);
                });
            } else {
                gameObject.SetActive(false);
            }
            // This runs right after the transition is started, not after it ends.
            StopAllCoroutines();
        }
        
        public virtual void OnCloseButtonClick() {
            SoundManager.PlayButtonGeneral();
            ViewManager.ToggleClose(this);
            ViewManager.MenuButtonView.ToggleHighlight(null);
        }
        
        public virtual void TransitionIn(Action callback) {
            callback();
        }
        
        public virtual void TransitionOut(Action callback) {
            callback();
        }
    }
}
