using UnityEngine;

/// <summary>
/// Rotates the wheel to follow the pointer while it is pressed over the wheel.
/// </summary>
public class SpinWheel : MonoBehaviour
{
    bool mouseDown = false;
    /// <summary>
    /// -1 means no drag is in progress.
    /// </summary>
    float startAngle = -1;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mouseDown = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            mouseDown = false;
        }

        if (collider2D != null && rigidbody2D != null)
        {
            Collider2D touchedCollider;
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            touchedCollider = Physics2D.OverlapPoint(pos);

            if (touchedCollider != null && touchedCollider.transform.Equals(transform))
            {
                if (Input.touchCount > 0 || mouseDown)
                {
                    // This is the pointer's angle around the wheel centre in degrees. The round
                    // trip through Quaternion brings it into 0 to 360.
                    float angle = Quaternion.Euler(Vector3.forward * Mathf.Atan2(pos.y - transform.position.y, pos.x - transform.position.x) * Mathf.Rad2Deg).eulerAngles.z;
                    // The new angle is the current z plus (angle - startAngle). E.g. z 30, angle
                    // 100, startAngle 90 gives 40. The first frame of a drag only records the angle.
                    if (startAngle != -1)
                        transform.rotation = Quaternion.Euler(Vector3.forward * (transform.eulerAngles.z + (angle - startAngle)));
                    startAngle = angle;
                }
                else
                {
                    // Hovering over the wheel without pressing clears the drag start.
                    startAngle = -1;
                }
            }
        }
    }
}
