/*
 * Clears the console, prints two status rows one second apart, then after another second loads the
 * scene at build index 0.
 */
using UnityEngine;
using System.Collections;

public class ResetController_CS : MonoBehaviour
{
    [SerializeField] private Console_CS _console;

	
	IEnumerator Start ()
    {
        _console.Clear();
       
        _console.SetNewRow("System Resetting...");
       	yield return new WaitForSeconds(1f);
        
        _console.SetNewRow("Reset Complete");
        yield return new WaitForSeconds(1f);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }
}
