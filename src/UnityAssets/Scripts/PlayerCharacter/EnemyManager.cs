/*
 * Holds the enemy list, the texture, mesh and prefab tables the enemies read, and the choice of
 * which enemy may attack. Enemies add themselves in their Start and remove themselves after death.
 * After runs on a delay and makes the first selection once the enemies have registered; SetNext,
 * SetNextFromEnemy and SetNextTuto change it later while keeping GameManager's target count
 * current.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour {

    [HideInInspector]
    public List<EnemyCharacter> _enemies;
    public EnemyCharacter selectedEnemy;
    public static EnemyManager _instance;
    public Mesh[] weaponMeshes;
    public Texture[] _enemy1;
    public Texture[] _enemy2;
    public Texture[] _enemy3;
    public Texture[] _enemy4;
    public Texture[] _enemy5;
    public Texture[] _enemy5Shirts;
    public GameObject[] _enemisPrefab;
    public static float extraDistance;
    /// <summary>
    /// The static _instance is claimed only when it is empty and is cleared on disable, so enemies
    /// and creators reach the enabled manager through it.
    /// </summary>
    private void OnEnable()
    {
        if (_instance == null)
            _instance = this;
    }
    private void OnDisable()
    {
        if (_instance != null)
            _instance = null;
    }
    // Use this for initialization
    void Start () {
		// The delay lets enemies spawned at start run their own Start and register before a
		// selection is made: 1 second while tutoShown is "false", otherwise 3.5.
		if(StaticVariables.tutoShown == "false")
        {
            Invoke("After", 1.0f);
        }
        else
            Invoke("After", 3.5f);
	}
    void After()
    {
        extraDistance = 0;
        if (_enemies.Count == 0)
            return;
        // While tutoShown is "false" the first right-side enemy is selected; otherwise, or when
        // every enemy is on the left, one is chosen at random.
        if (StaticVariables.tutoShown == "false")
        {
            foreach (var item in _enemies)
            {
                if (!item.fromLeft)
                {
                    _instance.selectedEnemy = item;
                    CharacterControl._instance.selectedEnemyHealth = item.healthVal;
                    GameManager._instance.currentTargetCount = _enemies.Count;
                    print("EnemyCount : " + _enemies.Count);
                    return;
                }
            }
        }
        int index = Random.Range(0, _enemies.Count);
        _instance.selectedEnemy = _enemies[index];

        CharacterControl._instance.selectedEnemyHealth = _enemies[index].healthVal;
        GameManager._instance.currentTargetCount = _enemies.Count;

    }

    // Update is called once per frame
    void Update () {
		
	}
    void SetOneEnemytoHit()
    {

    }
    public void SetNextTuto()
    {
        foreach (var item in _enemies)
        {
            if (item.fromLeft)
            {
                _instance.selectedEnemy = item;
                CharacterControl._instance.selectedEnemyHealth = item.healthVal;
                GameManager._instance.currentTargetCount = _enemies.Count;
                return;
            }
        }
    }
    public void SetNext()
    {

        if (_enemies.Count > 0)
        {
            selectedEnemy = _enemies[Random.Range(0, _enemies.Count)];
        }
        else
        {
            GameManager._instance.OnlevelComplete();
            selectedEnemy = null;
        }
        GameManager._instance.currentTargetCount = _enemies.Count;

    }
    /// <summary>
    /// Swaps the selection only when more than 3 enemies remain, so with 3 or fewer a retreating
    /// enemy stays selected.
    /// </summary>
    public void SetNextFromEnemy()
    {
        if (_enemies.Count > 3)
        {
            selectedEnemy = _enemies[Random.Range(0, _enemies.Count)];
        }
    }
   public void CreateEnemy(enemyType _type,bool fromRight)
    {
        Vector3 chPos = CharacterControl._instance.transform.position;

      int type  = (int)_type;

        // The spawn gap is 5, 6 or 7 units, since the int range excludes 8; After then reselects a
        // target one second later.
        int dist = Random.Range(5, 8);
        if (fromRight)
            Instantiate(_enemisPrefab[type], chPos + new Vector3(dist, -0.15f, 0), Quaternion.identity);
        else
            Instantiate(_enemisPrefab[type], chPos - new Vector3(dist, 0.15f, 0), Quaternion.identity);

        Invoke("After", 1);
    }
   
}
