using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Tab button that swaps between selected, deselected and news-alert sprites.
/// </summary>
public class TabSelectorButton_CS : MonoBehaviour
{

    [SerializeField] private int _tabButtonID;
    [SerializeField] private Sprite _deselectedSprite;
    private Sprite _selectedSprite;
    private static Sprite _newsImage;
    private Image _image;
    private bool _selected;
    /// <summary>
    /// Check if this button is selected
    /// </summary>
	public bool IsSelected
	{
		get
		{
			return _selected;
		}
	}
    void Awake()
    {
        // The alert sprite is loaded once and shared by every button.
        if (_newsImage == null)
        {
            _newsImage = Resources.Load<Sprite>("Button_News");
        }
        Init();
    }
    /// <summary>
    /// Set reference
    /// </summary>
    private void Init()
    {
        _image = GetComponent<Image>();
        // The sprite set in the editor counts as the selected look, so it is read before
        // SetDeselected replaces it.
        _selectedSprite = _image.sprite;
        SetDeselected();
    }
    /// <summary>
    /// Show tab
    /// </summary>
    public void OnClick()
    {
        GetComponentInParent<TabSelector_CS>().ShowTab(_tabButtonID);
    }
    /// <summary>
    /// Select just this button
    /// </summary>
    public void SetSelected()
    {
        _selected = true;
        _image.sprite = _selectedSprite;
    }
    /// <summary>
    /// Deselect just this button
    /// </summary>
    public void SetDeselected()
    {
        _selected = false;
        _image.sprite = _deselectedSprite;
    }
    /// <summary>
    /// set News Alert
    /// </summary>
    public void SetAlert()
    {
        // The selected tab never shows an alert, since the player is already on it.
        if (!_selected)
        {
            _image.sprite = _newsImage;
        }
    }
    /// <summary>
    /// Remove News Alert
    /// </summary>
    public void RemoveAlert()
    {
        // Restores whichever sprite fits the current selection state.
        if (_selected)
        {
            SetSelected();
        }
        else
        {
            SetDeselected();
        }
    }
}
