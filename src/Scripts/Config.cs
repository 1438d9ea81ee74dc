/*
 * Holds scene-wide tuning values read through the static inst: animation trigger names, sprite
 * pools for buildings, and timing, speed and spacing for the walking characters. Awake points inst
 * at this component and OnDestroy clears it, so readers need it after Awake and within the same
 * scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Config : MonoBehaviour
{
    public static Config inst;

    [Header("Animation")]
    public List<string> animationTriggers; 

    [Header("Sprite Config")]
    public List<Sprite> walls;
    public List<Sprite> windows;
    public List<Sprite> doors;
    /// <summary>
    /// Seconds a character stands at its start point before walking.
    /// </summary>
    public float WaitAtTapeStart = 2f;

    [Header("Movement")]
    public float AgentMoveSpeed = 4f;
    public float AgentMoveVariation = 1.5f;

    [Header("Waiting")]
    public float AgentWaitTime = 1f;
    public float VanWaitTime = 1f;

    [Header("Positioning")]
    public float PositionOffsetSize = 1.5f;
    /// <summary>
    /// Each route takes PointsToMoveThrough + 1 building targets: one start plus this many
    /// destinations.
    /// </summary>
    public int PointsToMoveThrough = 4;

    private void Awake()
    {
        inst = this;
    }

    private void OnDestroy()
    {
        inst = null;
    }

    public Vector3 GetMoveOffset()
    {
        // Offsets only along x, spread uniformly within ±PositionOffsetSize, which is ±1.5 by
        // default.
        return new Vector3(UnityEngine.Random.Range(-PositionOffsetSize, PositionOffsetSize), 0, 0);
    }

    public float GetMoveSpeed()
    {
        // With the defaults this gives 4 to 5.5 units per second, never below AgentMoveSpeed.
        return AgentMoveSpeed + UnityEngine.Random.Range(0, AgentMoveVariation);
    }
}
