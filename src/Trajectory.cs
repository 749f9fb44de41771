/*
 * Serializable Inspector settings: a point RectTransform, a point density and a trajectory
 * duration.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class Trajectory
{
    public RectTransform pointTransform;
    
    public float pointsDensity = 0.15f;

    public float trajectoryDuration = 1.5f;
    
}
