using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Home : MonoBehaviour
{
    public int Levels;
    int LevelsPassed;
    // Start is called before the first frame update
    void Start()
    {
        // NextButton saves the build index to load. With none saved, Goto loads build index 1.
        LevelsPassed = PlayerPrefs.GetInt("LevelBuildIndex" , 1) - 1;

        Levels = SceneManager.GetActiveScene().buildIndex;
        if (GameObject.Find("Level"))
        {
            // The label shows this scene's build index.
            GameObject.Find("Level").GetComponent<Text>().text = "关卡 " + Levels;
        }
    }

    // Update is called once per frame
    void Update()
    {



    }
    public void Goto()
    {
        SceneManager.LoadScene(LevelsPassed+1);
    }
}
