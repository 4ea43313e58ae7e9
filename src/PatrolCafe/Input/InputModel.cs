/*
 * Turns each frame's raw touch list into per-finger state that persists across frames, then fires
 * clicks and drag callbacks and moves the cafe camera. Per update, Updated first merges
 * NewTouchInfos into _touchInfos, keyed by fingerId, so a finger keeps the target and UI flag it
 * had when it first appeared. It then dispatches clicks and drags, and finally applies one-finger
 * pan and two-finger pinch to the movable camera. Escape handling runs on the base update and
 * late-update hooks. CanMoveCamera switches camera movement off without affecting clicks or drags.
 */
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using PatrolCafe.Camera;
using PatrolCafe.Environment;
using UnityEngine;
using static UnityEngine.Touch;

namespace PatrolCafe.Input
{
    public class InputModel : OldBaseModel
    {
        private readonly EnvironmentContainer _environmentContainer;
        private readonly EscapeKeyHandler _escapeKeyHandler;

        private readonly List<TouchInfo> _touchInfos;

        private readonly IMovableCamera _movableCamera;

        /// <summary>
        /// Screen position of the panning finger on the previous frame; it only has meaning while
        /// _isMovingCameraZX is true.
        /// </summary>
        private Vector2 _cameraTouchXZ;
        private bool _isMovingCameraZX;

        /// <summary>
        /// Pixel distance between the first two touches on the previous frame; it only has meaning
        /// while _isMovingCameraY is true.
        /// </summary>
        private float _cameraTouchesYDelta;
        private bool _isMovingCameraY;

        /// <summary>
        /// Written each frame by InputController; a null or empty list clears all tracked touches.
        /// </summary>
        public List<TouchInfo> NewTouchInfos { get; set; }
        public bool CanMoveCamera { get; set; }

        public InputModel(
            CamerasContainer camerasContainer,
            EnvironmentContainer environmentContainer,
            InputController controller,
            EscapeKeyHandler escapeKeyHandler)
            : base(controller)
        {
            _environmentContainer = environmentContainer;
            _escapeKeyHandler = escapeKeyHandler;
            _touchInfos = new List<TouchInfo>();
            _movableCamera = camerasContainer.MovableCamera;
            CanMoveCamera = true;
        }

        protected override void Updating()
        {
            base.Updating();

            // Escape handling runs on every update, whatever the touches or CanMoveCamera.
            _escapeKeyHandler.Update();
        }

        protected override void Updated()
        {
            // Order matters: dispatching and camera movement read _touchInfos, so the merge has to
            // happen first.
            UpdateTouchInfos();
            HandleTouchInfos();

            MoveCameraXZ();
            MoveCameraY();
        }

        protected override void LateUpdating()
        {
            base.LateUpdating();
            _escapeKeyHandler.LateUpdate();
        }

        private void UpdateTouchInfos()
        {
            // No touches this frame means every finger has lifted, so all tracked state is dropped
            // and the next touch starts fresh.
            if (NewTouchInfos == null || NewTouchInfos.Count == 0)
            {
                _touchInfos.Clear();
                return;
            }

            // Drops tracked fingers that are absent this frame; iterating backwards stops RemoveAt
            // from shifting items that have not been visited yet.
            for (int i = _touchInfos.Count - 1; i >= 0; i--)
            {
                var touchInfo = _touchInfos[i];

                if (NewTouchInfos.All(nti => nti.Touch.fingerId != touchInfo.Touch.fingerId))
                    _touchInfos.RemoveAt(i);
            }


            // TouchInfo is a struct, so the edits below act on a copy and only take effect once it
            // is stored into _touchInfos; NewTouchInfos itself is left unchanged.
            for (int i = 0; i < NewTouchInfos.Count; i++)
            {
                var newTouchInfo = NewTouchInfos[i];

                int presentTouchInfoIndex = _touchInfos.FindIndex(pti =>
                    pti.Touch.fingerId == newTouchInfo.Touch.fingerId);

                // A finger seen for the first time keeps whatever the view found under it, except
                // that a touch starting over UI gets no world target.
                if (presentTouchInfoIndex == -1)
                {
                    if (newTouchInfo.IsUiTouch)
                    {
                        newTouchInfo.Clickable = null;
                        newTouchInfo.Dragable = null;
                    }

                    _touchInfos.Add(newTouchInfo);
                }
                else
                {
                    var presentTouchInfo = _touchInfos[presentTouchInfoIndex];

                    // A finger that started on nothing never picks up a target later, even if it
                    // slides onto a clickable.
                    if (presentTouchInfo.Clickable == null && presentTouchInfo.Dragable == null)
                    {
                        newTouchInfo.Clickable = null;
                        newTouchInfo.Dragable = null;
                    }
                    else if (presentTouchInfo.Clickable != null)
                    {
                        // The clickable survives only while the finger is still over that same
                        // object. Once it is lost, the stored entry has neither target, so the
                        // first branch keeps it empty for the rest of the touch.
                        if (newTouchInfo.Clickable != presentTouchInfo.Clickable)
                            newTouchInfo.Clickable = null;

                        newTouchInfo.Dragable = null;
                    }
                    else if (presentTouchInfo.Dragable != null)
                    {
                        // A drag keeps its original target even after the finger leaves it, so
                        // Drag and EndDrag go to the object the drag began on.
                        newTouchInfo.Dragable = presentTouchInfo.Dragable;
                        newTouchInfo.Clickable = null;
                    }

                    // The UI flag is fixed on the finger's first frame and never re-evaluated.
                    newTouchInfo.IsUiTouch = presentTouchInfo.IsUiTouch;

                    _touchInfos[presentTouchInfoIndex] = newTouchInfo;
                }
            }
        }

