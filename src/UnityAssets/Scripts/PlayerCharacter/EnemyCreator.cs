/*
 * Spawns one configured enemy at start: it instantiates the prefab for _type beside the object
 * tagged Player and copies its own inspector settings into the new EnemyCharacter before that
 * enemy's Start runs.
 */
using UnityEngine;

public class EnemyCreator : MonoBehaviour {

    public enemyType _type;
    public bool fromRight;
    public bool withWeapon;
    public float hitPower;
    public float canGoBackFor;
    public float y, z, distance;
    public float waitTime;
    public int selectedTexture, selectedWeapon;
    GameObject _ob;
    private void Start()
    {
        Vector3 chPos = GameObject.FindGameObjectWithTag("Player").transform.position;
        // When tutoShown is not "false" enemies appear 6 units to either side; otherwise a
        // right-side enemy appears 3 units away. Both sides are lowered by y, while z is added on
        // the right and subtracted on the left.
        if (StaticVariables.tutoShown != "false")
        {
            if (fromRight)
                _ob = Instantiate(EnemyManager._instance._enemisPrefab[(int)_type],
                    chPos + new Vector3(6 , -y, z),
                Quaternion.identity);
            else
                _ob = Instantiate(EnemyManager._instance._enemisPrefab[(int)_type],
                   chPos - new Vector3(6, y, z),
                   Quaternion.identity);
        }
        else if (fromRight)
            _ob = Instantiate(EnemyManager._instance._enemisPrefab[(int)_type],
                    chPos + new Vector3(3, -y, z),
                Quaternion.identity);
        else
            _ob = Instantiate(EnemyManager._instance._enemisPrefab[(int)_type],
               chPos - new Vector3(6, y, z),
               Quaternion.identity);
        EnemyCharacter _com = _ob.GetComponent<EnemyCharacter>();
        // Each creator adds 0.5 to the shared extraDistance, which staggers waiting distances: the
        // first enemy gets 6.5, the second 7, and so on until EnemyManager.After resets it.
        EnemyManager.extraDistance += 0.5f;
        _com.strength = hitPower;
        _com.canMoveBackFor = canGoBackFor;
		_com.weaponIsThere = withWeapon;
        _com._type = _type;
       _com.selectedTextureType = selectedTexture;
        _com.player = CharacterControl._instance.transform;
        _com.distance = 6 + EnemyManager.extraDistance;
        _com.waitTime = waitTime;
        _com.selectedWeapon = selectedWeapon;
       
    }
}
