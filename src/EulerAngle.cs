/*
 * Wraps one float angle and folds it toward the -180 to 180 range each time one is built, so every
 * constructor call and every operator result passes through NormalizeAngle. NormalizeVector
 * applies the same folding to each axis of a Euler vector. The operators combine two angles, or an
 * angle and a float, and fold the result again.
 */
using UnityEngine;

public struct EulerAngle
{
    /// <summary>
    /// default(EulerAngle) holds 0, which is already in range.
    /// </summary>
    private float value;
    
    public EulerAngle(float value)
    {
        this.value = value;
        this.value = NormalizeAngle(this.value);
    }
    
    
    /// <summary>
    /// Normalizes an Euler Vector, by normalizing between -180 and 180 the X, Y and Z of an Euler Vector
    /// </summary>
    public static Vector3 NormalizeVector(Vector3 eulerVector)
    {
        // Example: (270, -181, 90) becomes (-90, 179, 90).
        eulerVector.x = new EulerAngle(eulerVector.x).GetDegrees();
        eulerVector.y = new EulerAngle(eulerVector.y).GetDegrees();
        eulerVector.z = new EulerAngle(eulerVector.z).GetDegrees();
        return eulerVector;
    }
    
    /// <summary>
    /// Gets the angle expressed in +-180 degrees, in this form -181 become 179, 270 becomes -90, -360 becomes 0, 179 becomes 179, -182 becomes 178, 360 becomes 0
    /// </summary>
    public float GetDegrees()
    {
        return value;
    }
    
    /// <summary>
    /// Normalizes the angle to be between -180 and 180 degrees
    /// </summary>
    public static float NormalizeAngle(float value)
    {
        // At most one shift of 360 is applied, so 270 becomes -90 and -181 becomes 179, while
        // exactly 180 or -180 stay as they are.
        if (value > 180)
            value -= 360;
        if (value < -180)
            value += 360;
        return value;
    }
    
    public static EulerAngle operator +(EulerAngle angle1, EulerAngle angle2)
    {
        return new EulerAngle(angle1.value + angle2.value);
    }
    
    public static EulerAngle operator -(EulerAngle angle1, EulerAngle angle2)
    {
        return new EulerAngle(angle1.value - angle2.value);
    }
    
    public static EulerAngle operator *(EulerAngle angle1, EulerAngle angle2)
    {
        return new EulerAngle(angle1.value * angle2.value);
    }
    
    public static EulerAngle operator /(EulerAngle angle1, EulerAngle angle2)
    {
        return new EulerAngle(angle1.value / angle2.value);
    }
    
    // -------- Float
    
    public static EulerAngle operator +(EulerAngle angle1, float angle2)
    {
        // The float is folded first, so adding 350 to 20 adds -10 and yields 10.
        angle2 = NormalizeAngle(angle2);
        return new EulerAngle(angle1.value + angle2);
    }
    
    public static EulerAngle operator -(EulerAngle angle1, float angle2)
    {
        angle2 = NormalizeAngle(angle2);
        return new EulerAngle(angle1.value - angle2);
    }
    
    public static EulerAngle operator *(EulerAngle angle1, float angle2)
    {
        // The float factor is folded before multiplying as well, so a factor of 200 acts as -160.
        angle2 = NormalizeAngle(angle2);
        return new EulerAngle(angle1.value * angle2);
    }
    
    public static EulerAngle operator /(EulerAngle angle1, float angle2)
    {
        angle2 = NormalizeAngle(angle2);
        return new EulerAngle(angle1.value / angle2);
    }
}
