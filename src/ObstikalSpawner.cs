/*
 * On Awake, picks one of eight pattern values at random and fills the paired positions and Scales
 * lists with eight entries for that pattern. It then instantiates eight obstacle copies and sizes,
 * places and parents them to this object. Four values (none, none1, none2, none3) match no case,
 * so half of all draws spawn nothing. Entries with zero scale keep the count at eight while
 * leaving that block with no size.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstikalSpawner : MonoBehaviour
{
    public List<GameObject> obsticals;
    public GameObject BlockToMove;
    public GameObject obstical;
    
    /// <summary>
    /// spawned is not serialized and starts false, so the pattern is drawn on every Awake and any
    /// value set on spawnPaterns is replaced.
    /// </summary>
    bool spawned = false;

    
    public SpawnPaterns spawnPaterns;

    public List<Vector3> positions;
    public List<Vector3> Scales;

    public enum SpawnPaterns
    {
        Antree,
        sqaure,
        corner,
        none,
        HalfAntree,
        none1,
        none2,
        none3,
    }

    private void Awake() {
        if (!spawned) {
            // The int overload of Random.Range excludes 8, giving 0 to 7, which is one value per
            // enum member in declaration order.
            spawnPaterns = (SpawnPaterns)Random.Range(0, 8); spawned = true;
        }
        

        switch (spawnPaterns) {
            case SpawnPaterns.Antree:
                // Offsets are subtracted in SetPositions, so each block lands at the negated
                // offset: (-5.5, 2.5) puts a block 5.5 to the right of this object and 2.5 below
                // it.
                positions.Add(new Vector3(-5.5f, 2.5f, 0));
                // A zero scale collapses this block; the first four entries of this pattern only
                // fill slots.
                Scales.Add(new Vector3(0, 0, 0));

                positions.Add(new Vector3(-5.5f, -2.5f, 0));
                Scales.Add(new Vector3(0, 0, 0));

                positions.Add(new Vector3(5.5f, 2.5f, 0));
                Scales.Add(new Vector3(0, 0, 0));

                positions.Add(new Vector3(5.5f, -2.5f, 0));
                Scales.Add(new Vector3(0, 0, 0));

                positions.Add(new Vector3(2.5f, 5.5f, 0));
                Scales.Add(new Vector3(1, 7, 1));

                positions.Add(new Vector3(-2.5f, 5.5f, 0));
                Scales.Add(new Vector3(1, 7, 1));

                positions.Add(new Vector3(-2.5f, -5.5f, 0));
                Scales.Add(new Vector3(1, 7, 1));

                positions.Add(new Vector3(2.5f, -5.5f, 0));
                Scales.Add(new Vector3(1, 7, 1));

                SpawnBlocks();
                SetPositions(); 
                break;
            case SpawnPaterns.sqaure:
                positions.Add(new Vector3(-4, 4.5f, 0));
                Scales.Add(new Vector3(4, 4, 1));

                positions.Add(new Vector3(4f, -4.5f, 0));
                Scales.Add(new Vector3(4, 4, 1));

                positions.Add(new Vector3(-4, -4.5f, 0));
                Scales.Add(new Vector3(4, 4, 1));

                positions.Add(new Vector3(4, 4.5f, 0));
                Scales.Add(new Vector3(4, 4, 1));


                // The last four entries repeat one offset with zero scale, so only the first four
                // blocks have size.
                positions.Add(new Vector3(-4, 4.5f, 0));
                Scales.Add(new Vector3(0, 0, 0));

                positions.Add(new Vector3(-4, 4.5f, 0));
                Scales.Add(new Vector3(0, 0, 0));

                positions.Add(new Vector3(-4, 4.5f, 0));
                Scales.Add(new Vector3(0, 0, 0));

                positions.Add(new Vector3(-4, 4.5f, 0));
                Scales.Add(new Vector3(0, 0, 0));

                SpawnBlocks();
                SetPositions();
                break;
            case SpawnPaterns.corner:
                positions.Add(new Vector3(4, -2.5f, 0));
                Scales.Add(new Vector3(4,1, 1));

                positions.Add(new Vector3(-4f, 2.5f, 0));
                Scales.Add(new Vector3(4, 1, 1));

                positions.Add(new Vector3(4, 2.5f, 0));
                Scales.Add(new Vector3(4, 1, 1));

                positions.Add(new Vector3(-4, -2.5f, 0));
                Scales.Add(new Vector3(4, 1, 1));


                positions.Add(new Vector3(-2.5f, 4, 0));
                Scales.Add(new Vector3(1, 4, 1));

                positions.Add(new Vector3(2.5f, -4, 0));
                Scales.Add(new Vector3(1, 4, 1));

                positions.Add(new Vector3(2.5f, 4, 0));
                Scales.Add(new Vector3(1, 4, 1));

                positions.Add(new Vector3(-2.5f, -4, 0));
                Scales.Add(new Vector3(1, 4, 1));


                SpawnBlocks();
                SetPositions();
                break;
            case SpawnPaterns.HalfAntree:
                positions.Add(new Vector3(-7, 2.5f, 0));
                Scales.Add(new Vector3(4, 1, 1));

                positions.Add(new Vector3(5.5f, 7, 0));
                Scales.Add(new Vector3(1, 4, 1));

                positions.Add(new Vector3(-7, -2.5f, 0));
                Scales.Add(new Vector3(4, 1, 1));

                positions.Add(new Vector3(-5.5f, 7, 0));
                Scales.Add(new Vector3(1, 4, 1));

                positions.Add(new Vector3(-5.5f,-7, 0));
                Scales.Add(new Vector3(1, 4, 1));

                positions.Add(new Vector3(7, 2.5f, 0));
                Scales.Add(new Vector3(4, 1, 1));

                positions.Add(new Vector3(7, -2.5f, 0));
                Scales.Add(new Vector3(4, 1, 1));

                positions.Add(new Vector3(5.5f, -7, 0));
                Scales.Add(new Vector3(1, 4, 1));

                SpawnBlocks();
                SetPositions();
                break;
        }


        
    }

    /// <summary>
    /// Always creates eight blocks, which must match the eight entries each pattern adds; they
    /// start unparented at this object's world position.
    /// </summary>
    private void SpawnBlocks()
    {
        for (int i = 0; i < 8; i++)
        {
            obsticals.Add(Instantiate(obstical, transform.position, Quaternion.identity));
        }
    }

    private void SetPositions()
    {
        // Blocks, offsets and scales are paired by index, so the three lists must have matching
        // counts in matching order.
        for(int i=0; i < obsticals.Count;i++)
        {
            obsticals[i].transform.localScale = Scales[i];
            // Before SetParent the block has no parent, so localPosition is its world position,
            // here this object's position. SetParent then keeps the world position reached after
            // the subtraction.
            obsticals[i].transform.localPosition -= positions[i];
            obsticals[i].transform.SetParent(transform);
        }
    }
}
