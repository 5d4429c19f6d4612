using UnityEngine;

public class ScoreParticle : MonoBehaviour
{

    public static int val;

    TextMesh text;

    Color _color;

    // Use this for initialization
    void Start()
    {

        text = GetComponent<TextMesh>();

        _color = text.color;

        text.text = "+" + val;

        iTween.MoveAdd(gameObject, iTween.Hash("y", 1, "easetype", iTween.EaseType.linear, "time", 1));

        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "onupdate", "updateVal", "time", .8));

    }

    void updateVal(float val)
    {

        text.color = new Color(_color.r,_color.g,_color.b, val);
        
        if(val == 0)
        Destroy(gameObject);
        
    }

}
