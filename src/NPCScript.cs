/*
 * Shows ContactIcon only while an object tagged Player is inside this trigger; unlike the other
 * NPCs, it has no key handling.
 */
using UnityEngine;

public class NPCScript : MonoBehaviour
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
        // The icon is rewritten every frame from onContact, which the two trigger callbacks keep
        // current.
        if (onContact)
        {

            ContactIcon.SetActive(true);
        }
        else
        {
            ContactIcon.SetActive(false);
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
