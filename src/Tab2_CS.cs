using UnityEngine;

/// <summary>
/// Computing screen: trust, processors, memory, operations and creativity, covered by a block until
/// enough clips are made.
/// </summary>
public class Tab2_CS : TabController_CS
{
    // Field list
    [SerializeField] private Field_CS _trust;
    [SerializeField] private Field_CS _trustNextUpdate;
    [SerializeField] private Field_CS _processors;
    [SerializeField] private Field_CS _memory;
    [SerializeField] private Field_CS _operations;
    [SerializeField] private Field_CS _creativity;

    // Big Block preventing user access this tab / content
    [SerializeField] private CanvasGroup _tabContent;
    [SerializeField] private GameObject _needPaperclips;

    // Component
    [SerializeField] private QuantumComputing_CS _quantumComputing;

    // Enable / Disable tab content
    private bool _contentEnabled;

    // Get Game Controller
    private GameController_CS GameController
    {
        get
        {
            return GameController_CS.Instance;
        }
    }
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
    /// Init this tab
    /// </summary>
    public override void InitTab()
    {
        base.InitTab();
        // Creativity stays hidden until EnableCreativity runs, either from the saved flag below or
        // at unlock.
        _creativity.gameObject.SetActive(false);
        _trust.UpdateField(GameController.Trust.ToString());
        _trustNextUpdate.UpdateField(GameController.TrustThreshold.ToString());
        _processors.UpdateField(GameController.Processors.ToString());
        _memory.UpdateField(GameController.Memory.ToString());
        // The operations cap is memory times 1000, so 3 memory shows as "x/3000".
        _operations.UpdateField(GameController.Operations.ToString() + "/" + (GameController.Memory * 1000).ToString());
        _creativity.UpdateField(GameController.Creativity.ToString());

        // Update on PlayerPrefs GameState
        if (GameController.Quantum == 1)
        {
            _quantumComputing.gameObject.SetActive(true);
        }
        else
        {
            _quantumComputing.gameObject.SetActive(false);
        }
            

        if (GameController.CreativityEnabled == 1)
            EnableCreativity();
    }    
    /// <summary>
    /// Enable this tab content
    /// </summary>
    /// <param name="state"></param>
    public void EnableContent(bool state)
    {
        // Show content. Hide don't allow text. Allow blocksRaycasts = allow content to be interact with
        if (state)
        {
            _contentEnabled = true;
            _needPaperclips.SetActive(false);
            _tabContent.alpha = 1;
            _tabContent.blocksRaycasts = true;
            _tabContent.interactable = true;
        }
        else
        {
            _contentEnabled = false;
            _needPaperclips.SetActive(true);
            _tabContent.alpha = 0;
            _tabContent.blocksRaycasts = false;
            _tabContent.interactable = false;
        }
    }
    /// <summary>
    /// Update fields from Trust update
    /// </summary>
    public void UpdateOnSetTrust()
    {
        _trust.UpdateField(GameController.Trust.ToString());
        _trustNextUpdate.UpdateField(GameController.TrustThreshold.ToString());
    }
    /// <summary>
    /// Update fields from Processors update
    /// </summary>
    public void UpdateProcessors()
    {
        _processors.UpdateField(GameController.Processors.ToString());
    }
    /// <summary>
    /// Update fields from Memory update
    /// </summary>
    public void UpdateMemory()
    {
        // Operations are refreshed as well, since their shown cap depends on memory.
        _memory.UpdateField(GameController.Memory.ToString());
        UpdateOperations();
    }
    /// <summary>
    /// Update fields from Operations update
    /// </summary>
    public void UpdateOperations()
    {
        _operations.UpdateField(GameController.Operations.ToString() + "/" + (GameController.Memory * 1000).ToString());
    }
    /// <summary>
    /// Update fields from Creativity update
    /// </summary>
    public void UpdateCreativity()
    {
        _creativity.UpdateField(GameController.Creativity.ToString());
    }
    /// <summary>
    /// Hide next trust update field
    /// </summary>
    public void HideTrustNextUpdate()
    {
        // Only the Field_CS component is disabled; the GameObject stays active.
        _trustNextUpdate.enabled = false;
    }
    /// <summary>
    /// Enable creativity field
    /// </summary>
	public void EnableCreativity()
	{
        _creativity.gameObject.SetActive(true);
	}
    /// <summary>
    /// Enable quantum Chips computing
    /// </summary>
    public void EnableQuantumComputing()
    {
        Debug.Log("Attivo schermata quantum");
        _quantumComputing.gameObject.SetActive(true);
    }
    /// <summary>
    /// Set quantum chips
    /// </summary>
    public void EnableQuantumChips()
    {
        // Turns on as many chips as the saved chip count, leaving chips already on unchanged.
        _quantumComputing.EnableChips();
    }
}
