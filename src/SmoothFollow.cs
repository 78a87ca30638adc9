using UnityEngine;

/// <summary>
/// Keeps the camera behind its target, or in front of it, looking back, while lookInFace.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public bool lookInFace;
    public float distance = 6.0f;
    public float height = 3.0f;
    public float damping = 5.0f;

    void LateUpdate()
    {
        if (!target)
        {
            return;
        }
        Vector3 wanted = target.position + new Vector3(0, height, lookInFace ? distance : -distance);
        transform.position = Vector3.Lerp(transform.position, wanted, Time.deltaTime * damping);
        transform.LookAt(target);
    }
}