        private void HandleTouchInfos()
        {
            foreach (TouchInfo touchInfo in _touchInfos)
            {
                if (touchInfo.Clickable != null)
                {
                    // Clicks fire on release, and only for touches not flagged as UI.
                    if (touchInfo.Touch.phase == TouchPhase.Ended && !touchInfo.IsUiTouch)
                    {
                        touchInfo.Clickable.Click();
                        // After one click the method returns, so no other touch is clicked or
                        // dragged this frame.
                        return;
                    }
                }

                if (touchInfo.Dragable != null)
                {
                    switch (touchInfo.Touch.phase)
                    {
                        case TouchPhase.Began:
                            touchInfo.Dragable.StartDrag(touchInfo.Touch.position);
                            break;
                        case TouchPhase.Moved:
                            touchInfo.Dragable.Drag(touchInfo.Touch.position);
                            break;
                        case TouchPhase.Stationary:
                            break;
                        case TouchPhase.Ended:
                            touchInfo.Dragable.EndDrag(touchInfo.Touch.position);
                            break;
                        // A cancelled touch also ends the drag, so a touch taken away by the
                        // system still closes it.
                        case TouchPhase.Canceled:
                            touchInfo.Dragable.EndDrag(touchInfo.Touch.position);
                            break;
                    }
                }
            }
        }

        private void MoveCameraXZ()
        {
            // Panning needs exactly one non-UI touch, the cafe environment and CanMoveCamera. Any
            // other state clears the flag, so the next pan starts with zero movement.
            if (!CanMoveCamera
                || _environmentContainer.ActiveEnvironmentType != Environments.Cafe
                || _touchInfos.Count != 1
                || _touchInfos[0].IsUiTouch)
            {
                _isMovingCameraZX = false;
                return;
            }

            var touchInfo = _touchInfos[0];

            Vector2 touchPosition = touchInfo.Touch.position;

            // On the first panning frame the anchor is the current position, so the first delta is
            // zero.
            if (!_isMovingCameraZX)
            {
                _isMovingCameraZX = true;
                _cameraTouchXZ = touchPosition;
            }

            // Example: previous (100, 100) and current (110, 95) give MoveX(10) and MoveZ(-5);
            // screen Y drives world Z.
            var touchDifference = touchPosition - _cameraTouchXZ;

            _movableCamera.MoveX(touchDifference.x);
            _movableCamera.MoveZ(touchDifference.y);

            // The anchor follows the finger, so each frame applies only the movement since the
            // previous frame.
            _cameraTouchXZ = touchPosition;
        }

        private void MoveCameraY()
        {
            // Pinching needs two or more touches in the cafe. It uses the first two tracked
            // touches whatever their UI flag, and any further touches are ignored.
            if (!CanMoveCamera
                || _environmentContainer.ActiveEnvironmentType != Environments.Cafe
                || _touchInfos.Count < 2)
            {
                _isMovingCameraY = false;
                return;
            }

            var firstTouchInfo = _touchInfos[0];
            var secondTouchInfo = _touchInfos[1];

            if (!_isMovingCameraY)
            {
                _isMovingCameraY = true;
                _cameraTouchesYDelta = Vector2.Distance(firstTouchInfo.Touch.position, secondTouchInfo.Touch.position);
            }

            float cameraTouchesDeltay =
                Vector2.Distance(firstTouchInfo.Touch.position, secondTouchInfo.Touch.position);

            // Old distance minus new: spreading the fingers from 200 to 250 pixels gives
            // MoveY(-50), while pinching in gives a positive value.
            float changeDeltay = _cameraTouchesYDelta - cameraTouchesDeltay;

            _movableCamera.MoveY(changeDeltay);

            _cameraTouchesYDelta = cameraTouchesDeltay;
        }
    }
}
