using UnityEngine;

public class RandInstantiate : MonoBehaviour
{
    public GameObject[] gos; //A variable we can put elements inside of.
    public Transform[] spawnPoints; //The random spawn points of the gameObjects.
    private float coolDown; //The coolDown of the object we randomly instantiate.
    private float timer; //A variable used to time the cooldown of our randomly spawned objects.
    private int RandNum;

    void Start()
    {
        timer = 0;
        coolDown = 2f;
    }


    void Update()
    {
        //Used to time the pickups spawn point, that way the level wont be too full at a given time.
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        if (timer < 0)
        {
            // Clamping to zero makes the exact comparison with 0 below reliable.
            timer = 0;
        }
        if (timer == 0)
        {
            GameObject randomObject = gos[Random.Range(0, gos.Length)];
            Transform spawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)];
            Instantiate(randomObject, spawnPoint.position, spawnPoint.rotation);
            timer = coolDown;
        }
    }

}
