/*
 * Orbit camera: each frame it keeps its offset to player and turns mouse movement into yaw mX and
 * pitch mY. It eases position and rotation toward a point distance units behind the player along
 * that rotation. The scroll wheel changes distance within minDistance and maxDistance.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public GameObject player;
    private Vector3 offset;

    public float distance = 2.5f;
    public float speedX = 200.0f;
    public float speedY = 200.0f;
    public float minY = 5f;
    public float maxY = 180f;
    public float minDistance = 1.0f;
    public float maxDistance = 4.0f;
    public float zoomSpeed = 2;
    public float speed = 10.0f;
    private float mX = 0.0f;
    private float mY = 0.0f;
    Quaternion rota;


    void Awake()
    {
        
    }

    void Start()
    {
        offset = transform.position - player.transform.position;
        mX = transform.eulerAngles.x;
        mY = transform.eulerAngles.y;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = player.transform.position + offset;
        mX += Input.GetAxis("Mouse X") * speedX;
        mY -= Input.GetAxis("Mouse Y") * speedY;
        Debug.Log(mX);
        Debug.Log(mY);
        mY = ClampAngle(mY, minY, maxY);
        rota = Quaternion.Euler(mY, mX, 0);
        
        // The Lerp factor Time.deltaTime*speed is 0.2 with 0.02 second frames and speed 10.
        transform.rotation = Quaternion.Lerp(transform.rotation, rota, Time.deltaTime * speed);

        distance -= Input.GetAxis("Mouse ScrollWheel") * zoomSpeed;
        distance = Mathf.Clamp(distance, minDistance, maxDistance);
        Vector3 goal = rota * new Vector3(0, 0, -distance) + player.transform.position;
        transform.position = Vector3.Lerp(transform.position, goal, Time.deltaTime * speed);

        // Re-measured so the next frame starts from where the eased position ended.
        offset = transform.position - player.transform.position;
    }

    /// <summary>
    /// Wraps once by 360, then clamps; with limits 5..180, 370 becomes 10 and -400 becomes 5.
    /// </summary>
    float ClampAngle(float angle, float min, float max)
    {
        if (angle > 360)
        {
            angle -= 360;
        }
        if (angle < -360)
        {
            angle += 360;
        }
        return Mathf.Clamp(angle, min, max);
    }
}
