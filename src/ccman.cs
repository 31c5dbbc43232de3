/*
 * A quest-giving NPC. The first E inside its trigger opens ccmanTalk1, marks the quest started and
 * shows q1. Later presses open ccmanTalk2 only once QItem has raised getQuestItem to 1 or more,
 * which also calms the assigned FlowerMan; until then they do nothing.
 */
using UnityEngine;

public class ccman : MonoBehaviour
{
    // Start is called before the first frame update
    private bool onContact;
    

    public GameObject ContactIcon;

    public Player player;
    public bool queston;

    /// <summary>
    /// Set to 0 in Start and incremented by QItem.
    /// </summary>
    public int getQuestItem;

    public FlowerMan fm;

    public GameObject q1;

    void Start()
    {
        onContact = false;
        queston = false;
        getQuestItem = 0;
        q1.gameObject.SetActive(false);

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

        if (onContact == true && Input.GetKeyDown(KeyCode.E))
        {
            if (queston == false)
            {
                player.OpenTalkBox(1);
                queston = true;
                player.tbc.ccmanTalk1();
                q1.gameObject.SetActive(true);
            }
            else if (queston == true && getQuestItem >= 1)
            {
                player.OpenTalkBox(1);
                player.tbc.ccmanTalk2();
                // Clearing isMad makes FlowerMan open its own talk instead of pushing the player
                // away.
                fm.isMad = false;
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
