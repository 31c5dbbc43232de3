using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows cutscene panels in order, one every two seconds, then waits for E to show the last one.
/// </summary>
public class Ending : MonoBehaviour
{
    // Start is called before the first frame update

    public List<GameObject> cuts;
    private int num;
    
    void Start()
    {
        num=0;
        StartCoroutine(cutScene());
    }

    // Update is called once per frame
    void Update()
    {
        // num reaches 3 only after cuts 0 to 2 are shown, so E does nothing during the timed part;
        // cuts needs at least four entries.
        if(num==3 && Input.GetKeyDown(KeyCode.E))
        {
            cuts[3].SetActive(true);
        }
    }

    
    public IEnumerator cutScene()
    {
        yield return new WaitForSeconds(2);
        // Each run shows one cut and starts the next run while num is below 3, giving cuts 0, 1
        // and 2 at 2, 4 and 6 seconds.
        cuts[num].gameObject.SetActive(true);
        num++;
        if(num<3)
        {
            StartCoroutine(cutScene());
        }
    }

}
