using UnityEngine;
using UnityEngine.UI;

public class MoveUiBaseCanvas : MonoBehaviour
{
    public enum EffectType
    {
        left = 0,
        right = 1,
        up = 2,
        down = 3,
        alphaFade = 4,
        directPlay = 5,
        scale = 6,
        clockRadius = 7
    }

    public EffectType effect;

    public bool directPlay;

    public float time;

    public float revTime;

    public float delay;
    public float revdelay;

    public float addValue = 400;


    private float _valX;
    private float _valY;

    float _colorValue;

    private float _revValX;
    private float _revValY;

    public iTween.EaseType effectType;
    public iTween.EaseType revEffectType;

    public iTween.LoopType loopType;


    private bool xDir;
    private bool yDir;

    private bool leftAnchor = false;
    private bool rightAnchor = false;
    private bool upAnchor = false;
    private bool downAnchor = false;

    private RectTransform _thisTrans;

    private float yDividedValue;
    private float xDividedValue;

    private RectTransform _parent;

    private Vector3 anchoredPos;

    private Image _img;

    void Awake()
    {
        _parent = transform.root.GetComponent<RectTransform>();
    }

    void Start()
    {
        if (effect == EffectType.alphaFade || effect == EffectType.clockRadius)
            _img = GetComponent<Image>();

        _thisTrans = gameObject.GetComponent<RectTransform>();

        yDividedValue = _parent.rect.height;
		xDividedValue = _parent.rect.width;

        if (xDividedValue == 0)
            xDividedValue = 1280;

        if (yDividedValue == 0)
            yDividedValue = 800;

        Debug.Log(xDividedValue);

        if (time == 0)
            time = 1;

        if (effect == EffectType.left || effect == EffectType.right)
        {
            xDir = true;
        }
        else
        {
            xDir = false;
        }

        if (effect == EffectType.up || effect == EffectType.down)
        {
            yDir = true;
        }
        else
        {
            yDir = false;
        }

        anchoredPos = _thisTrans.anchoredPosition;

        if (_thisTrans.pivot.x == 1)
        {
            rightAnchor = true;
            leftAnchor = false;
        }
        if (_thisTrans.pivot.x == 0)
        {
            rightAnchor = false;
            leftAnchor = true;
        }
        if (_thisTrans.pivot.y == 0)
        {
            downAnchor = true;
            upAnchor = false;
        }
        if (_thisTrans.pivot.y == 1)
        {
            downAnchor = false;
            upAnchor = true;
        }

        if (leftAnchor)
        {
            _valX = anchoredPos.x - xDividedValue / 2;
            _revValX = anchoredPos.x + xDividedValue / 2;
        }
        if (rightAnchor)
        {
            _valX = xDividedValue / 2 - anchoredPos.x;
            _revValX = xDividedValue / 2 + anchoredPos.x;
        }
        if (downAnchor)
        {
            _valY = anchoredPos.y - yDividedValue / 2;
            _revValY = anchoredPos.y + yDividedValue / 2;
        }
        if (upAnchor)
        {
            _valY = anchoredPos.y + yDividedValue / 2;
            _revValY = anchoredPos.y - yDividedValue / 2;
        }

        if (effect == EffectType.left)
        {
            anchoredPos.x = anchoredPos.x - addValue;

        }

        if (effect == EffectType.right)
        {
            anchoredPos.x = anchoredPos.x + addValue;
            addValue = -addValue;
        }

        if (effect == EffectType.up)
        {
            anchoredPos.y = anchoredPos.y + addValue;
            addValue = -addValue;
        }

        if (effect == EffectType.down)
        {
            anchoredPos.y = anchoredPos.y - addValue;

        }
        if (effect == EffectType.alphaFade)
        {
            _img.color = new Color(1, 1, 1, 0);
        }

        if (effect == EffectType.clockRadius)
        {
            _img.fillAmount = 0;
        }

        if (effect == EffectType.scale)
        {
            _thisTrans.localScale = Vector3.zero;
        }

        _thisTrans.anchoredPosition = anchoredPos;

        if (directPlay)
        {
            Call();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            Reverse();
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            Call();
        }
    }

    public void Call()
    {
        if (xDir)
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", _valX, "looptype",
                loopType, "time", time, "easeType", effectType, "delay", delay,"islocal",true));
        }

        if (yDir)
        {
            iTween.MoveTo(gameObject, iTween.Hash("y", _valY, "looptype",
                 loopType, "time", time, "easeType", effectType, "delay", delay, "islocal", true));
        }

        if (effect == EffectType.alphaFade || effect == EffectType.clockRadius)
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "looptype",
                loopType, "time", time, "easeType", effectType, "delay", delay, "onupdate", "ChangeVal"));
        }

        if (effect == EffectType.scale)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "z", 1,
                                                                 "time", time, "easetype", effectType, "delay", delay));
        }

    }

    void ChangeVal(float newVal)
    {
        if (effect == EffectType.alphaFade)
        {
            _img.color = new Color(1, 1, 1, newVal);
        }

        if (effect == EffectType.clockRadius)
        {
            _img.fillAmount = newVal;
        }

    }

    public void Reverse()
    {
        if (xDir)
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", _valX - addValue, "looptype",
           loopType, "time", revTime, "easeType", revEffectType, "delay", revdelay, "islocal", true));
        }

        if (yDir)
        {
            iTween.MoveTo(gameObject, iTween.Hash("y", _valY - addValue, "looptype",
            loopType, "time", revTime, "easeType", revEffectType, "delay", revdelay, "islocal", true));
        }

        if (effect == EffectType.alphaFade || effect == EffectType.clockRadius)
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "looptype",
                loopType, "time", revTime, "easeType", revEffectType, "delay", revdelay, "onupdate", "ChangeVal"));
        }

        if (effect == EffectType.scale)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "z", 0,
                                                                 "time", revTime, "easetype", revEffectType, "delay", revdelay));
        }
    }




}
