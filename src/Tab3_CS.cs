using UnityEngine;

/// <summary>
/// Tab whose content is covered by a "more paperclips" notice until enabled.
/// </summary>
public class Tab3_CS : TabController_CS
{
    [SerializeField] private GameObject _morePaperClips;

    private bool _contentEnabled;

    /// <summary>
    /// Is content of this Tab enabled
    /// </summary>
    public bool ContentEnabled
    {
        get
        {
            return _contentEnabled;
        }
    }
    /// <summary>
    /// Enable this tab content: hides or shows the notice
    /// </summary>
    public void EnableContent(bool state)
    {
        _contentEnabled = state;
        if (state)
        {
            _morePaperClips.SetActive(false);
        }
        else
        {
            _morePaperClips.SetActive(true);
        }
    }
}
