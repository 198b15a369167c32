/*
 * Wraps a fixed set of inspector-assigned AudioSource components, one per mini-game sound, behind
 * one scene-wide accessor so game code can trigger a sound with a single call. Every Play_ and
 * Stop_ method passes the same gate: it acts only when its source has a clip and the shared
 * SoundManager.soundOn flag equals 1. The flag is read at each call rather than cached here, so a
 * change to the global sound setting takes effect on the next call. A few sources also have a
 * matching Stop_ method. A coroutine helper lowers a source's volume by a fixed step each frame,
 * then stops the source and restores its volume.
 */
using System.Collections;
using UnityEngine;
public class SoundManagerMiniGames : MonoBehaviour
{
    /// <summary>
    /// Cached result of the scene search below; it stays null until the first Instance access finds
    /// a component.
    /// </summary>
    private static SoundManagerMiniGames instance;
    /// <summary>
    /// The first read searches the loaded scenes with FindObjectOfType and caches the hit, so later
    /// reads are a plain field access. If no SoundManagerMiniGames exists, the result is null and
    /// every later read searches again, so one must be in the scene before any call goes through
    /// Instance.
    /// </summary>
    public static SoundManagerMiniGames Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(SoundManagerMiniGames)) as SoundManagerMiniGames;
            }
            return instance;
        }
    }
    /// <summary>
    /// Each field below must be assigned in the inspector. The methods tolerate a source with no
    /// clip, but an unassigned field makes the .clip check throw a NullReferenceException.
    /// </summary>
    public AudioSource gameOver;
    public AudioSource collectCoin;
    public AudioSource throwBall;
    public AudioSource hitHoop;
    public AudioSource ballFallDown;
    public AudioSource score;
    public AudioSource boardHit;
    public AudioSource jumpElevator;
    public AudioSource foodCollect;
    public AudioSource storeInBasket;
    public AudioSource bombHit;
    public AudioSource collectShield;
    public AudioSource collectScoreBoost;
    public AudioSource prepareForJump;
    public AudioSource jumpOwl;
    public AudioSource spikesHit;
    public AudioSource jumpPlanet;
    public AudioSource landPlanet;
    public AudioSource starCollect;
    public AudioSource hop;
    public AudioSource bounce;
    public AudioSource explodeClimb;
	public AudioSource extendStick;
	public AudioSource nextPlatform;
	public AudioSource swapPosition;
	public AudioSource eatFood;
    public AudioSource moveAssembly;
    public AudioSource timeBonus;
    public AudioSource timePenalty;
    public AudioSource blocksHit;
    public AudioSource running;
    public AudioSource rockFallDown;
    public AudioSource blades;
    public AudioSource woodenDoorOpen;
    public AudioSource hitTreeOrBox;
    public AudioSource explodeEvade;
    public AudioSource fall;
    public AudioSource jumpJumping;
    public AudioSource waterSplash;
    public AudioSource cardClick;
    public AudioSource cardsPaired;
    public AudioSource clearBoard;

    /// <summary>
    /// Every Play_ method follows this pattern: both conditions must hold, so with soundOn not
    /// equal to 1 or with an empty clip slot the call returns silently. Play restarts a source that
    /// is already playing, so rapid calls cut the previous sound off rather than overlapping it.
    /// </summary>
    public void Play_GameOver()
    {
        if (gameOver.clip != null && SoundManager.soundOn == 1)
        {
            gameOver.Play();
        }
    }
    /// <summary>
    /// Stop has the same two conditions as Play, so if soundOn is no longer 1 when this is called,
    /// the source is left as it is.
    /// </summary>
    public void Stop_GameOver()
    {
        if (gameOver.clip != null && SoundManager.soundOn == 1)
        {
            gameOver.Stop();
        }
    }
    public void Play_CoinCollect()
    {
        if (collectCoin.clip != null && SoundManager.soundOn == 1)
        {
            collectCoin.Play();
        }
    }
    public void Play_ThrowBall()
    {
        if (throwBall.clip != null && SoundManager.soundOn == 1)
        {
            throwBall.Play();
        }
    }
    public void Play_HitHoop()
    {
        if (hitHoop.clip != null && SoundManager.soundOn == 1)
        {
            hitHoop.Play();
        }
    }
    public void Play_BallFallDown()
    {
        if (ballFallDown.clip != null && SoundManager.soundOn == 1)
        {
            ballFallDown.Play();
        }
    }
    public void Play_Score()
    {
        if (score.clip != null && SoundManager.soundOn == 1)
        {
            score.Play();
        }
    }
    public void Play_BoardHit()
    {
        if (boardHit.clip != null && SoundManager.soundOn == 1)
        {
            boardHit.Play();
        }
    }
    public void Play_JumpElevators()
    {
        if (jumpElevator.clip != null && SoundManager.soundOn == 1)
        {
            jumpElevator.Play();
        }
    }
    public void Play_FoodCollect()
    {
        if (foodCollect.clip != null && SoundManager.soundOn == 1)
        {
            foodCollect.Play();
        }
    }

    public void Play_StoreInBasket()
    {
        if (storeInBasket.clip != null && SoundManager.soundOn == 1)
        {
            storeInBasket.Play();
        }
    }
    public void Play_BombHit()
    {
        if (bombHit.clip != null && SoundManager.soundOn == 1)
        {
            bombHit.Play();
        }
    }
    public void Play_CollectShield()
    {
        if (collectShield.clip != null && SoundManager.soundOn == 1)
        {
            collectShield.Play();
        }
    }
    public void Play_CollectScoreBoost()
    {
        if (collectScoreBoost.clip != null && SoundManager.soundOn == 1)
        {
            collectScoreBoost.Play();
        }
    }
    public void Play_PrepareForJump()
    {
        if (prepareForJump.clip != null && SoundManager.soundOn == 1)
        {
            prepareForJump.Play();
        }
    }
    /// <summary>
    /// Paired with Play_PrepareForJump and gated the same way as Stop_GameOver.
    /// </summary>
    public void Stop_PrepareForJump()
    {
        if (prepareForJump.clip != null && SoundManager.soundOn == 1)
        {
            prepareForJump.Stop();
        }
    }
    public void Play_JumpOwl()
    {
        if (jumpOwl.clip != null && SoundManager.soundOn == 1)
        {
            jumpOwl.Play();
        }
    }
    public void Play_SpikesHit()
    {
        if (spikesHit.clip != null && SoundManager.soundOn == 1)
        {
            spikesHit.Play();
        }
    }
    public void Play_JumpPlanet()
    {
        if (jumpPlanet.clip != null && SoundManager.soundOn == 1)
        {
            jumpPlanet.Play();
        }
    }
    public void Play_LandPlanet()
    {
        if (landPlanet.clip != null && SoundManager.soundOn == 1)
        {
            landPlanet.Play();
        }
    }
    public void Play_StarCollect()
    {
        if (starCollect.clip != null && SoundManager.soundOn == 1)
        {
            starCollect.Play();
        }
    }
    public void Play_Hop()
    {
        if (hop.clip != null && SoundManager.soundOn == 1)
        {
            hop.Play();
        }
    }
    public void Play_Bounce()
    {
        if (bounce.clip != null && SoundManager.soundOn == 1)
        {
            bounce.Play();
        }
    }
    public void Play_ExplodeClimb()
    {
        if (explodeClimb.clip != null && SoundManager.soundOn == 1)
        {
            explodeClimb.Play();
        }
    }
    public void Play_ExtendStick()
    {
        if (extendStick.clip != null && SoundManager.soundOn == 1)
        {
            extendStick.Play();
        }
    }
    public void Stop_ExtendStick()
    {
        if (extendStick.clip != null && SoundManager.soundOn == 1)
        {
            extendStick.Stop();
        }
    }
    public void Play_NextPlatform()
    {
        if (nextPlatform.clip != null && SoundManager.soundOn == 1)
        {
            nextPlatform.Play();
        }
    }
    public void Play_SwapPosition()
    {
        if (swapPosition.clip != null && SoundManager.soundOn == 1)
        {
            swapPosition.Play();
        }
    }
    public void Play_EatFood()
    {
        if (eatFood.clip != null && SoundManager.soundOn == 1)
        {
            eatFood.Play();
        }
    }
    public void Play_MoveAssembly()
    {
        if (moveAssembly.clip != null && SoundManager.soundOn == 1)
        {
            moveAssembly.Play();
        }
    }
    public void Play_TimeBonus()
    {
        if (timeBonus.clip != null && SoundManager.soundOn == 1)
        {
            timeBonus.Play();
        }
    }
    public void Play_TimePenalty()
    {
        if (timePenalty.clip != null && SoundManager.soundOn == 1)
        {
            timePenalty.Play();
        }
    }
    public void Play_BlocksHit()
    {
        if (blocksHit.clip != null && SoundManager.soundOn == 1)
        {
            blocksHit.Play();
        }
    }
    public void Play_Running()
    {
        if (running.clip != null && SoundManager.soundOn == 1)
        {
            running.Play();
        }
    }
    /// <summary>
    /// Same gating as Stop_GameOver.
    /// </summary>
    public void Stop_Running()
    {
        if (running.clip != null && SoundManager.soundOn == 1)
        {
            running.Stop();
        }
    }
    public void Play_RockFallDown()
    {
        if (rockFallDown.clip != null && SoundManager.soundOn == 1)
        {
            rockFallDown.Play();
        }
    }
    public void Play_Blades()
    {
        if (blades.clip != null && SoundManager.soundOn == 1)
        {
            blades.Play();
        }
    }
    public void Play_WoodenDoorOpen()
    {
        if (woodenDoorOpen.clip != null && SoundManager.soundOn == 1)
        {
            woodenDoorOpen.Play();
        }
    }
    public void Play_HitTreeOrBox()
    {
        if (hitTreeOrBox.clip != null && SoundManager.soundOn == 1)
        {
            hitTreeOrBox.Play();
        }
    }
    public void Play_ExplodeEvade()
    {
        if (explodeEvade.clip != null && SoundManager.soundOn == 1)
        {
            explodeEvade.Play();
        }
    }
    public void Play_Fall()
    {
        if (fall.clip != null && SoundManager.soundOn == 1)
        {
            fall.Play();
        }
    }
    public void Play_JumpJumping()
    {
        if (jumpJumping.clip != null && SoundManager.soundOn == 1)
        {
            jumpJumping.Play();
        }
    }
    public void Play_WaterSplash()
    {
        if (waterSplash.clip != null && SoundManager.soundOn == 1)
        {
            waterSplash.Play();
        }
    }
    public void Play_CardClick()
    {
        if (cardClick.clip != null && SoundManager.soundOn == 1)
        {
            cardClick.Play();
        }
    }
    public void Play_CardsPaired()
    {
        if (cardsPaired.clip != null && SoundManager.soundOn == 1)
        {
            cardsPaired.Play();
        }
    }
    public void Play_ClearBoard()
    {
        if (clearBoard.clip != null && SoundManager.soundOn == 1)
        {
            clearBoard.Play();
        }
    }
    /// <summary>
    /// Fades the sound to silence and then stops it; run it with StartCoroutine. The time argument
    /// is the largest volume change per frame, not a duration: from volume 1 with time 0.25 the
    /// loop sets 0.75, 0.5, 0.25 and 0 over four frames before stopping.
    /// </summary>
    IEnumerator FadeOut(AudioSource sound, float time)
    {
        // Saved before the loop because the loop overwrites sound.volume.
        float originalVolume = sound.volume;
        // The exact comparison with 0 ends the loop because MoveTowards returns the target itself
        // once the remaining distance fits in one step. time must be positive: with 0 the volume
        // never changes and the coroutine never finishes.
        while (sound.volume != 0)
        {
            sound.volume = Mathf.MoveTowards(sound.volume, 0, time);
            // One step per frame, so the fade's length in seconds depends on the frame rate.
            yield return null;
        }
        sound.Stop();
        // Restored only after Stop, so the source is already silent when its volume jumps back.
        sound.volume = originalVolume;
    }
}
