/*
 * Moves its GameObject with WASD at movementSpeed units a second along its own axes, each held key
 * adding its own step, so opposite keys cancel. ObjectLookAt turns planetsideObject toward the
 * mouse cursor.
 */
using UnityEngine;

public class CampaignControls : MonoBehaviour
{
    float movementSpeed = 1.5f;

    public GameObject planetsideObject;

    void ObjectLookAt()
    {
        Camera cam = Camera.main;

        Vector3 mousePosition = Input.mousePosition;
        mousePosition.z = 0f;
        // Both points are in screen pixels, so their difference gives the direction from object to
        // cursor. Rules.rotationAdjust then offsets the angle in degrees.
        Vector3 objectPosition = cam.WorldToScreenPoint(transform.position);

        mousePosition.x = mousePosition.x - objectPosition.x;
        mousePosition.y = mousePosition.y - objectPosition.y;

        float rotationAngle = Mathf.Atan2(mousePosition.y, mousePosition.x) * Mathf.Rad2Deg;
        rotationAngle += Rules.rotationAdjust;
        planetsideObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotationAngle));
    }

    void Update()
    {
        ScanMovement();
    }

    void ScanMovement()
    {
        void CalcStep()
        {
            if (Input.GetKey(KeyCode.W))
            {
                gameObject.transform.Translate(new Vector3(0f, Time.deltaTime * movementSpeed, 0f));
            }

            if (Input.GetKey(KeyCode.S))
            {
                gameObject.transform.Translate(new Vector3(0f, Time.deltaTime * -movementSpeed, 0f));
            }

            if (Input.GetKey(KeyCode.A))
            {
                gameObject.transform.Translate(new Vector3(Time.deltaTime * -movementSpeed, 0f, 0f));
            }

            if (Input.GetKey(KeyCode.D))
            {
                gameObject.transform.Translate(new Vector3(Time.deltaTime * movementSpeed, 0f, 0f));
            }
        }

        CalcStep();
    }
}
