using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Splash scene that moves on to the menu after 8.5 seconds.
/// </summary>
public class Intro : MonoBehaviour
{
    public float timer;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (timer <= 8.5)
        {
            timer += Time.deltaTime;
        }

        // Once the threshold is reached, the load is requested again every frame until the scene
        // changes.
        if (timer >= 8.5)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            SceneManager.LoadScene("Menu");
            }
    }
}
