using UnityEngine;
using UnityEngine.SceneManagement;


/*
 * First scene to load in the game (Main Menu).
 * Handles the transition to the level to load.
 */ 

public class Bootstrapper : MonoBehaviour
{
    /// <summary>
    /// Holds the build index to open; defaults to 1 when the game starts from the menu scene.
    /// </summary>
    [System.NonSerialized] public int levelToLoad = 1;
    public static Bootstrapper bootstrapper;

    void Awake()
    {  
        if(SceneManager.GetActiveScene().buildIndex == 0) //If we are on the Main Menu scene
        {
            // The first instance becomes the persistent singleton across scene loads.
            if (bootstrapper == null) //new gameobject bootstrapper
            {
                DontDestroyOnLoad(this.gameObject); //dot destroy the gameobject on load
                bootstrapper = this;
            }

            inv_LoadLevel(); //continue to the menu

        }
        else //if for some reason the current scene is not the Main Menu go choose the level again
        {

            if (bootstrapper == null)//new gameobject bootstrapper
            {

                DontDestroyOnLoad(this.gameObject); //dot destroy the gameobject on load
                bootstrapper = this;

                // When play starts in a level scene, that level's index is remembered, and scene 0
                // is loaded so the normal path later returns to it.
                bootstrapper.levelToLoad = SceneManager.GetActiveScene().buildIndex;

                SceneManager.LoadScene(0);

            }
            else if (bootstrapper != this) //if the gameobject already exists, destroy this
            {
                Destroy(this.gameObject);
            }
        }
       
    }

    void inv_LoadLevel() //load level by level index
    {
        // Duplicates are destroyed, but Destroy takes effect at the end of the frame, so the load
        // below still runs using the singleton's levelToLoad.
        if (bootstrapper != this)
        {
            Destroy(this.gameObject);
        }

        SceneTransitionManager.Instance.LoadScene(bootstrapper.levelToLoad, true, false, 1);
    }
}
