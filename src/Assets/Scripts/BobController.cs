/*
 * Moves one walking character through a shuffled route of building points and lets the player pick
 * it afterwards. Awake collects every Buildings object flagged isATarget. StartTapeProcess chooses
 * a route, then starts MovementLoop, which places the character at the route's start, walks it to
 * each later point with an animation and pause at each stop, and sets the finished flag that
 * TapeActionController polls. A character marked special keeps its route and trigger order on any
 * later call, while others reshuffle each time. During the decision phase a click clears the
 * waiting flag on every character and hands this one to the van.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BobController : MonoBehaviour
{
    private List<Transform> interactionPoints;
    /// <summary>
    /// Route for the current playback: one start point plus PointsToMoveThrough destinations,
    /// rebuilt only when StartTapeProcess reshuffles.
    /// </summary>
    private Transform[] actionsForCurrentTapeStored;
    public SpriteRenderer shadow;

    /// <summary>
    /// Shuffled trigger order fixed once for the special character; currentTriggers is a fresh copy
    /// of it for each playback.
    /// </summary>
    private Queue<string> orderedAnimationTriggers;
    private Queue<string> currentTriggers;
    private Animator animator;
    private SpriteRenderer spriteRenderer;
    private Vector3 targetPosition;
    private float currentMoveSpeed;
    private float currentWaitTime;
    private bool isTapeSetup;
    private bool isFinished;
    private bool isSpecial;
    private bool isWaitingOnDecision;

    private Vector3 individualOffset;

    /// <summary>
    /// Cached on the first playback so later routes start from the same building and leave it out
    /// of their destinations.
    /// </summary>
    private Transform startLocation;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        interactionPoints = new List<Transform>();
        Buildings[] allTargets = FindObjectsOfType<Buildings>();
        for (int i = 0; i < allTargets.Length; i++)
        {
            if(allTargets[i].isATarget)
            {
                interactionPoints.Add(allTargets[i].transform);
            }
        }
    }
    
    public void StartTapeProcess()
    {
        shadow.enabled = false;
        isFinished = false;
        // Stops any earlier MovementLoop or HighlightBob, so a restart never leaves two loops
        // driving the same transform.
        StopAllCoroutines();
        if(!isTapeSetup || !isSpecial)
        {
            currentMoveSpeed = Config.inst.GetMoveSpeed();
            currentWaitTime = Config.inst.AgentWaitTime;
            int randomTapeSeed = UnityEngine.Random.Range(0, 10000);
            System.Random rnd = new System.Random(randomTapeSeed);
            // Ordering by a random key per item shuffles the target list with this call's seed.
            List<Transform> currentList = interactionPoints.OrderBy(item => rnd.Next()).ToList(); // some kind of random seed
            individualOffset = Config.inst.GetMoveOffset();

            if(startLocation != null)
            {
                // remove this from the list
                currentList.Remove(startLocation);
            }
            // Needs at least PointsToMoveThrough + 1 targets, or GetRange throws; with the default
            // 4 this takes 5 points.
            actionsForCurrentTapeStored = currentList.GetRange(
                0,
                Config.inst.PointsToMoveThrough + 1).ToArray();
            isTapeSetup = true;

            if(isSpecial)
            {
                List<string> startingValues = Config.inst.animationTriggers;
                // Reuses the same rnd, so the trigger order follows on from the route shuffle.
                orderedAnimationTriggers = new Queue<string>(startingValues.OrderBy(item => rnd.Next()).ToArray());
            }
        }

        if(orderedAnimationTriggers != null)
        {
            currentTriggers = new Queue<string>(orderedAnimationTriggers);
        }

        // start by moving towards the new location? 
        StartCoroutine(MovementLoop(actionsForCurrentTapeStored));
    }

    private IEnumerator MovementLoop(Transform[] storedActions)
    {
        // make a copy of the target array
        Stack<Transform> actionsForCurrentTapeRunning = new Stack<Transform>(storedActions);
        
        // move to the first position, and then remove it
        Transform firstPosition = actionsForCurrentTapeRunning.Pop();

        // cache it if we haven't already
        if(startLocation == null)
        {
            startLocation = firstPosition;
        }

        // Only the first playback uses the popped point as the start; later ones discard it and
        // start at the cached startLocation.
        transform.position = startLocation.position + individualOffset;

        yield return new WaitForSeconds(Config.inst.WaitAtTapeStart);

        // move to the next position
        targetPosition = actionsForCurrentTapeRunning.Pop().position + individualOffset;
        // Flips the sprite to face left when the next target lies to the left.
        spriteRenderer.flipX = transform.position.x > targetPosition.x;
        animator.SetTrigger("Walk");
        
        // Leaves only after arriving at the last target, because arrivals with points remaining
        // assign a new target first.
        while(transform.position != targetPosition)
        {
            // update position towards currentTarget location
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, currentMoveSpeed * Time.deltaTime);

            // wait for the next frame
            yield return null;

            // once we finish, update our value 
            if(transform.position == targetPosition)
            {
                // remove the next value from our queue
                if(actionsForCurrentTapeRunning.Count > 0)
                {
                    // play some kind of random animation
                    animator.SetTrigger(GetTriggerString());

                    // queue up next spot
                    targetPosition = actionsForCurrentTapeRunning.Pop().position + individualOffset;
                    spriteRenderer.flipX = transform.position.x > targetPosition.x;

                    // wait for X seconds
                    yield return new WaitForSeconds(currentWaitTime);

                    // back to walk
                    animator.SetTrigger("Walk");
                }
                else
                {
                    // With 4 destinations, triggers play on arrivals 1 to 3 and Idle on arrival 4.
                    animator.SetTrigger("Idle");
                }
            }
        }
        // Read by TapeActionController.Update through IsFinished.
        isFinished = true;
    }

    private string GetTriggerString()
    {
        if(!isSpecial)
        {
            List<string> animationTriggers = Config.inst.animationTriggers;
            return animationTriggers[UnityEngine.Random.Range(0, animationTriggers.Count)];
        }
        // Dequeue throws on an empty queue, so the special character needs at least
        // PointsToMoveThrough - 1 trigger names.
        return currentTriggers.Dequeue();
    }

    public bool IsFinished()
    {
        return isFinished;
    }

    public void MakeSpecial()
    {
        isSpecial = true;
        // Only changes the GameObject's name, which makes the special one easy to spot in the
        // hierarchy.
        name += " is special";
    }

    private void OnMouseDown()
    {
        // Clicks count only during the decision phase; OnMouseDown also needs a collider on this
        // object.
        if(isWaitingOnDecision)
        {
            BobController[] allBobs = FindObjectsOfType<BobController>();
            for (int i = 0; i < allBobs.Length; i++)
            {
                allBobs[i].isWaitingOnDecision = false;
            }

            TapeActionController.instance.GoGoGo();
            VanController.instance.ActivateVan(this);
        }
    }

    public void AllowClick(bool isDecisionTime)
    {
        shadow.enabled = true;
        isWaitingOnDecision = isDecisionTime;
        // With false, HighlightBob skips its loop and just resets the colour to white.
        StartCoroutine(HighlightBob());
    }

    private IEnumerator HighlightBob()
    {
        float duration = 0.5f;
        float timer = duration;
        while(isWaitingOnDecision)
        {
            timer -= Time.deltaTime;
            if(timer <= 0)
            {
                // Swaps between white and black every half second while the character can be
                // picked.
                spriteRenderer.color = spriteRenderer.color == Color.white ? Color.black : Color.white;
                timer = duration;
            }
            yield return null;
        }

        spriteRenderer.color = Color.white;
    }
}
