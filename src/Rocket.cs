using UnityEngine;

/// <summary>
/// Fired in pairs from the ship: flies ahead on its side and kills the first fish it touches, or
/// is gone after lifeTime seconds.
/// </summary>
public class Rocket : MonoBehaviour
{
	[HideInInspector]
	public bool mIsLeft;
	public float mSpeed = 30f;
	public float lifeTime = 3f;

	void Start ()
	{
		// Leaves the ship and turns a little out to its own side.
		transform.parent = null;
		transform.Rotate (Vector3.up, mIsLeft ? -2f : 2f);
		Destroy (gameObject, lifeTime);
	}

	void Update ()
	{
		transform.position += transform.forward * mSpeed * Time.deltaTime;
	}

	void OnTriggerEnter (Collider other)
	{
		if (!other.tag.Equals ("Enemy")) {
			return;
		}
		EnemyFish fish = other.GetComponentInParent<EnemyFish> ();
		if (fish == null || fish.isDie) {
			return;
		}
		SoundManager.Instance.PlaySoundByType (GameSoundType.BigBoom);
		fish.HitDie (fish.life);
		Destroy (gameObject);
	}
}
