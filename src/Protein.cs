/*
 * A pickup that, on E while the player is inside its trigger, sets the player's isProtein flag,
 * shows the prot message that gp hides after msgTime, and destroys itself.
 */
using UnityEngine;

public class Protein : MonoBehaviour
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
                    // isProtein makes BossScript load the Ending scene instead of the first boss
                    // talk, and it also drives the DN animator flag.
                    player.isProtein = true;
                    player.prot.SetActive(true);
                    player.gp();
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
