/*
 * Moves the object as a free-flying camera. Keys set a direction in the camera's own axes,
 * velocity eases toward it, and holding the right mouse button turns the camera by yaw and pitch.
 * The static main refers to the instance that woke last.
 */
using UnityEngine;

public class CameraScroll : MonoBehaviour
{
    public static CameraScroll main;

    public float speed = 55.0f;
    public float acceleration = 2.0f;
    public float lookSensitivity = 5f;
    private float yaw = 0.0f;
    private float pitch = 0.0f;

    public Vector3 velocity { get; private set; }

    void Awake()
    {
        main = this;
    }

    void Update()
    {
        // Adjust movement speed based on scroll wheel
        speed *= 1f+Input.GetAxis("Mouse ScrollWheel");
        // The wheel scales speed multiplicatively, so a wheel value of 0.1 makes it 1.1 times
        // faster; the clamp keeps it between 1 and 1000.
        speed = Mathf.Clamp(speed, 1f, 1000f);

        // Let the user modify the acceleration
        if (Input.GetKeyDown("r")) acceleration /= 2;
        if (Input.GetKeyDown("t")) acceleration *= 2;
        acceleration = Mathf.Clamp(acceleration, 0.125f, 8f);

        // Develop a velocity in a camera-oriented space
        var movement = new Vector3();
        if (Input.GetKey("a")) movement.x = -1.0f;
        if (Input.GetKey("d")) movement.x = 1.0f;
        if (Input.GetKey("q")) movement.y = -1.0f;
        if (Input.GetKey("e")) movement.y = 1.0f;
        if (Input.GetKey("s")) movement.z = -1.0f;
        if (Input.GetKey("w")) movement.z = 1.0f;

        // Rotation uses last frame's yaw and pitch, which change below, so look input takes effect
        // one frame later.
        transform.rotation = Quaternion.Euler(pitch, yaw, 0.0f);

        // Smooth actual velocity
        if (movement.magnitude > 0)
            velocity = Vector3.Lerp(velocity, transform.rotation * movement, Time.deltaTime * acceleration);

        // Explicitly stop movement
        if (Input.GetKey("b")) velocity = Vector3.zero;

        // Gradually slow velocity down to 0
        if (Input.GetKey("n"))
            velocity = Vector3.Lerp(velocity, Vector3.zero, Time.deltaTime * acceleration);

        // Velocity is kept when no key is held, so the camera drifts until b or n is pressed.
        transform.position += velocity * Time.deltaTime * speed;

        if (Input.GetMouseButton(1))
        {
            yaw += Input.GetAxis("Mouse X") * lookSensitivity;
            pitch -= Input.GetAxis("Mouse Y") * lookSensitivity;

            if (yaw > 360) yaw -= 360;
            if (yaw < 0) yaw += 360;
            pitch = Mathf.Clamp(pitch, -89f, 89f);
        }
    }
}
