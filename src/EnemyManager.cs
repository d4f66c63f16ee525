/*
 * Spawns enemies around the player on a repeating timer that StartCreateEnemy starts and
 * StopCreateEnemy stops. Each CreateEnemy call adds at most one enemy, held under a score-based
 * limit. Every spawn is tracked in enemyInWorld, and EnemyFish removes itself from that list when
 * it is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    // Use this for initialization
    public static EnemyManager Instance;
    public List<EnemyFish> enemyPrefabs;
    [HideInInspector]
    public List<EnemyFish> enemyInWorld;

    public float creatDelay = 5;
    public float creatSpeed = 5;
    private int totalNum = 4;

	void Start()
    {
        // Instance is set in Start, so callers that use it must run after this.
        Instance = this;
		enemyInWorld = new List<EnemyFish>();
	}

    int isHasWhileNum()
    {
        int num = 0;
        for (int i = 0; i < enemyInWorld.Count; i++)
        {
            if (enemyInWorld[i].name.Contains("010"))
            {
                num++;
            }
        }
        return num;
    }

	int isHasCuttleNum()
	{
		int num = 0;
		for (int i = 0; i < enemyInWorld.Count; i++)
		{
			if (enemyInWorld[i].name.Contains("080"))
			{
				num++;
			}
		}
		return num;
	}

	public void CreateEnemy()
    {
		if (PlayerPrefs.GetInt("Tutorial", 0) <= 0)
		{
			return;
		}

        totalNum = 4 + GameManager.Score / 50;
		// The limit is 4 plus one per 50 points, e.g. 6 at Score 120. Enemies whose name contains
		// "080" don't count toward it.
		if (enemyInWorld.Count - isHasCuttleNum() >= totalNum)
        {
            return;
        }

        EnemyFish enemy;
        Transform playerTransform = null;

        if (GameManager.Instance.mPlayer == null) return;
        playerTransform = GameManager.Instance.mPlayer.transform;

        // Above 100 points, prefab 3 is spawned while fewer than 1 + Score/150 enemies with "010"
        // in their name exist, e.g. fewer than two at Score 160.
        if (GameManager.Score > 100 && isHasWhileNum() < 1 + GameManager.Score / 150)
        {
            enemy = Instantiate(enemyPrefabs[3]);
            enemy.transform.parent = transform;
        }
        else
        {
            int fishMaxNum = 2;
            if (GameManager.Score > 50)
            {
                fishMaxNum = 3;
            }
            else
            {
                fishMaxNum = 2;
            }
			
            // Integer Random.Range excludes its maximum, so this picks prefab 0 or 1, or 0 to 2
            // once Score passes 50.
            enemy = Instantiate(enemyPrefabs[UnityEngine.Random.Range(0, fishMaxNum)]);
            enemy.transform.parent = transform;
        }

        if (playerTransform != null)
        {
            float angle = UnityEngine.Random.Range(0, 360);
            // Places the enemy 50 units from the player on the horizontal plane, at the player's
            // height.
            enemy.transform.position = playerTransform.position + new Vector3(50 * Mathf.Cos(angle), 0, 50 * Mathf.Sin(angle));
        }

        enemyInWorld.Add(enemy);
    }

    public void StartCreateEnemy()
    {
        InvokeRepeating("CreateEnemy", creatDelay, creatSpeed);
    }

    public void StopCreateEnemy()
    {
        CancelInvoke("CreateEnemy");
    }
}
