/*
 * Aims and performs a short teleport. DodgeAbility turns the cursor into a world point, caps the
 * jump at dodgeDistance, stops it at the first collider a ray hits outside RoomLayer, and draws a
 * line and circle as a preview. Teleport then moves the object to the stored endPos, and
 * RemoveLines hides the preview. PlayerMove calls them in that order and reads dir to push the
 * player after the jump.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dodge : MonoBehaviour
{
    public Image circle;
    private int lineRenderLength = 2;
    private float dodgeDistance = 5;
    public LineRenderer lineR;
    public LayerMask RoomLayer;
    private Vector2 gameobjectPos;
    private Vector2 worldPosition;
    private Vector2 endPos;
    public Vector2 dir;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Kept current each frame because DodgeAbility measures from this stored position.
        gameobjectPos = transform.position;
    }

    public void DodgeAbility()
    {

        circle.enabled = true;
        circle.transform.position = transform.position;

        lineR.positionCount = lineRenderLength;


        Vector3 mousePos = Input.mousePosition;
        mousePos.z = Camera.main.nearClipPlane;
        worldPosition = Camera.main.ScreenToWorldPoint(mousePos);

        dir = worldPosition - gameobjectPos;

        // Example: player at (0,0), cursor at (8,6): the distance of 10 is clamped to 5 and endPos
        // becomes (4,3).
        float dist = Mathf.Clamp(Vector2.Distance(gameobjectPos, worldPosition), 0, dodgeDistance);
        endPos = gameobjectPos + dir.normalized * dist;


        // The ray skips colliders on RoomLayer; any other hit within dodgeDistance replaces endPos
        // with the hit point.
        RaycastHit2D hit2D = Physics2D.Raycast(transform.position, dir, dodgeDistance, ~RoomLayer);


        if (hit2D.collider)
        {
            lineR.SetPosition(0, gameobjectPos);
            lineR.SetPosition(1, hit2D.point);
            lineR.SetWidth(0.5f, 0.5f);
            endPos = hit2D.point;
        }
        else
        {
            lineR.SetPosition(0, gameobjectPos);
            lineR.SetPosition(1, endPos);
            lineR.SetWidth(0.5f, 0.5f);
        }


    }

    public void Teleport()
    {
        transform.position = endPos;
    }

    public void RemoveLines()
    {
        // Zero width hides the line while keeping its points.
        lineR.SetWidth(0, 0);
        circle.enabled = false;
    }


    private void OnDrawGizmosSelected()
    {
        
        Gizmos.color = Color.red; // Set gizmo color
        Gizmos.DrawLine(transform.position, endPos); // Draw a line to the dodge end point
    }


}
