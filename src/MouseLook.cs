/*
 * Turns the player body about the vertical axis from horizontal mouse movement, scaled by the
 * persisted sensitivity; isEnabled switches it off.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public bool isEnabled = true;

    public Transform playerBody;

    public float mouseSensitivity = 2000.0f;

    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        mouseSensitivity = PersistentState.THIS.mouseSensitivity;
    }

    void Update()
    {
        if (!isEnabled)
        {
            return;
        }

        // Scaled by 900 / screen width, so on an 1800-pixel-wide screen one unit of mouse input is
        // halved before sensitivity and frame time apply.
        float mouseX = Input.GetAxis("Mouse X") / Screen.width * 900.0f * mouseSensitivity * Time.deltaTime;

        playerBody.Rotate(Vector3.up * mouseX);
    }
}
