/*
 * A quest item that, on E while the player is inside its trigger, increments the counter on the
 * assigned ccman and destroys itself.
 */
using UnityEngine;

public class QItem : MonoBehaviour
{
    // Start is called before the first frame update
    private bool onContact;
    public GameObject ContactIcon;
    public Player player;
    public ccman cman;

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
                // ccman accepts its second talk once this count reaches 1, so any single item is
                // enough; extra items only raise the count.
                cman.getQuestItem++;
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
