using System;
using System.Collections.Generic;
using Melsatra;
using UnityEngine;
using EVL.Managers;
using EVL.Services;

namespace EVL.Views
{
    /// <summary>
    /// Base of every view. The services and managers are found in the service container on each
    /// use; the view's subscriptions are kept until they are cleared.
    /// </summary>
    public class BaseView : MonoBehaviour
    {
        private readonly List<IDisposable> _disposables = new List<IDisposable>();

        public UserService UserService { get { return SC.Resolve<UserService>(); } }
        public ViewManager ViewManager { get { return SC.Resolve<ViewManager>(); } }
        public SoundManager SoundManager { get { return SC.Resolve<SoundManager>(); } }
        public EffectManager EffectManager { get { return SC.Resolve<EffectManager>(); } }
        public UpdateManager UpdateManager { get { return SC.Resolve<UpdateManager>(); } }

        public void AddDisposable(IDisposable disposable)
        {
            _disposables.Add(disposable);
        }

        public void ClearDisposables()
        {
            Dispose(true);
        }

        /// <summary>
        /// Drops every subscription the view holds, so it stops reacting to model changes.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                var disposables = _disposables.ToArray();
                _disposables.Clear();
                foreach (var disposable in disposables)
                {
                    disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// Re-reads the view's texts in the current language.
        /// </summary>
        public virtual void RefreshLanguage()
        {
        }
    }
}
