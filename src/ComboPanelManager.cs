using UnityEngine;
using UnityEngine.UI;

public class ComboPanelManager : MonoBehaviour
{
    public Text comboText;
    public Text getPointText;

    //连击消失时间
    public float showTime;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //时间大于0说明还在连击中
        if (showTime > 0)
        {
            // Counts down each frame. Setting showTime again keeps the panel up, and it hides
            // itself at zero.
            showTime -= Time.deltaTime;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
