/*
 * Labels a Text component once at start with a fixed prefix and the active scene's build index,
 * which equals the level number.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class levelText : MonoBehaviour
{
    private Text level;
    // Start is called before the first frame update
    void Start()
    {
        level = GetComponent<Text>();
        level.text = "关卡 " + SceneManager.GetActiveScene().buildIndex;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
