/*
 * Lowers this object from its starting height toward finalY along a curve once MoveDown is called,
 * and stops when it falls below finalY. In the editor it shows as a slightly enlarged red cube.
 */
using UnityEngine;

public class MovingWallColumn : MonoBehaviour
{
    public float finalY = -1.6f;
    public float duration = 2f;
    public AnimationCurve moveCurve;

    private float initialY;
    private bool isMoving;
    private float time;

    // Start is called before the first frame update
    void Start()
    {
        initialY = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        // The stop condition is the object's height, not the elapsed time.
        if (transform.position.y < finalY)
        {
            isMoving = false;
        }

        if (isMoving)
        {
            Vector3 pos = transform.position;
            float evaluatedCurve = moveCurve.Evaluate(time / duration);
            // Interpolates y: e.g. starting at 0 with finalY -1.6, a curve value of 0.5 gives
            // -0.8.
            transform.position = new Vector3(pos.x, initialY + evaluatedCurve * (finalY - initialY), pos.z);

            time += Time.deltaTime;
        }
    }

    public void MoveDown()
    {
        isMoving = true;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawCube(transform.position, transform.localScale * 1.01f);
    }
}
