/*
 * Hides and restores heart images in order, with hiddenCount tracking how many from the start of
 * the array are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class HealthDisplay
{
    [SerializeField] public RawImage[] Health;
    int hiddenCount;

    public void RemoveHealthImg()
    {
        // Needs hiddenCount below Health.Length, since it indexes the array directly.
        Health[hiddenCount].gameObject.SetActive(false);
        hiddenCount++;
    }
    public void AddHealhImg()
    {
        if (hiddenCount != 0)
        {
            Health[hiddenCount - 1].gameObject.SetActive(true);
            hiddenCount--;
        }
    }
}
