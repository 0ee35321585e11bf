using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// This class is used for navigating between scenes.
/// </summary>
public class Navigator : MonoBehaviour 
{
    /// <summary>
    /// level is a build index from Build Settings, and loading it replaces the current scene.
    /// </summary>
    public void NavigateTo(int level)
    {
        SceneManager.LoadScene(level);
    }
}
