using UnityEngine;

public class Target : MonoBehaviour
{

    public Joystick moveJoystick = null;
    private Vector3 direction = Vector3.up;
    // Start is called before the first frame update
    void Start()
    {
        // Overrides the Inspector value; needs an active object named "Joystick", else this
        // throws.
        this.moveJoystick = GameObject.Find("Joystick").GetComponent<Joystick>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 axis = Vector3.zero;
            axis.x = moveJoystick.Horizontal(); // assign a Horizontal to Joystick component and plugged Horizontal information to input
            axis.z = moveJoystick.Vertical();  // assign a Vertical to Joystick component and plugged Vertical information to input

            // Vertical stick drives y; stick (1, 1) adds (0.5, 0.5, 0) each frame.
            transform.position = transform.position + new Vector3(axis.x / 2, axis.z / 2, 0);

            //check for wall walk
            if (transform.localPosition.x < -1.5f)
            {
                transform.localPosition = new Vector3(-1.49f, transform.localPosition.y, 0);
            }
            if (transform.localPosition.x > 1.5f)
            {
                transform.localPosition = new Vector3(1.49f, transform.localPosition.y, 0);
            }
            if (transform.localPosition.y < -1.5f)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, -1.49f, 0);
            }
            if (transform.localPosition.y > 1.5f) 
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 1.49f, 0);
            }
        

    }
}
