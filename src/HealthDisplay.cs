using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class HealthDisplay
{
    /// <summary>
    /// Images are hidden from index 0 upward; a hit with all of them hidden throws an index error.
    /// </summary>
    [SerializeField] public RawImage[] Health;
    int i;

    public void RemoveHealthImg()
    {
        Health[i].gameObject.SetActive(false);
        i++;
    }
    public void AddHealhImg()
    {
        // Restores the image hidden most recently; it does nothing when all are already showing.
        if (i != 0)
        {
            Health[i - 1].gameObject.SetActive(true);
            i--;
        }
    }
}
