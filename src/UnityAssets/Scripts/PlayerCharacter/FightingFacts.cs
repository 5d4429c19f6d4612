/*
 * Shows a fact and a share reward each time its panel is enabled and pays that reward into the
 * saved total score on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightingFacts : MonoBehaviour {

    public static FightingFacts myScript;
    public Text MyFact;
    public Text RewarsText;
    public Text RewardCollectText;
    public int ShareReward;
    public int[] Rewards = {200, 200, 200, 200, 200, 200};
    public GameObject RewardObj;
    string [] Facts = {"UFC is the largets Fighting Promotion Company in the World." , "Ultimate Fighting Championship is the Full Form Of UFC" ,
        "The first Ultimate Fighting Championship event was held on November 12, 1993 at the McNichols Sports Arena in Denver, Colorado.",
        "First UFC used an eight-man tournament format, with the winner receiving $50,000.", "Royce Gracie won the first UFC tournament by defeating Gerard Gordeau.",
        "The Ultimate Fighter is an American reality television series and MMA competition produced by Fox Sports 1 and the UFC.",
        "The first Episode of The Ultimate Fighter Series named as, The Quest Begins ,debuted on January 17, 2005.",
        "Forrest Griffin, the winner of first season of The Ultimate Fighter, was a former Georgia police officer."};
    void Start()
    {
        myScript = this;
    }
    private void OnEnable()
    {
        // The counter advances before indexing, so the facts cycle in order; with 8 facts, a
        // FactNo of 9 shows the first again.
        MyGamePrefs.FactNo++;
        MyFact.text = Facts[(MyGamePrefs.FactNo - 1) % Facts.Length];
        // The reward is drawn from Rewards, so with the default values every draw is 200.
        ShareReward = Rewards[Random.Range(0, Rewards.Length)];
        RewarsText.text = "Share and Get        " + ShareReward + "!";
        RewardCollectText.text = "Collect the Reward of\n" + ShareReward ;
    }
    public void ReleaseReward()
    {
        // Moving the panel off screen leaves it active, so OnEnable, which advances the fact and
        // redraws the reward, does not run again.
        gameObject.transform.position = new Vector3(10000, 10000, 10000);
        RewardObj.gameObject.SetActive(true);
    }
    public void ReleaseHere()
    {
        // Adds the drawn ShareReward to the in-memory total and saves the new total under the
        // totalScore key.
        StaticVariables.totalScore += ShareReward;
        PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), StaticVariables.totalScore);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
