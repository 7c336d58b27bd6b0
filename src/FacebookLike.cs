/*
 * Sends a Facebook app request inviting friends when a click or new touch lands on touchedObject.
 */
using Facebook;
using UnityEngine;


public class FacebookLike : MonoBehaviour
{
    public GameObject touchedObject;

    void Update()
    {
        // A click or a touch that has just begun counts, so a held finger asks once.
        if (Input.GetMouseButtonDown(0) || (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began))
        {
            RaycastHit hit;
            Ray ray;

            // When the mouse is pressed, its position wins over any touch.
            if (Input.GetMouseButtonDown(0))
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            }
            else
            {
                ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
            }

            // Only colliders within 100 units of the main camera can be hit.
            if (Physics.Raycast(ray, out hit, 100f))
            {
                // Hits on any other object are ignored.
                if (touchedObject == hit.transform.gameObject)
                {
                    FB.AppRequest("Proximity Project is incredible!", null, "", null, null, "", "Play the Proximity Project with me!", null);
                }
            }
        }
    }
}
