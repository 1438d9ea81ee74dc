/*
 * Drives a car across the screen from its start to the point mirrored across x = 0, then snaps it
 * back to the start and picks a new random speed, forever.
 */
using UnityEngine;

public class LoopingCar : MonoBehaviour
{
    private Vector3 startPosition;
    private Vector3 endPosition;
    private float moveSpeed;
    private float modifier = 1;

    private void Start()
    {
        startPosition = transform.position;
        endPosition = startPosition;
        // Mirroring x means a car placed at x = 0 has end equal to start and snaps back every
        // frame.
        endPosition.x *= -1;
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        // Flips the sprite when the car travels right.
        spriteRenderer.flipX = endPosition.x > startPosition.x;
        // Integer Range excludes the max: 120 to 179 at first, and 110 to 249 after each loop.
        moveSpeed = Random.Range(120, 180);
        if(spriteRenderer.flipX) {
            modifier *= -1;
        }
    }

    private void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, endPosition, moveSpeed * Time.deltaTime);
        if(transform.position == endPosition)
        {
            transform.position = startPosition;
            UpdateMoveSpeed();
        }
    }

    private void UpdateMoveSpeed()
    {
        moveSpeed = Random.Range(110, 250);
    }
}
