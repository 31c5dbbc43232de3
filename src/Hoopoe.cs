/*
 * A pickup that, on E while the player is inside its trigger, enables double jump and shows the
 * hoo message, which Player.gh hides after msgTime, then destroys itself.
 */
using UnityEngine;

public class Hoopoe : MonoBehaviour
{
    // Start is called before the first frame update
    private bool onContact;
    public GameObject ContactIcon;

    public Player player;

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
                    player.canDoubleJump = true;
                    // The message has to be activated here, because gh only schedules hiding it.
                    player.hoo.SetActive(true);
                    player.gh();
                    // Removing the object makes the pickup a one-time grant.
                    Destroy(gameObject);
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
