/*
 * Resolves what an enemy's bite trigger touches. The player is killed, a CanBite object gets a
 * bite and a splash, and another enemy is bitten for 3 damage by a cuttle or 1 otherwise.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour {
    public EnemyFish parent;
	// Use this for initialization
	void Start () {
		
	}

	void OnTriggerEnter(Collider other)
	{
		if (parent.isDie)
		{
			return;
		}

        if (other.tag.Equals("Player"))
        {
            GameManager.Instance.mPlayer.HitToDeath();
        }
		else if (other.tag.Equals("CanBite"))
		{
			parent.anim.SetTrigger("Bite");
			SoundManager.Instance.PlaySoundByType(GameSoundType.WaterSplash);
		}
		else if (other.tag.Equals("Enemy"))
		{
			parent.anim.SetTrigger("Bite");
			parent.hitOtherFX.GetComponent<ParticleSystem>().Play();
			if (parent.isCuttle)
			{
				other.gameObject.GetComponentInParent<EnemyFish>().HitDie(3);
			}
			else
			{
				other.gameObject.GetComponentInParent<EnemyFish>().HitDie();
			}

			// The bite has already lowered the victim's life when this compares, and an attacker
			// with less life is slowed.
			if (parent.life < other.gameObject.GetComponentInParent<EnemyFish>().life)
			{
				parent.enemyAI.HitToSlow();
			}
		}
	}
}
