/*
 * Animator state behaviour that turns pet gestures off while its state plays and may turn them
 * back on when the state exits. Entering Base Layer.Sleeping also switches on the sleep particles.
 */
using UnityEngine;

public class DisableEnableGestures : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {       
        Gestures.Instance.gesturesEnabled = false;

        if (stateInfo.IsName("Base Layer.Sleeping"))
        {
            VariablesManager.Instance.EnableDisableSleepParticle(true);
        }        
    }
   
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Gestures return only after the tutorial, or during it when happiness is exactly 20. The
        // wardrobe must also not be entered, cooldownFitness must not be 1 and runOnThreadmill
        // must be 0.
        if (VariablesManager.Instance.tutorialFinished >= 1 ||
            (VariablesManager.Instance.tutorialFinished == 0 && VariablesManager.Instance.happiness == 20))
        {
            if (!VariablesManager.Instance.wardrobeEntered &&
            Gestures.Instance.cooldownFitness != 1 &&
            Gestures.Instance.runOnThreadmill == 0)
            {
                Gestures.Instance.gesturesEnabled = true;
            }            
        }
        
        // Any exit from the state stops a leg-hop sound that is still playing.
        if (SoundManager.Instance.legHop.isPlaying)
        {
            SoundManager.Instance.Stop_LegHop();
        }  
    }    
}
