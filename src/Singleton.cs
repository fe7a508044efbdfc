using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : UnityEngine.Object
{
	// for basic objects. see implementation of porperty instance below
	private static T s_instance = null;

	public static T Instance 
	{
		get 
		{
            // its important to create Instance Variable as key element, and check for its null state
            if (s_instance == null)
            {
                // The instance is found by type on first access and cached. A destroyed instance
                // compares as null, so a later access searches again.
                s_instance = FindObjectOfType<T>();
                return s_instance;
            }
            return s_instance;
		}
	}
}
