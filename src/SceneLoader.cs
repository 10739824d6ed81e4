using UnityEngine;
using UnityEngine.SceneManagement;


public class SceneLoader : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenLink()
    {
        Application.OpenURL("https://www.instagram.com");
    }

    /// <summary>
    /// The name must match a scene included in the build settings.
    /// </summary>
    public void loadtheScene(string scenename)
    {
        SceneManager.LoadScene(scenename);
    }
}
