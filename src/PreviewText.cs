using UnityEngine.UI;
using UnityEngine;

public class PreviewText : MonoBehaviour
{
    private Text text;
    private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
        anim = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
    }
}
