/*
 * Shared hit-point counter; each LoseHp takes exactly one point, with no lower bound.
 */
using UnityEngine;

public class Health
{
    public float health;

    public void LoseHp()
    {
        health -= 1;
    }
    
}
