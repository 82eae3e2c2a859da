/*
 * Shows or hides a reset panel, which is hidden at Start; loadResetScene loads the scene at build
 * index 1.
 */
using UnityEngine;

public class Tab4_CS : TabController_CS
{
    public GameObject resetPanel;


    private void Start()
    {
        deactivateResetPanel();
    }


    public void activateResetPanel()
    {
        resetPanel.SetActive(true);
    }
    public void deactivateResetPanel()
    {
        resetPanel.SetActive(false);
    }
    public void loadResetScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }
}
