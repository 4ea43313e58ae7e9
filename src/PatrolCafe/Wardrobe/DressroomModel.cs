/*
 * State of the dressroom carousel: the current girl, the root rotation, a show counter, the render
 * texture and its requested size. The rotation snaps when the dressroom is shown or a girl is
 * picked directly. Left and right turns tween it with DOTween, one step per girl and skipping
 * hidden girls. Before a turn, the girl being left is reset to her saved dress and hair. Init must
 * supply the girl models before any method that searches them.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using UnityEngine;

namespace PatrolCafe.Wardrobe
{
    public class DressroomModel : BaseModelWithProperties, IDressroomModel
    {
        private readonly ConfigClothes _configClothes;
        private readonly IGirlsProgress _girlsProgress;

        /// <summary>
        /// The running turn sequence; null or inactive when idle.
        /// </summary>
        private Sequence _rotationSeq;

        private List<IDressroomGirlModel> _models;
        /// <summary>
        /// Count of open Show calls; IsShown flips only on 0→1 and 1→0. For example, Show, Show,
        /// Hide leaves the count at 1 and the dressroom stays shown.
        /// </summary>
        private int _shows;

        public DressroomModel(ConfigClothes configClothes, IGirlsProgress girlsProgress)
        {
            _configClothes = configClothes;
            _girlsProgress = girlsProgress;
            IsShown = new ChangableProperty<bool>();
        }

        public Girls CurrentGirl { get; private set; }
        public ChangableProperty<bool> IsShown { get; private set; } //is visible to user
        public Texture RenderTexture { get; private set; }
        public Quaternion Rotation { get; private set; }
        public Vector2 TextureSize { get; private set; }
        /// <summary>
        /// False when there is no sequence or DOTween reports it inactive.
        /// </summary>
        public bool IsRotationActive => (_rotationSeq != null) && _rotationSeq.IsActive();
        /// <summary>
        /// Counts only visible girls, not every model.
        /// </summary>
        public int GirlsCount => _models.Count(m => m.IsVisible);

        public void Init(List<IDressroomGirlModel> models)
        {
            _models = models;
        }

        public void SetVisible(Girls girl, bool isVisible)
        {
            // A girl with no model is ignored.
            var girlModel = _models.FirstOrDefault(x => x.Girl == girl);
            if (girlModel == null) return;
            
            girlModel.SetVisible(isVisible);
        }
        
        public void UpdateRenderTexture(Texture renderTexture)
        {
            RenderTexture = renderTexture;
        }

        public void UpdateDress(Girls girl, ClothesTypes dress)
        {
            var girlModel = _models.FirstOrDefault(x => x.Girl == girl);
            if (girlModel == null) return;
            
            girlModel.UpdateDress(dress);
        }

        public void UpdateHair(Girls girl, ClothesTypes hair)
        {
            var girlModel = _models.FirstOrDefault(x => x.Girl == girl);
            if (girlModel == null) return;
            
            girlModel.UpdateHair(hair);
        }

        /// <summary>
        /// Sets the current girl, snaps the rotation to her, and restores her saved clothes.
        /// </summary>
        public void FallbackToGirl(Girls girl)
        {
            CurrentGirl = girl;
            var girlId = GirlsHelper.GetId(CurrentGirl);
            InstantRotate(girlId);
            Fallback();
        }
        
        public void RotateLeft()
        {
            // Turn requests that arrive while a tween runs are dropped, so rapid input does not
            // stack turns.
            if (IsRotationActive) return;
            // Runs before CurrentGirl changes, so it resets the girl being left and drops any
            // clothes she was only previewing.
            Fallback();

            CurrentGirl = CurrentGirl.GetPrev();
            var steps = 1;
            // Walks back past hidden girls and counts the steps. If B is hidden and C is visible,
            // steps ends at 2 and the tween turns two steps.
            while (!IsGirlVisible(CurrentGirl))
            {
                CurrentGirl = CurrentGirl.GetPrev();
                steps++;
            }

            // GetPrev lowers the id, so the turn is about Vector3.down, matching GetRotation,
            // which uses Vector3.up for rising ids.
            StartRotationTween(Vector3.down, steps);
        }

        public void RotateRight()
        {
            if (IsRotationActive) return;
            Fallback();

            CurrentGirl = CurrentGirl.GetNext();
            var steps = 1;
            while (!IsGirlVisible(CurrentGirl))
            {
                CurrentGirl = CurrentGirl.GetNext();
                steps++;
            }

            StartRotationTween(Vector3.up, steps);
        }

        public void Show(Girls girl, Vector2 textureSize)
        {
            // Sets the girl and snaps the rotation on every call, even a nested one. TextureSize
            // is also stored each time, but the view reads it only when IsShown flips.
            CurrentGirl = girl;
            
            _shows++;
            if (_shows == 1)
            {
                IsShown.Value = true;
            }

            TextureSize = textureSize;

            var girlId = girl.GetId();
            InstantRotate(girlId);
        }

        public void Hide()
        {
            _shows--;
            if (_shows == 0)
            {
                IsShown.Value = false;
            }
        }

        // PRIVATE METHODS ================================================================================ PRIVATE METHODS

        private bool IsGirlVisible(Girls girl)
        {
            var model = _models.FirstOrDefault(x => x.Girl == girl);
            if (model == null) return false;
            
            return model.IsVisible;
        }

        private void Fallback()
        {
            var dress = _girlsProgress.GetGirlCloth(CurrentGirl);
            var hair = _girlsProgress.GetGirlHair(CurrentGirl);
            // Needs a model for CurrentGirl, because First throws when none matches.
            var model = _models.First(x => x.Girl == CurrentGirl);
            // The girl model ignores an unchanged type, so only real changes reach the view.
            model.UpdateDress(dress);
            model.UpdateHair(hair);
        }

        private void InstantRotate(int girlId)
        {
            KillRotationSeq();
            Rotation = GetRotation(girlId);
        }

        private void StartRotationTween(Vector3 dir, int rotSteps)
        {
            KillRotationSeq();
            _rotationSeq = DOTween.Sequence();

            // The total time is split across the steps, so a longer turn takes the same time
            // overall. For example, 0.6 s over 3 steps gives 0.2 s per step.
            var time = _configClothes.DressroomRotationTime / rotSteps;
            var desRotation = Rotation;
            for (var i = 1; i <= rotSteps; i++)
            {
                // Targets accumulate one step at a time, and each appended tween moves Rotation
                // toward that step's Euler angles.
                desRotation *= GetSampleRotation(dir);
                var seqTween = DOTween.To(() => Rotation, x => Rotation = x, desRotation.eulerAngles, time)
                    .SetEase(Ease.Linear);
                _rotationSeq.Append(seqTween);
            }
        }

        private void KillRotationSeq()
        {
            // Only an active sequence is killed; an inactive one is left as it is.
            if (IsRotationActive == false) return;
            
            _rotationSeq.Kill();
            _rotationSeq = null;
        }

        /// <summary>
        /// The angle is id × step, converted to degrees. With 5 girls the step is 72°, so id 3
        /// gives 216° about Vector3.up.
        /// </summary>
        private static Quaternion GetRotation(int girlId)
        {
            var step = GirlsHelper.GetRotationStep();
            return Quaternion.AngleAxis(girlId * step * Mathf.Rad2Deg, Vector3.up);
        }

        private static Quaternion GetSampleRotation(Vector3 dir)
        {
            var step = GirlsHelper.GetRotationStep();
            return Quaternion.AngleAxis(step * Mathf.Rad2Deg, dir);
        }
    }
}
