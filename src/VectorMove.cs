/*
 * Moves a point toward a target at a fixed speed per second. Update steps along the start-to-end
 * direction and snaps to the end once the step passes it.
 */
using UnityEngine;

public struct VectorMove
{
    private readonly Vector3 from;
    private readonly Vector3 to;

    private Vector3 current;

    private readonly float speed;

    public VectorMove(Vector3 from, Vector3 to, float speed)
    {
        this.from = from;
        this.to = to;
        this.speed = speed;
        this.current = from;
    }

    public bool MoveEnded
    {
        get
        {
            return Vector3.Distance(this.current, this.to) < 0.001f;
        }
    }

    public Vector3 Current
    {
        get
        {
            return current;
        }
    }

    public void Update()
    {
        Vector3 a = (this.to - this.from).normalized;

        this.current += a * this.speed * Time.deltaTime;


        Vector3 b = (this.to - this.current).normalized;

        float dot = Vector3.Dot(a, b);

        // A negative dot means the remaining direction now points backward, so the step overshot
        // and current is set to the end.
        if (dot < 0)
        {
            this.current = to;
        }
        
    }
}
