using UnityEngine;

/// <summary>
/// Title scene: sets fullscreen resolution and loads InGame on E.
/// </summary>
public class Main : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        int width = 1920;//모니터 가로 해상도
        int height = 1080;//모니터 세로 해상도
        // The true argument requests fullscreen at 1920x1080.
        Screen.SetResolution(width, height, true);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("InGame");
        }
    }
}
