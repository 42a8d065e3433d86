/*
 * Tuning asset for Fortress: seconds between volleys, drift force and starting health.
 */
using UnityEngine;

[CreateAssetMenu(fileName="FortressData", menuName = "FortressData")]
public class FortressData : ScriptableObject
{
    public float fireRate;
    public float MoveSpeed;
    public int Health;
    
}
