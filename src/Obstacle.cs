using UnityEngine;

public class Obstacle : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            GameManager.Instance.mPlayer.HitToDeath();
        }
        else if (other.tag.Equals("Enemy"))
        {
            // 100 damage kills any enemy whose life is at most 100.
            other.gameObject.GetComponentInParent<EnemyFish>().HitDie(100);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
