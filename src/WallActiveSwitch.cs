/*
 * Collects the Wall-tagged objects at start so that ChangeActiveWall can show or hide all of them
 * at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class WallActiveSwitch : MonoBehaviour
{
    private List<GameObject> walls = new List<GameObject>();

    private void Start()
    {
        // Walls that are inactive at start are not found and so are never toggled.
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Wall");
        foreach(var wall in gameObjects)
        {
            walls.Add(wall);
        }
    }

    public void ChangeActiveWall(bool active)
    {
        foreach(var wall in walls)
        {
            wall.SetActive(active);
        }
    }
}
