/*
 * Attached to an animator state, this locks input while the state plays. On entry it turns off
 * gestures, blocks canvas buttons and enables the gesture blocker, and on exit it undoes these.
 */
using UnityEngine;

public class BlockUnblockCanvas : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Gestures.Instance.gesturesEnabled = false;
        VariablesManager.Instance.BlockOrUnblockCanvasButtons(true);
        VariablesManager.Instance.EnableDisableGestureBlocker(true);
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Gestures stay off on exit while the wardrobe is entered.
        if (!VariablesManager.Instance.wardrobeEntered)
        {
            Gestures.Instance.gesturesEnabled = true;
        }
        
        VariablesManager.Instance.BlockOrUnblockCanvasButtons(false);
        VariablesManager.Instance.EnableDisableGestureBlocker(false);
    }
}
