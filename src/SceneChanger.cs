/*
 * Loads the scene named in nextScene, Level1 by default, whenever NextScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChanger : MonoBehaviour
{
    [SerializeField]
    private string nextScene = "Level1";


    // To load next scene/parse
    public void NextScene()
    {
        SceneManager.LoadScene(nextScene);
    }
}
