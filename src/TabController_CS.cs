using UnityEngine;
/// <summary>
/// Every tab shows and hides through one CanvasGroup, so the component must sit on the same object;
/// InitTab fetches it and must run before ShowTab or HideTab.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class TabController_CS : MonoBehaviour
{
    private bool _isOpen;
    private CanvasGroup _canvasGroup;
    public bool IsOpen
    {
        get
        {
            return _isOpen;
        }
    }
    /// <summary>
    /// Subclasses override this and call the base first, so the CanvasGroup exists before any field
    /// is touched; each tab starts hidden.
    /// </summary>
    public virtual void InitTab()
    {
        _canvasGroup = GetComponent<CanvasGroup>();
        HideTab();
    }
    /// <summary>
    /// Show this tab
    /// </summary>
    public void ShowTab()
    {
        // Alpha alone only hides the tab; interactable and blocksRaycasts must also be cleared in
        // HideTab, or a hidden tab would still catch clicks.
        _isOpen = true;
        _canvasGroup.alpha = 1;
        _canvasGroup.interactable = true;
        _canvasGroup.blocksRaycasts = true;
    }
    /// <summary>
    /// Hide this tab
    /// </summary>
    public void HideTab()
    {
        _isOpen = false;
        _canvasGroup.alpha = 0;
        _canvasGroup.interactable = false;
        _canvasGroup.blocksRaycasts = false;
    }
}
