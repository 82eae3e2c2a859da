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
    /// Only the notice changes here; _contentEnabled is not set and stays false.
    /// </summary>
    public void EnableContent(bool state)
    {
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
