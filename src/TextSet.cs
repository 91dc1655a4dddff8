/*
 * Deactivates this text's parent once the text's alpha drops below 0.4, for example partway
 * through a fade.
 */
using UnityEngine;
using UnityEngine.UI;
public class TextSet : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
     void Update()
    {
        if (transform.GetComponent<Text>().color.a<0.4f)
        {
            transform.parent.gameObject.SetActive(false);
        }
    }
}
