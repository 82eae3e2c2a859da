using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One chip: a sine wave that tints the image and gives a value for bonus operations.
/// </summary>
public class QuantumSquare_CS : MonoBehaviour
{
    #region Values
    private Image _image;
    private float _frequency = 2f;
    private float _phase;
    private float _omega;
    private float _value;

    private bool _isEnabled;
    #endregion

    #region Properties  
    /// <summary>
    /// Curret value on chip
    /// </summary>
    public float Value
    {
        get
        {
            // The sine lies in -1..1, so the value spans -360..360.
            return _value * 360;
        }
    }
    /// <summary>
    /// Is enabled?
    /// </summary>
    public bool IsEnabled
    {
        get
        {
            return _isEnabled;
        }
    }
    #endregion

    #region MonoBehaviour
    /// <summary>
    /// Start
    /// </summary>
    void Awake()
    {
        _image = GetComponent<Image>();
        _image.color = new Color(1, 1, 1);
        // The chip stays off, and Update does not run, until Enable is called.
        this.enabled = false;
    }
    /// <summary>
    /// Update
    /// </summary>
    void Update()
    {
        _value = Mathf.Sin(_frequency * _omega + _phase);

        // Number must be a value between 0 and 255 so we cannot have negative value
        Color value;

        // Negative values stay white; positive ones darken toward black as the sine nears 1.
        if (_value <= 0)
        {
            value = new Color(1, 1, 1);
        }
        else
        {
            value = new Color(1 - _value, 1 - _value, 1 - _value);
        }

        _image.color = value;

			_omega += Time.deltaTime;
    }
    #endregion

    public void Enable()
    {
        _isEnabled = true;
        this.enabled = true;
    }
    /// <summary>
    /// Set chip params
    /// </summary>
    /// <param name="frequency"></param>
    /// <param name="phase"></param>
    public void Set(float frequency, float phase)
    {
        _frequency = frequency;
        _phase = phase;
    }
}
