/*
 * Turns the object on z to the angle of the line from the mouse cursor to itself, each time
 * PlayerMove calls ChangePlayerRotation.
 */
using UnityEngine;

public class PlayerRotation : MonoBehaviour
{
    Vector2 playerPos;
    private Vector2 worldPosition;
    public Vector2 endPos;
    private float dir;
    private GameObject Player;

    // Start is called before the first frame update
    void Start()
    {
        Player = gameObject;
    }

    
    // Update is called once per frame
    void Update()
    {
        playerPos = gameObject.transform.position;
    }
    public void ChangePlayerRotation()
    {
        Vector2 objPos = transform.position;
        Vector2 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float angle = AngleBetweenTwoPoints(objPos, target);
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }

    float AngleBetweenTwoPoints(Vector3 a, Vector3 b)
    {
        // a minus b points from b to a; with the object at the origin and the cursor at (3,0),
        // Atan2(0,-3) gives 180 degrees.
        return Mathf.Atan2(a.y - b.y, a.x - b.x) * Mathf.Rad2Deg;
    }

    
}
