/*
 * A pickup that grants double jump: on E inside its trigger, it sets canDoubleJump, shows djun for
 * msgTime through gdj, and destroys itself.
 */
using UnityEngine;

public class SleepingBird : MonoBehaviour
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
                    // Player checks double jump only while isJumping is true, and either a jump or
                    // a fall sets that flag.
                    player.canDoubleJump = true;
                    player.djun.SetActive(true);
                   player.gdj();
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
