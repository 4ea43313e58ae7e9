/*
 * On each entry into its state, writes a random value between _min and _max into the animator
 * float parameter named _parametreName.
 */
using UnityEngine;

namespace PatrolCafe.Animation
{
    public class SetRandomFloat : StateMachineBehaviour
    {
        [SerializeField] private string _parametreName="Random";
        [SerializeField] private float _min;
        [SerializeField] private float _max=1;
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.SetFloat(_parametreName,Random.Range(_min,_max));
        }
    }
}
