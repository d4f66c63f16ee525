using UnityEngine;

public class Icebreg : MonoBehaviour
{
    public GameObject iceBregPrefab;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Replaced by its prefab when an enemy or the player touches it.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy" || other.tag == "Player")
        {
            Instantiate(iceBregPrefab, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
