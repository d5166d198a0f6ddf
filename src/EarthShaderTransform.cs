/*
 * Supplies EarthShader with a light direction pointing from this object toward the serialized
 * lightPos transform.
 */
using SolarSystem;
using UnityEngine;

public class EarthShaderTransform : EarthShader
{
    [SerializeField, SerializationOptions(RequireNotNull = true)] private Transform lightPos;
    
    protected override Vector3 LightDirection()
    {
        return -(transform.position - lightPos.transform.position).normalized;
    }
}
