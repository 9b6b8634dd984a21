using UnityEngine;

/// <summary>
/// Leaves the game on Android's back button, which reaches the engine as Escape. ControlPlayer1
/// puts one into each stage through AddToScene().
/// </summary>
public class ExitGame : MonoBehaviour
{
    static ExitGame instance;

    /// <summary>
    /// Adds one ExitGame to the scene. Calling it again while that one lives adds none.
    /// </summary>
    public static void AddToScene()
    {
        if (instance == null)
        {
            instance = new GameObject("ExitGame").AddComponent<ExitGame>();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
