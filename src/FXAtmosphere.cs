/*
 * Gives a body a child atmosphere object, loaded from Resources at Start. It can be a billboard
 * prefab, whose material is looked up from the body's shared material name, or a mesh prefab,
 * whose material is looked up from the body's object name. Each child is parented at zero offset
 * and unit local scale. The public atmosphere field keeps the last child made, and other
 * components read it to swap its mesh.
 */
using UnityEngine;
using BelmeZa;

public class FxAtmosphere : MonoBehaviour
{
    public bool useAtmosphereBillboard;

    public GameObject atmosphere;

    public bool useAtmosphereMesh = true;

	// Use this for initialization
	void Start ()
	{
        this.AttachAtmosphereBillboard();
        this.AttachAtmosphereMesh();
	}

    private void AttachAtmosphereBillboard()
    {
        if (this.useAtmosphereBillboard == false)
        {
            return;
        }

        this.atmosphere = Instantiate(Resources.Load("FX/AtmosphereBillboard", typeof(GameObject))) as GameObject;
        this.atmosphere.transform.parent = this.transform;
        this.atmosphere.transform.localPosition = Vector3.zero;
        this.atmosphere.transform.localScale = Vector3.one;


        // The billboard material is optional: if no asset is named after this material, the
        // prefab's own material stays.
        var materialName = this.gameObject.renderer.sharedMaterial.name;
        var atmoMat = Resources.Load("FX/AtmosphereBillboard" + materialName, typeof(Material)) as Material;

        if (atmoMat)
        {
            this.atmosphere.renderer.material = atmoMat;
        }
    }

    private void AttachAtmosphereMesh()
    {
        if (this.useAtmosphereMesh == false)
        {
            return;
        }

        if (!this.gameObject.renderer || !this.gameObject.renderer.sharedMaterial)
        {
            return;
        }

        
        // A body named "EarthBody" looks for "FX/AtmosphereMeshEarth". Without that material no
        // mesh is created and the atmosphere field keeps its earlier value.
        string name = this.gameObject.name.Replace("Body", string.Empty);

   
        Material material = Resources.Load("FX/AtmosphereMesh" + name, typeof(Material)) as Material;

        if (!material)
        {
           return; 
        }

        this.atmosphere = Instantiate(Resources.Load("FX/AtmosphereMesh", typeof(GameObject))) as GameObject;
        this.atmosphere.transform.parent = this.transform;
        this.atmosphere.transform.localPosition = Vector3.zero;
        this.atmosphere.transform.localScale = Vector3.one;

        this.atmosphere.renderer.material = material; 
    }
}
