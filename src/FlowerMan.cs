/*
 * An NPC that, while the player is inside its trigger, shows one of two icons chosen by isMad and
 * reacts to E. While mad, E knocks the player right with an impulse. Once ccman clears isMad, E
 * opens the flower conversation and reveals the way object.
 */
using UnityEngine;

public class FlowerMan : MonoBehaviour
{
    // Start is called before the first frame update
    private bool onContact;

    public GameObject ContactIcon;
    public GameObject ContactIcon2;

    public GameObject way;

    public Player player;
    /// <summary>
    /// Set true in Start and cleared by ccman after its second conversation.
    /// </summary>
    public bool isMad;

    void Start()
    {
        way.gameObject.SetActive(false);
        onContact = false;
        isMad = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (onContact)
        {
            if (isMad)
            {
                ContactIcon.SetActive(true);
            }
            else
            {
                ContactIcon2.SetActive(true);
            }
        }
        else
        {
            // Both icons are hidden on exit because either one may have been shown.
            ContactIcon.SetActive(false);
            ContactIcon2.SetActive(false);
        }

        if (onContact == true && Input.GetKeyDown(KeyCode.E))
        {
            if (isMad == true)
            {
                // This impulse does not set isPushed, so the player keeps input control during the
                // knock-back.
                player.playerRigid.AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else
            {
                player.OpenTalkBox(0);
                player.tbc.flmTalk1();
                way.gameObject.SetActive(true);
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
