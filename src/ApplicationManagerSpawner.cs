using UnityEngine;

public class ApplicationManagerSpawner : MonoBehaviour 
{
	[UnityEngine.SerializeField]
	[SerializationOptions (RequireNotNull = true)]
	private GameObject manager;

	private void Awake()
	{
		// Scenes can each carry a spawner; the check stops a second manager being created when
		// another scene loads.
		if (ApplicationManager.IsInstantiated == false)
		{
			manager.Instantiate();
		}

		// Don't keep this spawner forever since it's only purpose is to instantiate the real manager.
		Destroy(gameObject);
	}
}
