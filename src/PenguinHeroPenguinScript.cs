/*
 * Forwards the penguin's contacts to the PenguinHeroScript on "Main Camera" for drops, game over
 * and diamond collection.
 */
using UnityEngine;

public class PenguinHeroPenguinScript : MonoBehaviour {

    PenguinHeroScript penguinHeroScript;

    void Start()
    {
        penguinHeroScript = GameObject.Find("Main Camera").GetComponent<PenguinHeroScript>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // A wall only drops the penguin while its y scale is negative, meaning it is flipped.
        if (collision.gameObject.name.Contains("Wall") && this.transform.localScale.y < 0)
        {
            penguinHeroScript.DropPenguin();
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.name == "GroundLevel")
        {
            // Touching GroundLevel ends the round on both the game script and the canvas.
            penguinHeroScript.GameOver();
            CanvasInPenguins.Instance.GameOver();
        } else if (collider.gameObject.tag.Contains("Collectable"))
        {
            SoundManagerMiniGames.Instance.Play_CoinCollect();
            penguinHeroScript.CollectDiamond(collider.gameObject);
        }
    }
}
