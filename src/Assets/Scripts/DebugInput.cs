/*
 * Keyboard shortcuts that persist across scenes: R loads the menu scene and Q quits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DebugInput : MonoBehaviour
{
    public static DebugInput inst;

   private void Awake()
   {
      // Later copies are not destroyed, so each one stays alive and runs Update too.
      if (inst == null)
      {
          DontDestroyOnLoad(gameObject);
          inst = this;
      }
   }
    
    private void OnDestroy()
    {
        if(inst == this)
        {
            inst = null;
        }
    }
 
    private void Update()
    {
        // press r to reset scene
        if(Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene("MenuScene");
        }

        // press q to quit (if you can)
        if(Input.GetKeyDown(KeyCode.Q))
        {
            // Application.Quit has no effect in the editor.
            Application.Quit();
        }
    }
}
