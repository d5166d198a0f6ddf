/*
 * Decides whether a scanned touch code unlocks content by scanning entries in order for one that
 * is flagged as unlocking and whose platform code matches.
 */
using UnityEngine;

[System.Serializable]
public class TouchCodeDataSet : ScriptableObject {

    [SerializeField]
    public TouchCodeCode[] dataset;
	
    public bool DoesCodeUnlock(string code)
    {
        for (int i = 0; i < dataset.Length; i++)
        {
            TouchCodeCode tcc = dataset[i];

            if (tcc.doesThisUnlockContent && code == tcc.Code)
            {
                return true;
            }
        }

        return false;
    }
}
