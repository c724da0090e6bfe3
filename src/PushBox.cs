using UnityEngine;
using Cainos;

public class PushBox : MonoBehaviour
{
    // the max distance time looking for the pushable box
    public float distance = 0.6f;
    public LayerMask boxMask;

    private PixelCharacter px;
    private GameObject box;

    // Start is called before the first frame update
    void Start()
    {
        px = GetComponent<PixelCharacter>();
    }

    // Update is called once per frame
    void Update()
    {
        // The ray starts inside the character's own collider, so this stops it hitting itself.
        Physics2D.queriesStartInColliders = false;

        Vector2 rayStart = transform.position;
        // Cast one unit above the pivot, toward the side the character faces.
        rayStart.y += 1;

        RaycastHit2D hit = Physics2D.Raycast(rayStart, Vector2.right * px.Facing, distance, boxMask);

        // Getting the box
        if (hit.collider != null && hit.collider.gameObject.tag == "pushable")
        {
            // Turning straight onto another box lets go of the one held.
            if (box != null && box != hit.collider.gameObject)
            {
                box.GetComponent<BoxPushed>().beingPushed = false;
                box.GetComponent<BoxPushed>().SetParent(null);
            }
            box = hit.collider.gameObject;
            box.GetComponent<BoxPushed>().beingPushed = true;
            box.GetComponent<BoxPushed>().SetParent(transform);
        }
        //Releasing the box
        else if(box != null){
            box.GetComponent<BoxPushed>().beingPushed = false;
            box.GetComponent<BoxPushed>().SetParent(null);
            box = null;
        }



    }




}
