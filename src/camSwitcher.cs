using UnityEngine;

/// <summary>
/// On the race camera: keeps the camera at its target, which GPlayManager points at the chosen car.
/// </summary>
public class camSwitcher : MonoBehaviour
{
    public Transform cameraTarget;

    // Update is called once per frame
    void Update()
    {
        transform.position = cameraTarget.position;
    }
}
