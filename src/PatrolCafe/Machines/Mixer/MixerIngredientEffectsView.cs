/*
 * Plays the right-ingredient or wrong-ingredient particle effect on request, once per frame: the
 * setters raise flags, DoUpdate clears them, and DoLateUpdate plays whichever were raised.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Machines.Mixer
{
    public class MixerIngredientEffectsView : BaseViewMonoBehaviour
    {
        [SerializeField]
        private ParticleSystem _rightIngredientEffect;

        [SerializeField]
        private ParticleSystem _wrongIngredientEffect;

        private bool _isWrong;
        private bool _isRight;

        public override void DoUpdate()
        {
            base.DoUpdate();

            // A request counts only if it is made between DoUpdate and DoLateUpdate; several
            // requests in one frame play the effect once.
            _isWrong = false;
            _isRight = false;
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();

            if (_isWrong)
                PlayWrongEffect();

            if (_isRight)
                PlayRightEffect();
        }

        public void SetWrongIngredient()
        {
            _isWrong = true;
        }

        public void SetRightIngredient()
        {
            _isRight = true;
        }

        private void PlayWrongEffect()
        {
            // An unassigned particle system is skipped.
            if (_wrongIngredientEffect != null)
                _wrongIngredientEffect.Play();
        }

        private void PlayRightEffect()
        {
            if (_rightIngredientEffect != null)
                _rightIngredientEffect.Play();
        }
    }
}
