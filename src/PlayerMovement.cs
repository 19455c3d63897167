/*
 * Moves a character controller from horizontal and vertical input relative to its facing and
 * applies built-up gravity, resetting fall speed near the ground. While disabled it clears
 * velocity and does not move.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public bool isEnabled = true;

    public CharacterController controller;

    public float speed = 5.0f;
    public float gravity = -9.81f;

    public Transform groundCheck;
    public float groundDistance = 0.4f;
    public LayerMask groundMask;

    Vector3 velocity;
    bool isGrounded;

    void Update()
    {
        if (!isEnabled)
        {
            velocity = Vector3.zero;
            controller.Move(Vector3.zero);
            return;
        }

        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);

        // On touching ground, the fall speed is reset to a small constant so gravity does not keep
        // building up while standing.
        if (isGrounded && velocity.y < 0)
        {
            velocity.y = -2.0f;
        }

        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        Vector3 move = transform.right * x + transform.forward * z;

        controller.Move(move * speed * Time.deltaTime);

        velocity.y += gravity * Time.deltaTime;

        // Velocity grows by gravity times frame time each frame and is applied here times frame
        // time, giving accelerating falls.
        controller.Move(velocity * Time.deltaTime);
    }
}
