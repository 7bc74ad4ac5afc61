using UnityEngine;

public class HealOrManaScript : MonoBehaviour
{
    void Start()
    {
        transform.position = RandomSpawnLocation();
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0f, 30 * Time.deltaTime, 0);
    }
    private Vector3 RandomSpawnLocation()                           //Randomizes the spawn position of the power up
    {
        return new Vector3(Random.Range(-30, 30), 1, Random.Range(-30, 30));
    }
}
