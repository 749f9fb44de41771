/*
 * Holds a platform's transform, collider, two Vector2 bounds and Platform component.
 */
using UnityEngine;

public class PreloadedPlatforms
{
    public Transform platformTransform;
    public Collider2D platformCollider;
    public Vector2 minPos;
    public Vector2 maxPos;
    public Platform platform;
}
