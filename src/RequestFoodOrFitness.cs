/*
 * Animator state hooks for the pet: entering Hungry or NeedExercise shows need message 1 or 2, and
 * leaving the state re-enables gestures once the tutorial is done, outside the wardrobe, while the
 * pet is awake.
 */
using UnityEngine;

public class RequestFoodOrFitness : StateMachineBehaviour {

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (stateInfo.IsName("Base Layer.Hungry")) {
            Gestures.Instance.ShowNeedMessage(1);
        } else if (stateInfo.IsName("Base Layer.NeedExercise")) {
            Gestures.Instance.ShowNeedMessage(2);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (VariablesManager.Instance.tutorialFinished >= 1 && !VariablesManager.Instance.wardrobeEntered && !GlobalVariables.petIsSleeping) {
            Gestures.Instance.gesturesEnabled = true;
        }
    }
}
