using System;
using UnityEngine;

namespace EVL.Views
{
    /// <summary>
    /// A tap button that takes one press at a time: a second finger pressing before the first
    /// is lifted is ignored, so each press is counted once.
    /// </summary>
    public class LimitTapButton : MonoBehaviour
    {
        private Action _onPointerUp;
        private Action _onPointerDown;
        private bool _pressed;

        public void SetCallback(Action onPointerUp, Action onPointerDown)
        {
            _onPointerUp = onPointerUp;
            _onPointerDown = onPointerDown;
        }

        public void OnPointerDown()
        {
            if (!_pressed)
            {
                _pressed = true;
                _onPointerDown();
            }
        }

        public void OnPointerUp()
        {
            if (_pressed)
            {
                _pressed = false;
                _onPointerUp();
            }
        }
    }
}
