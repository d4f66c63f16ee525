using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(EnemyAI))]
public class EnemyFish : MonoBehaviour
{
    public Animator anim;
    public GameObject meshBody;
    public GameObject deathFX;
    public GameObject hitOtherFX;
    public GameObject enemyTrail;
    public bool isCuttle = false;

    public int life = 3;
    public int score = 3;
    public float dieSpeedDown = 0.5f;

    [HideInInspector]
    public EnemyAI enemyAI;
    [HideInInspector]
    public bool isDie;
	[HideInInspector]
	public bool isDestroy;

    // Use this for initialization
    void Awake ()
    {
        enemyAI = GetComponent<EnemyAI>();

    }
	
	void OnEnable()
	{
		// Death flags are reset each time the object is enabled, and the trail appears half a
		// second later.
		isDie = false;
		isDestroy = false;
        enemyAI.death = false;
        Invoke("ShowTrail", 0.5f);
    }

	void Update()
	{
		if (isCuttle)
		{
			if (GameManager.Instance.mPlayer != null && Vector3.Distance(transform.position, GameManager.Instance.mPlayer.transform.position) > 40)
			{
				EnemyManager.Instance.enemyInWorld.Remove(this);
				Destroy(gameObject);
			}
		}
	}

	void OnTriggerEnter(Collider other)
    {

    }


    public void HitDie(int hit = 1)
    {
        // Life can go below zero; the death branch runs once, on the first hit that takes it to
        // zero or under.
        life -= hit;
        if (life <= 0 && !isDie)
        {
            enemyAI.death = true;
            isDie = true;
            Instantiate(deathFX, transform);
            GameManager.Score += score;
            StartCoroutine("ToDie");
        }
    }

    void ShowTrail()
    {
        enemyTrail.SetActive(true);
    }

    IEnumerator ToDie()
    {
        // Hides the body after 0.5 s and removes the object 0.8 s later, 1.3 s after death in all.
        yield return new WaitForSeconds(0.5f);
        meshBody.SetActive(false);
        yield return new WaitForSeconds(0.8f);
        isDestroy = true;
        Destroy(gameObject);
        EnemyManager.Instance.enemyInWorld.Remove(this);
    }

    IEnumerator ToDown(float downSpeed)
    {
        // Sinks by downSpeed every 0.1 s, e.g. 0.5 gives 5 units per second, until it is below y =
        // -3.
        while (!isDestroy)
        {
            yield return new WaitForSeconds(0.1f);
            if (transform.position.y < -3f)
            {
                isDestroy = true;
                Destroy(gameObject);
                EnemyManager.Instance.enemyInWorld.Remove(this);
                break;
            }
            transform.position += Vector3.down * downSpeed;
        }
        yield return null;
    }
}
