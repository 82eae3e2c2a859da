using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Row of tab buttons; tracks one selected button and forwards clicks to the GUI manager.
/// </summary>
public class TabSelector_CS : MonoBehaviour
{
    public static Color NORMAL_COLOR = Color.grey;
    public static Color SELECTED_COLOR = Color.black;
    [SerializeField] private TabSelectorButton_CS[] _buttons;

    private TabSelectorButton_CS _lastSelected;
    /// <summary>
    /// Init
    /// </summary>
    /// <param name="n"></param>
    public void Init(int n)
    {
        // Must run before SetSelectedButton, which deselects _lastSelected and fails while it is
        // null.
        _lastSelected = _buttons[n];
    }
    /// <summary>
    /// Show tab
    /// </summary>
    /// <param name="i"></param>
    public void ShowTab(int i)
    {
        GuiManager_CS.Instance.ShowTab(i);
    }
    /// <summary>
    /// Change selected button
    /// </summary>
    /// <param name="n"></param>
    public void SetSelectedButton(int n)
    {
        // The old button is deselected first so only one button shows as selected.
        _lastSelected.SetDeselected();
        _lastSelected = _buttons[n];
        _buttons[n].SetSelected();
    }
    /// <summary>
    /// Set alert on button
    /// </summary>
    /// <param name="n"></param>
    public void SetAlertOnButton(int n)
    {
        _buttons[n].SetAlert();
    }
    /// <summary>
    /// Remove alert
    /// </summary>
    /// <param name="n"></param>
    public void RemoveAlertFromButton(int n)
    {
        _buttons[n].RemoveAlert();
    }
}
