/*
 * Draws four gizmo lines of the given length and colour from this object, spreading out along its
 * forward axis. Each line is tilted on both axes by 90 − 90 × selector.MinSelectionDot degrees,
 * with the signs coming from powers of −1. Example: a dot of 0.5 gives lines at (±45°, ±45°), and
 * a dot of 1 collapses all four onto forward.
 */
using UnityEngine;

public class ViewDirectionConeGizmo : MonoBehaviour
{
    [SerializeField]
    [SerializationOptions(AutoInject = true, RequireNotNull = true)]
    private Selector selector;
    [SerializeField]
    private Color color;
    [SerializeField]
    private float length;
    [SerializeField]
    private float dot;

    protected virtual float GetDot
    {
        get { return 0f; }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = color;

        // Indices 0 and 1 turn (-1)^i into +1 and -1, covering all four sign combinations.
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                Gizmos.DrawLine(transform.position, transform.position + transform.rotation * ConeRotation(i, j) * Vector3.forward * length);
            }

        }
    }

    private Quaternion ConeRotation(float expX, float expY)
    {
        return Quaternion.Euler(
            Mathf.Pow(-1, expX) * (90f - 90f * selector.MinSelectionDot),
            Mathf.Pow(-1, expY) * (90f - 90f * selector.MinSelectionDot),
            0f
        );
    }
}
