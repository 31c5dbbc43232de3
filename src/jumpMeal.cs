/*
 * A pickup that grants the first jump: on E inside its trigger, it sets canJump, shows jumpun,
 * which gj hides after msgTime, and deactivates itself.
 */
using UnityEngine;

public class jumpMeal : MonoBehaviour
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
                 // Without canJump, playerMove never starts a ground jump.
                 player.canJump = true;
                player.jumpun.SetActive(true);
                player.gj();
                // Deactivated rather than destroyed, unlike the other pickups; its Update stops
                // running either way.
                gameObject.SetActive(false);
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
