/*
 * Steers an enemy in bursts: every AITimeGap seconds it snapshots the direction to the player,
 * then Update turns toward that fixed direction while always moving forward. Speed, turn rate and
 * gap are rolled once in Awake. HitToSlow halves speed, which Update restores, and ActiveAI forces
 * an immediate retarget.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    public Vector2 speedRegion = new Vector2(10f, 15f);
    public Vector2 turnSpeedRegion = new Vector2(8f, 12f);
    public Vector2 AITimeRegion = new Vector2(0.8f, 1.5f);

	public float mSpeed = 5.0f;
	public float turningSpeed = 3.0f;
    public float AITimeGap = 1.0f;

    [HideInInspector]
    public bool death = false;

    private Transform mTrans;
	private Transform target;
	private Vector3 targetRotate;
    private float AITime = 0.0f;
    private float initSpeed = 0.0f;


	void Awake()
    {
		mTrans = transform;
        mSpeed = Random.Range(speedRegion.x, speedRegion.y);
        // Turn rate gains 0.01 per point of score, e.g. 2 extra at Score 200. This reads
        // GameManager.Score, so GameManager.Instance must already be set.
        turningSpeed = Random.Range(turnSpeedRegion.x, turnSpeedRegion.y) + GameManager.Score * 0.01f;
        AITimeGap = Random.Range(AITimeRegion.x, AITimeRegion.y);
        initSpeed = mSpeed;
    }

    void OnEnable()
    {
        if (target != null)
        {
            targetRotate = target.position - transform.position;
        }
        AITime = AITimeGap;
    }

    // Update is called once per frame
    void Update()
    {
        if (death) return;

        if (mSpeed < initSpeed)
        {
            // Regains 6 units per second, so a speed of 12 halved to 6 recovers in about one
            // second.
            mSpeed += Time.deltaTime * 6;
        }

        UpdateInput();
        // A zero direction is skipped because LookRotation needs a non-zero vector.
        if (target != null && targetRotate != Vector3.zero)
        {
            mTrans.rotation = Quaternion.Slerp(mTrans.rotation, Quaternion.LookRotation(targetRotate), turningSpeed * Time.deltaTime);
        }

        mTrans.position += mTrans.rotation * Vector3.forward * mSpeed * Time.deltaTime;
    }

	void UpdateInput(){
        if (GameManager.Instance.mGameSate == E_GameState.GameOver)
        {
            return;
        }


        if (GameManager.Instance.mPlayer == null) return;
        target = GameManager.Instance.mPlayer.transform;

		AITime -= Time.deltaTime;
		if (AITime <= 0)
		{
			AITime = AITimeGap;
			targetRotate = target.position - transform.position;
		}
	}

    public void HitToSlow()
    {
        mSpeed = initSpeed / 2;
    }

    public void ActiveAI()
    {
        AITime = 0.0f;
    }


}
