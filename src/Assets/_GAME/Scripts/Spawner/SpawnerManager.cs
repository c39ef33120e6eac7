/*
 * Drives one stage. LoadLevel reads the stage's grid from a text resource and turns each nonzero
 * cell into a target position, taken from the SelectArea with that row and column. Enemies then
 * fly in waves of up to six along a random entry path, one wave every five seconds. Once as many
 * enemies have spawned as the grid had cells, attack rounds begin: one to five random live enemies
 * fly a random path, and the next round starts when they have all finished or died. When no live
 * enemies remain, it polls until no enemies or enemy bullets are left and then shows victory.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween.Path;
using Rooster;
using UnityEngine;

[System.Serializable]
public class SpawnItem
{
    public Transform spawnPoint;
    public List<HOPath> pathList;
}

public class EnemyPosition
{
    public Vector3 position;
    public int id;
}

public class SpawnerManager : MonoBehaviour
{
	public const int MAX_LEVEL = 60;

    private static SpawnerManager instance;
    public static SpawnerManager Instance
    {
        get
        {
			if (instance == null)
			{
				instance = FindObjectOfType<SpawnerManager>();
			}
			return instance;
        }
    }

    public List<Enemy> enemyList;
    public List<Boss> bossList;
    public List<SpawnItem> spawnList;
    public List<HOPath> pathFlies;
    public List<HOPath> pathBoss;
    public List<Transform> pathEnds;
    public List<Gift> giftList;
    public SpaceShip ship;
    /// <summary>
    /// Grid from the level file, read as 5 rows by 7 columns; each value is an enemy id, and 0
    /// means an empty cell.
    /// </summary>
    private int[][] levels;
    private SelectArea[] maps;
    [HideInInspector]
    public List<EnemyPosition> levelDataList = new List<EnemyPosition>();
    /// <summary>
    /// Enemies spawned so far, compared with levelCount to detect the last one.
    /// </summary>
    private int numberEnemy;
    private int nextLevel = 1;
    private int levelCount;

    private List<Enemy> enemyActiveList = new List<Enemy>();

    void Start ()
    {
        // The level popup runs first, and LoadLevel waits for its callback.
        nextLevel = GameSharePref.GetCurrentStage();

        maps = FindObjectsOfType<SelectArea>();

        UIManager.Instance.ShowLevelPopup(nextLevel, () =>
            {
                LoadLevel();
            });
    }

    public void LoadLevel()
    {
        var level = GameSharePref.GetCurrentStage();

        // Loads the resource named "level" plus the stage number, for example level3 for stage 3.
        LevelData ld = LevelLoader.ParserDataFromTxtFile<LevelData>("level" + level);

        levels = ld.levels;

        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                if (levels[i][j] != 0)
                {
                    // SingleOrDefault expects exactly one SelectArea per row and column in the
                    // scene and throws if it finds more than one.
                    var m = maps.SingleOrDefault((d) => d.row == i && d.column == j);

                    levelDataList.Add(new EnemyPosition()
                            {
                                position = m.transform.position,
                                id = levels[i][j]
                            });
                }
            }
        }

        // Total to spawn, fixed here before the waves start removing entries.
        levelCount = levelDataList.Count;

        SpawnerEnemies();

        if (ld.IsBoss)
        {
            SpawnBoss();
        }
    }

    List<Enemy> attackingEnemies = new List<Enemy>();

    public void SpawnBoss()
    {
        var boss = bossList[Random.Range(0, bossList.Count)];

        PoolUtils.Spawn<Boss>(boss.transform, new Vector3(0, 7, 0), Quaternion.identity);
    }

    public void SpawnerEnemies()
    {
        List<EnemyPosition> positions = new List<EnemyPosition>();

        // Takes the first six pending positions at most; with 14 pending, the waves are 6, 6 and
        // 2.
        var count = levelDataList.Count < 6 ? levelDataList.Count : 6;

        for (int i = 0; i < count; i++)
        {
            positions.Add(levelDataList[i]);
        }

        if (levelDataList.Count > 0)
        {
            SpawnItem spawnItem = spawnList[Random.Range(0, spawnList.Count)];

            // One path is chosen per wave, so the whole wave follows the same route.
            HOPath path = spawnItem.pathList.ElementAtOrDefault(Random.Range(0, spawnItem.pathList.Count));

            for (int i = 0; i < positions.Count; i++)
            {
                // Picks the prefab whose id matches the grid value; ids must be unique in
                // enemyList.
                Enemy enemy = enemyList.SingleOrDefault((d) => d.id == positions[i].id);

                // Staggers departures by 0.2 seconds, so the sixth enemy leaves after 1 second.
                StartCoroutine(SpawnEnemy(enemy, i * 0.2f, spawnItem.spawnPoint, path, positions[i].position));
            }

            foreach (var item in positions)
            {
                levelDataList.Remove(item);
            }

            // Schedules the next wave; once the list is empty the call does nothing, which ends
            // the chain.
            StartCoroutine("ReplaySpawn");

            positions.Clear();
        }
    }

    IEnumerator ReplaySpawn()
    {
        yield return new WaitForSeconds(5);

        SpawnerEnemies();
    }

    IEnumerator SpawnEnemy(Enemy enemy, float time, Transform spawnPoint, HOPath path, Vector3 endPoint)
    {
        yield return new WaitForSeconds(time);

        Enemy enm = PoolUtils.Spawn<Enemy>(enemy.transform, spawnPoint.position, Quaternion.identity);

        enm.EnemyMove(path, endPoint);

        enemyActiveList.Add(enm);

        numberEnemy++;

        // Counted at actual spawn time, after each delay, so attacks begin five seconds after the
        // last staggered enemy appears.
        if (numberEnemy >= levelCount)
        {
            StartCoroutine("Attack");
        }
    }

    IEnumerator Attack()
    {
        yield return new WaitForSeconds(5);

        EnemyStartingAttack();
    }

    public void EnemyStartingAttack()
    {
        List<Enemy> enms = enemyActiveList.Where((d) => d.gameObject.activeSelf).ToList();

        // Stops the previous round's watcher before a new round starts, so only one watcher runs
        // at a time.
        StopCoroutine("CheckEnemyFlyingAttack");

        if (enms.Count <= 0)
        {
            StartCoroutine("CheckNextLevel");
        }
        else
        {
            // The integer Random.Range excludes its upper bound, giving 1 to 5; the result is then
            // capped at the number of live enemies.
            int count = Random.Range(1, 6);

            count = count > enms.Count ? enms.Count : count;

            attackingEnemies.Clear();

            // Ordering by fresh GUIDs shuffles the list, so Take returns a random subset.
            attackingEnemies = enms.OrderBy((d) => System.Guid.NewGuid()).Take(count).ToList();

            HOPath path = pathFlies[Random.Range(0, pathFlies.Count)];

            for (var i = 0; i < attackingEnemies.Count; i++)
            {
                attackingEnemies[i].Attack(path);
            }

            StartCoroutine("CheckEnemyFlyingAttack");
        }
    }

    IEnumerator CheckEnemyFlyingAttack()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.4f);

            // A round is over when every attacker is either inactive or reports IsEndAttack.
            List<Enemy> enms = attackingEnemies.Where((d) => d.gameObject.activeSelf && !d.IsEndAttack).ToList();

            if (enms.Count <= 0)
            {
                EnemyStartingAttack();
            }
        }
    }

    IEnumerator CheckNextLevel()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            // Tag searches return only active objects.
            var enms = GameObject.FindGameObjectsWithTag("Enemy");

            var bullets = GameObject.FindGameObjectsWithTag("BulletEnemy");

            if (enms.Length == 0 && bullets.Length == 0)
            {
                Win();

                StopCoroutine("CheckNextLevel");
            }
        }
    }

    public void Win()
    {
        UIManager.Instance.ShowVictory();
    }
}
