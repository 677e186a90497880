/*
 * Each left click opens a one-second window, and during it a warp prefab spawns at this position
 * rotated 90 degrees on X. Spawns happen at most once per rate seconds, and each warp is destroyed
 * after one second. Start sets timer to 0, so nothing spawns before the first click.
 */
using UnityEngine;

public class WarpGeneration : MonoBehaviour
{
    public GameObject warpPrefab;
    public float rate;
    private float cooldown;
    public float timer = 1;
    // Start is called before the first frame update
    void Start()
    {
        cooldown = 0;
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        timer = timer - Time.deltaTime;
        cooldown = cooldown + Time.deltaTime;

        if (Input.GetMouseButtonDown(0))
            timer = 1;

        if (0 < timer)
            Generation();
    }

    private void Generation()
    {
        // The cooldown is reset only when a warp spawns, so it keeps counting between click
        // windows.
        if (cooldown > rate)
        {
            GameObject warp = Instantiate(warpPrefab, transform.position, Quaternion.Euler(90, 0, 0));
         
            Destroy(warp, 1);
            cooldown = 0;
        }
    }
}
