/*
 * Follows the player each frame. The horizontal position is clamped to the range -12.5 to 82,
 * vertical height never drops below camHeight, and z stays at -10.
 */
using UnityEngine;

public class Camera : MonoBehaviour
{
    // Start is called before the first frame update

    public Transform playerTransform;
    public float camHeight;
    private float camX;
    private float camY;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(playerTransform.position.x<-12.5)
        {
            camX=-12.5f;
        }
        else if(playerTransform.position.x >82)
        {
            camX = 82f;
        }
        else
        {
            camX = playerTransform.position.x;
        }

        // Below y=0 the camera holds at camHeight; e.g. with camHeight 2, player y -3 gives camY 2
        // while y 4 gives 6.
        if(playerTransform.position.y>0)
        {
            camY = playerTransform.position.y + camHeight;
        }
        else
        {
            camY = camHeight;
        }

        transform.position = new Vector3(camX, camY, -10);
    }
}
