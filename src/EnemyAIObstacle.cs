/*
 * When an obstacle enters this trigger on a living enemy, it makes the parent EnemyAI re-aim at
 * the player on its next Update.
 */
using UnityEngine;

public class EnemyAIObstacle : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }


    void OnTriggerEnter(Collider other)
    {
        if(GetComponentInParent<EnemyFish>().isDie)
        {
            return;
        }

        if (other.tag.Equals("Obstacle"))
        {
            GetComponentInParent<EnemyAI>().ActiveAI();
        }
    }
}
