/*
 * Lazily created singleton that carries the mouse sensitivity and the scene to return to across
 * scene loads.
 */
using UnityEngine;

public class PersistentState : MonoBehaviour
{
    public string sceneToReturnTo = "Tutorial";
    public float mouseSensitivity = 2000.0f;
    static PersistentState _THIS;

    /// <summary>
    /// Returns the cached instance, or else one found in the scene, or else a new object named
    /// PersistentState. Whichever is used is marked to survive scene loads.
    /// </summary>
    public static PersistentState THIS
    {
        get
        {
            if (_THIS != null)
            {
                return _THIS;
            }

            _THIS = FindObjectOfType<PersistentState>();
            if (_THIS == null)
            {
                var go = new GameObject();
                go.name = "PersistentState";
                _THIS = go.AddComponent<PersistentState>();
            }

            DontDestroyOnLoad(_THIS);

            return _THIS;
        }
    }

    private void Start()
    {

    }

    private void Update()
    {

    }
}
