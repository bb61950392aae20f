/*
 * Each instance issues its cross-fade at most once, on the first DoTransition call, while
 * UpdateLayerWeight is meant to run every frame to ease the layer toward the target weight.
 */
using UnityEngine;

namespace MelraTo.ThirdPersonSystem{
    public class AnimatorState{
        private string State;
        private int Layer;
        private float TransitionTime;
        /// <summary>
        /// Set only by the constructor and cleared on first use, so later DoTransition calls do
        /// nothing.
        /// </summary>
        private bool doTransition = false;
        private float layerVelocity = 0f;
        private float layerWeight = 1;
        public AnimatorState(string state, int layer, float transition){
            State = state;
            Layer = layer;
            TransitionTime = transition;
            doTransition = true;
        }

        public void DoTransition(Animator animator){
            if(!doTransition) return;

            doTransition = false;
            if(State == "Empty"){
                layerWeight = 0f;
                return;
            }
            layerWeight = 1f;
            animator.CrossFadeInFixedTime(State, TransitionTime, Layer);
        }

        public void UpdateLayerWeight(Animator animator){
            float current = animator.GetLayerWeight(Layer);
            // layerVelocity carries SmoothDamp's momentum between calls, so one instance should
            // drive its layer throughout a fade.
            float w = Mathf.SmoothDamp(current, layerWeight, ref layerVelocity, TransitionTime);
            animator.SetLayerWeight(Layer, w);
        }
    }
}
