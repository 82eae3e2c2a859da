using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Chip panel; a click sums the current values of the enabled chips into bonus operations.
/// </summary>
public class QuantumComputing_CS : MonoBehaviour
{
	private const float BASE_FREQUENCY = 1f;

    // Square
    private QuantumSquare_CS[] _squares;
    // Text view
    [SerializeField]
    private Text _qOps;
    // Ops canvas
    private CanvasGroup _qOpsCanvas;

    // Quantum chip number
    private int QuantumChips
    {
        get
        {
            return GameController_CS.Instance.QuantumChips;
        }
    }
    /// <summary>
    /// Start
    /// </summary>
    void Awake()
    {
        // Set refs
        _squares = GetComponentsInChildren<QuantumSquare_CS>();
        _qOpsCanvas = _qOps.GetComponent<CanvasGroup>();
        _qOps.text = string.Empty;
    }
    /// <summary>
    /// Init
    /// </summary>
    void Start()
    {
        // How many chips are enabled, from loaded data
        EnableChips();

        int nChips = 0;
        // Chips are numbered from the last: the last gets frequency 0.1 and the first 0.1 times
        // the chip count.
        for (int i = _squares.Length - 1; i >= 0; i--)
        {
            nChips++;
            // 1f - (1f - n/10) reduces to n/10; the phase is 2π/(n/4+1), so the first numbered
            // chip gets 2π/1.25.
            _squares[i].Set(1f - (1f - (nChips / 10f)), 2f * Mathf.PI * (1f/(nChips/4f + 1f)));
        }
    }
    /// <summary>
    /// Turn on needed chips
    /// </summary>
    public void EnableChips()
    {
        // QuantumChips must not exceed the number of squares, or the index goes out of range.
        for (int i = 0; i < QuantumChips; i++)
        {
            if (!_squares[i].IsEnabled)
            {
                _squares[i].Enable();
            }
        }
    }
    /// <summary>
    /// Update if we have an ops down
    /// </summary>
    public void GetOps()
    {
        float ops = 0;
        // Values can be negative, so the total can lower operations.
        for (int i = 0; i < QuantumChips; i++)
        {
            ops += _squares[i].Value;
        }

        // Show op
        _qOps.text = ((int)ops).ToString();
        // Do fade
        _qOpsCanvas.DOKill();
        _qOpsCanvas.alpha = 1;
        _qOpsCanvas.DOFade(0, 5f).SetEase(Ease.InQuad);
        // Add ops
        GameController_CS.Instance.SetOperations(GameController_CS.Instance.Operations + (int)ops);
    }
}
