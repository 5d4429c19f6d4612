using UnityEngine;
using UnityEngine.UI;

public class UIManagerMultiPlayer : MonoBehaviour {


    public static UIManagerMultiPlayer _instance;
    public Slider p1;
    public Slider p2;

    public bool itisServer;

    void OnEnable()
    {
        if(_instance == null)
        _instance = this;
    }

    void OnDisable()
    {
        
        if (_instance != null)
        _instance = null;
    }


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

   public void SetHealth(bool fromServer)
    {
       if(itisServer)
       {
           if(fromServer)
                p1.value -= 0.1f;
           else
               p2.value -= 0.1f;

       }
       else
       {
           if(fromServer)
               p2.value -= 0.1f;
           else
               p1.value -= 0.1f;
       }

    }

   

}
