/*
 * Gives each building a random look at Start: every child sprite renderer takes the root
 * renderer's colour, the wall, door and windows get random sprites from Config and the root's
 * sorting layer, and the building shifts up or down by as much as one unit. Windows draw from a
 * System.Random shared by all buildings, while wall, door and height use Unity's Random.
 * BobController reads isATarget to choose walking destinations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Buildings : MonoBehaviour
{
    public SpriteRenderer wall;
    public SpriteRenderer door;
    public List<SpriteRenderer> windows;

    /// <summary>
    /// Static, so one generator is shared by every building and seeded only by the first building
    /// that runs Start.
    /// </summary>
    private static System.Random rnd;
    private SpriteRenderer referenceSpriteRenderer;
    public bool isATarget;

    private void Start()
    {
        referenceSpriteRenderer = GetComponent<SpriteRenderer>();
        if(rnd == null)
        {
            rnd = new System.Random(Random.Range(0, 4444));
        }
        Color referenceColor = referenceSpriteRenderer.color;
        foreach (var r in GetComponentsInChildren<SpriteRenderer>())
        {
            r.color = referenceColor;
        }

        // Relies on Config.inst, which Config sets in its Awake before any Start runs.
        wall.sprite = Config.inst.walls[Random.Range(0, Config.inst.walls.Count)];
        wall.sortingLayerName = referenceSpriteRenderer.sortingLayerName;
        door.sprite = Config.inst.doors[Random.Range(0, Config.inst.doors.Count)];
        door.sortingLayerName = referenceSpriteRenderer.sortingLayerName;
        foreach (var windowRenderer in windows)
        {
            int index = rnd.Next(Config.inst.windows.Count);
            windowRenderer.sprite = Config.inst.windows[index];
            windowRenderer.sortingLayerName = referenceSpriteRenderer.sortingLayerName;
        }

        // CHANGE THE Y VALUE??
        float randomY = 1f;
        Vector3 randomPos = transform.position;
        // Float Range includes both ends, so y moves by anywhere from -1 to +1.
        randomPos.y += Random.Range(-randomY, randomY);
        transform.position = randomPos;
    }
}
