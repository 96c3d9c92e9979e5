/*
 * Pulls the camera toward a target on each physics step. The speed is proportional to the
 * distance, and each step is softened by a quarter-step lerp toward that point plus an offset.
 */
using UnityEngine;


public class FollowCamera : MonoBehaviour
{
    public float interpVelocity;
    public float minDistance;
    public float followDistance;
    public GameObject target;
    public Vector3 offset;
    Vector3 targetPos;
    void Start()
    {
        targetPos = transform.position;
    }

    void FixedUpdate()
    {
        if (target)
        {
            Vector3 posNoZ = transform.position;
            // Matching the target's depth gives the direction no z part, so the chase happens in x
            // and y only.
            posNoZ.z = target.transform.position.z;

            Vector3 targetDirection = (target.transform.position - posNoZ);

            // With a target 10 units away and a 0.02 s step, the desired move is 10 * 5 * 0.02 = 1
            // unit, and the lerp then covers a quarter of it.
            interpVelocity = targetDirection.magnitude * 5f;

            targetPos = transform.position + (targetDirection.normalized * interpVelocity * Time.deltaTime);

            transform.position = Vector3.Lerp(transform.position, targetPos + offset, 0.25f);

        }
    }
}
