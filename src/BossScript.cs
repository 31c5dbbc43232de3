/*
 * Shows ContactIcon while an object tagged Player is inside this trigger. On E it either opens the
 * first boss conversation or loads the Ending scene, chosen by the player's isProtein flag. The
 * protein pickup therefore decides whether talking here ends the game.
 */
using UnityEngine;

public class BossScript : MonoBehaviour
{
    // Start is called before the first frame update
    private bool onContact;

    public GameObject ContactIcon;

    public Player player;

    /// <summary>
    /// Switched on when the first boss conversation starts.
    /// </summary>
    public GameObject ccman;

    
    void Start()
    {
        onContact = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (onContact)
        {

            ContactIcon.SetActive(true);
        }
        else
        {
            ContactIcon.SetActive(false);
        }

        if (onContact == true )
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                if (!player.isProtein)
                {
                    // Portrait 2 selects the boss image in OpenTalkBox, which also halts player
                    // movement until the talk ends.
                    player.OpenTalkBox(2);
                    player.tbc.bossTalk1();
                    ccman.gameObject.SetActive(true);
                }
                else
                {
                    Debug.Log("End");
                    UnityEngine.SceneManagement.SceneManager.LoadScene("Ending");

                }
                
            }
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            onContact = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            onContact = false;
        }
    }



}
