/*
 * Tuning asset for GhoulBehaviour: phase lengths in seconds, chase and rage forces, boss firing
 * and health.
 */
using UnityEngine;

[CreateAssetMenu(fileName="GhoudData",menuName = "GhoulData")]
public class GhoulData : ScriptableObject
{
    public float agroTime;
    public float walkSpeed;
    public float agrospeed;
    public float rageDelay;
    public float fireRate;
    public bool isBoss;
    public int Health;
}
