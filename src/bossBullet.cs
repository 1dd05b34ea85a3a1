/*
 * Boundary holds a min and a max corner, both starting at zero; Knife adds nothing to Projectile.
 */
using UnityEngine;

public class Boundary
{
    public Vector2 min = Vector2.zero;
    public Vector2 max = Vector2.zero;
}

public class Knife : Projectile
{}
