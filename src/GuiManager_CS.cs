using UnityEngine;

/// <summary>
/// Holds the four tabs and the tab buttons; one tab is open at a time.
/// </summary>
public class GuiManager_CS : MonoBehaviour
{
    public static GuiManager_CS Instance;

    [SerializeField] private TabController_CS[] _tabs;
    [SerializeField] private TabSelector_CS _tabSelector;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        foreach (TabController_CS tab in _tabs)
        {
            tab.InitTab();
        }
        _tabSelector.Init(0);
        ShowTab(0);
    }

    /// <summary>
    /// Open tab n, hide the others and select its button
    /// </summary>
    public void ShowTab(int n)
    {
        for (int i = 0; i < _tabs.Length; i++)
        {
            if (i == n)
            {
                _tabs[i].ShowTab();
            }
            else
            {
                _tabs[i].HideTab();
            }
        }
        _tabSelector.SetSelectedButton(n);
    }

    public void SetTabAlert(int n)
    {
        _tabSelector.SetAlertOnButton(n);
    }

    public void RemoveTabAlert(int n)
    {
        _tabSelector.RemoveAlertFromButton(n);
    }
}
