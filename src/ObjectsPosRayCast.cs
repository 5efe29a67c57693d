/*
 * Moves children down onto the colliders beneath them and sets this object's height to the
 * distance to the first collider above it.
 */
using UnityEngine;

public class ObjectsPosRayCast : MonoBehaviour
{
    RaycastHit hit;

    float ScaleToSet = 500;
       

    public void HitRaycast_ ()
    {
   
        // Drops each child onto the first collider straight below it; a child with none below stays.
        for (int i = 0; i < transform.childCount; i++) {

            if (Physics.Raycast (gameObject.transform.GetChild (i).transform.position, Vector3.down, out hit)) {

                gameObject.transform.GetChild (i).transform.position = hit.point;
            }

        }
    }

    public void ChangeScale ()
    {
        
        // Reset on each call so that no hit within 500 units upward gives a height of 500, not an
        // old distance.
        ScaleToSet = 500;
        if (Physics.Raycast (gameObject.transform.position, Vector3.up, out hit, 500)) {

            ScaleToSet = hit.distance;
        }

        Vector3 scale = gameObject.transform.localScale;
        scale.y = ScaleToSet;
        gameObject.transform.localScale = scale;
      

      

    }

    public void SetPos ()
    {
        
        
    }
}
