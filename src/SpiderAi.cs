/*
 * Tuning asset for SpiderBehaviour: idle and dash forces and starting health.
 */
using UnityEngine;
[CreateAssetMenu(fileName ="SpiderData",menuName = "SpiderData")]
public class SpiderAi : ScriptableObject
{
    public float moveSpeed;
    public float DashSpeed;
    public float agrresionRating;
    public int Health;

}
