using UnityEngine;
using System;

/// <summary>
/// Holds the game state saved by DataManager_CS, runs the per-second rules and the buttons, and
/// refreshes the tabs.
/// </summary>
public class GameController_CS : MonoBehaviour
{
    private const int CONTENT_UNLOCK_CLIPS = 2000;
    private const float MIN_WIRE_PRICE = 20;

    private static GameController_CS _instance;

    public Action OnMakePaperClip;
    public Action OnBuyAutoClipper;
    public Action OnCreativityUpdate;
    public Action OnProcessorOrMemoryUpdate;
    public Action OnSetWirePrice;
    public Action OnClipsPerSecondReset;

    [SerializeField] private Tab1_CS _tab1;
    [SerializeField] private Tab2_CS _tab2;
    [SerializeField] private Tab3_CS _tab3;
    [SerializeField] private DataManager_CS _dataManager;

    // Clips made in the running second, all of them and by the Make button
    private long _clipsThisSecond;
    private int _handClipsThisSecond;

    public static GameController_CS Instance
    {
        get
        {
            return _instance;
        }
    }
    public FieldsJsonManager_CS FieldsJsonManager { get; private set; }

    // Saved state
    public long PaperClips { get; private set; }
    public long UnsoldPaperClips { get; private set; }
    public double Funds { get; private set; }
    public int AverageEnabled { get; private set; }
    public float PaperClipPrice { get; private set; }
    public float PublicDemand { get; private set; }
    public long Wire { get; private set; }
    public float WirePrice { get; private set; }
    public float WireBonus { get; private set; }
    public int AutoWire { get; private set; }
    public int WirePurchasedTimes { get; private set; }
    public int MarketingLevel { get; private set; }
    public float MarketingBonus { get; private set; }
    public int BoughtAutoClipper { get; private set; }
    public float AutoClipBonus { get; private set; }
    public int MegaAutoClipperEnabled { get; private set; }
    public int BoughtMegaAutoClipper { get; private set; }
    public float MegaAutoClipBonus { get; private set; }
    public int Trust { get; private set; }
    public int LastTrustThreshold { get; private set; }
    public int TrustThreshold { get; private set; }
    public int Processors { get; private set; }
    public int Memory { get; private set; }
    public int Operations { get; private set; }
    public int Creativity { get; private set; }
    public int CreativityEnabled { get; private set; }
    public int Quantum { get; private set; }
    public int QuantumChips { get; private set; }

    // Figures
    public double RevenueAVG { get; private set; }
    public long SoldAVG { get; private set; }
    public long ClipPerSeconds { get; private set; }
    public float MarketingPrice
    {
        get
        {
            return G_CS.MARKETING_BASE_PRICE * Mathf.Pow(2, MarketingLevel);
        }
    }
    // Prices and funds are kept in whole cents, so funds that show a price can pay it
    public double AutoClipperPrice
    {
        get
        {
            return Math.Round(G_CS.AUTOCLIPPER_START_PRICE * Math.Pow(G_CS.AUTOCLIPPER_PRICE_INCREMENT, BoughtAutoClipper), 2);
        }
    }
    public double MegaAutoClipperPrice
    {
        get
        {
            return Math.Round(G_CS.MEGA_AUTOCLIPPER_START_PRICE * Math.Pow(G_CS.MEGA_AUTOCLIPPER_PRICE_INCREMENT, BoughtMegaAutoClipper), 2);
        }
    }

    void Awake()
    {
        _instance = this;

        FieldsJsonManager = GetComponent<FieldsJsonManager_CS>();
        FieldsJsonManager.Init();

        // Same keys as DataManager_CS.SaveData; the string-stored values are parsed back
        PaperClips = long.Parse(PlayerPrefs.GetString("PaperClips", "0"));
        UnsoldPaperClips = long.Parse(PlayerPrefs.GetString("UnsoldPaperClips", "0"));
        Funds = double.Parse(PlayerPrefs.GetString("Funds", "0"));
        AverageEnabled = PlayerPrefs.GetInt("AVGEnabled", 0);
        PaperClipPrice = PlayerPrefs.GetFloat("PaperClipPrice", 0.25f);

        Wire = long.Parse(PlayerPrefs.GetString("Wire", "1000"));
        WirePrice = float.Parse(PlayerPrefs.GetString("WirePrice", "20"));
        WireBonus = PlayerPrefs.GetFloat("WireBonus", 0);
        AutoWire = PlayerPrefs.GetInt("AutoWire", 0);
        WirePurchasedTimes = PlayerPrefs.GetInt("WirePurchasedTimes", 0);

        MarketingLevel = PlayerPrefs.GetInt("MarketingLevel", 0);
        MarketingBonus = PlayerPrefs.GetFloat("MarketingBonus", G_CS.MARKETING_BONUS);

        BoughtAutoClipper = PlayerPrefs.GetInt("BoughtAutoCLippers", 0);
        AutoClipBonus = PlayerPrefs.GetFloat("AutoClipBonus", 0);
        MegaAutoClipperEnabled = PlayerPrefs.GetInt("MegaAutoClipperEnabled", 0);
        BoughtMegaAutoClipper = PlayerPrefs.GetInt("BoughtMegaAutoCLippers", 0);
        MegaAutoClipBonus = PlayerPrefs.GetFloat("MegaAutoClipBonus", 0);

        Trust = PlayerPrefs.GetInt("Trust", 2);
        LastTrustThreshold = PlayerPrefs.GetInt("LastTrustTreshold", 2000);
        TrustThreshold = PlayerPrefs.GetInt("TrustTreshold", 3000);

        Processors = PlayerPrefs.GetInt("Processors", 1);
        Memory = PlayerPrefs.GetInt("Memory", 1);
        Operations = PlayerPrefs.GetInt("Operations", 0);
        Creativity = PlayerPrefs.GetInt("Creativity", 0);
        CreativityEnabled = PlayerPrefs.GetInt("CreativityEnabled", 0);

        Quantum = PlayerPrefs.GetInt("Quantum", 0);
        QuantumChips = PlayerPrefs.GetInt("QuantumChips", 0);

        // A new game starts with the demand its price and marketing give
        PublicDemand = PlayerPrefs.GetFloat("PublicDemand", Demand());
    }

    void Start()
    {
        // The tabs' InitTab has run already and shows funds and unsold clips as zero
        _tab1.UpdateOnSoldPaperClip();
        _tab2.EnableContent(PaperClips >= CONTENT_UNLOCK_CLIPS);
        _tab3.EnableContent(PaperClips >= CONTENT_UNLOCK_CLIPS);

        InvokeRepeating("EverySecond", 1, 1);
        InvokeRepeating("DropWirePrice", 10, 10);
    }

    /// <summary>
    /// Writes the state through DataManager_CS and stores PlayerPrefs at once
    /// </summary>
    public void Save()
    {
        _dataManager.SaveData();
        PlayerPrefs.Save();
    }

    public void SetFunds(double funds)
    {
        Funds = Math.Round(funds, 2);
        // Tab1 has no funds-only refresh; this one refreshes funds too
        _tab1.UpdateOnSoldPaperClip();
    }

    /// <summary>
    /// Operations stay between 0 and memory x 1000
    /// </summary>
    public void SetOperations(int operations)
    {
        Operations = Mathf.Clamp(operations, 0, Memory * 1000);
        _tab2.UpdateOperations();
    }

    public void SetCreativity(int creativity)
    {
        Creativity = creativity;
        _tab2.UpdateCreativity();
        if (OnCreativityUpdate != null)
            OnCreativityUpdate();
    }

    /// <summary>
    /// Makes as many clips as the wire allows, up to amount; WireBuyer first buys a spool when wire
    /// is short
    /// </summary>
    public void MakePaperClips(int amount)
    {
        if (AutoWire == 1 && Wire < amount && Funds >= WirePrice)
        {
            BuyWire();
        }

        long made = Math.Min(amount, Wire);
        if (made == 0)
            return;

        Wire -= made;
        PaperClips += made;
        UnsoldPaperClips += made;
        _clipsThisSecond += made;

        // Each threshold reached gives one trust; the next one is the sum of the last two
        while (PaperClips >= TrustThreshold)
        {
            int oldThreshold = TrustThreshold;
            Trust++;
            TrustThreshold = oldThreshold + LastTrustThreshold;
            LastTrustThreshold = oldThreshold;
            _tab2.UpdateOnSetTrust();
        }

        if (!_tab2.ContentEnabled && PaperClips >= CONTENT_UNLOCK_CLIPS)
        {
            _tab2.EnableContent(true);
            _tab3.EnableContent(true);
        }

        _tab1.UpdateOnMakeClip();
        if (OnMakePaperClip != null)
            OnMakePaperClip();
    }

    #region Buttons
    /// <summary>
    /// Make button: one clip, at most G_CS.MAX_CLIPS_SECOND a second
    /// </summary>
    public void MakePaperClip()
    {
        if (_handClipsThisSecond < G_CS.MAX_CLIPS_SECOND)
        {
            _handClipsThisSecond++;
            MakePaperClips(1);
        }
    }

    public void PriceUp()
    {
        SetPaperClipPrice(PaperClipPrice + 0.01f);
    }

    public void PriceDown()
    {
        SetPaperClipPrice(Mathf.Max(0.01f, PaperClipPrice - 0.01f));
    }

    /// <summary>
    /// Buys a spool of 1000 x (1 + WireBonus) inches; each purchase raises the wire price by 1
    /// </summary>
    public void BuyWire()
    {
        if (Funds >= WirePrice)
        {
            Wire += Mathf.FloorToInt(1000 * (1 + WireBonus));
            WirePurchasedTimes++;
            SetFunds(Funds - WirePrice);
            SetWirePrice(WirePrice + 1);
            _tab1.UpdateOnWireBuy();
        }
    }

    public void BuyMarketing()
    {
        if (Funds >= MarketingPrice)
        {
            SetFunds(Funds - MarketingPrice);
            MarketingLevel++;
            PublicDemand = Demand();
            _tab1.UpdateOnBuyMarketing();
            _tab1.SetPublicDemand();
        }
    }

    public void BuyAutoClipper()
    {
        if (Funds >= AutoClipperPrice)
        {
            SetFunds(Funds - AutoClipperPrice);
            BoughtAutoClipper++;
            _tab1.UpdateOnBuyAutoClipper();
            if (OnBuyAutoClipper != null)
                OnBuyAutoClipper();
        }
    }

    public void BuyMegaAutoClipper()
    {
        if (Funds >= MegaAutoClipperPrice)
        {
            SetFunds(Funds - MegaAutoClipperPrice);
            BoughtMegaAutoClipper++;
            _tab1.UpdateOnBuyMegaAutoClipper();
            if (OnBuyAutoClipper != null)
                OnBuyAutoClipper();
        }
    }

    /// <summary>
    /// Costs nothing, but trust must be above processors plus memory
    /// </summary>
    public void AddProcessor()
    {
        if (Trust > Processors + Memory)
        {
            Processors++;
            _tab2.UpdateProcessors();
            if (OnProcessorOrMemoryUpdate != null)
                OnProcessorOrMemoryUpdate();
        }
    }

    /// <summary>
    /// Costs nothing, but trust must be above processors plus memory
    /// </summary>
    public void AddMemory()
    {
        if (Trust > Processors + Memory)
        {
            Memory++;
            _tab2.UpdateMemory();
            if (OnProcessorOrMemoryUpdate != null)
                OnProcessorOrMemoryUpdate();
        }
    }
    #endregion

    /// <summary>
    /// Applies a bought project's effect
    /// </summary>
    public void ApplyProjectEffect(ProjectObjects project)
    {
        switch (project.EffectType)
        {
            case EffectEventType.AutoClip:
                AutoClipBonus += project.EffectAmount;
                break;
            case EffectEventType.Wire:
                WireBonus += project.EffectAmount;
                break;
            case EffectEventType.Marketing:
                MarketingBonus += project.EffectAmount;
                PublicDemand = Demand();
                _tab1.SetPublicDemand();
                break;
            case EffectEventType.Trust:
                Trust += (int)project.EffectAmount;
                _tab2.UpdateOnSetTrust();
                break;
            case EffectEventType.MegaClip:
                MegaAutoClipBonus += project.EffectAmount;
                break;
            case EffectEventType.RevTracker:
                AverageEnabled = 1;
                _tab1.EnableAverage();
                break;
            case EffectEventType.Creativity:
                CreativityEnabled = 1;
                _tab2.EnableCreativity();
                break;
            case EffectEventType.WireBuyer:
                // No field shows it, so only the flag is set
                AutoWire = 1;
                break;
            case EffectEventType.MegaClipUnlock:
                MegaAutoClipperEnabled = 1;
                _tab1.EnableMegaAutoClip();
                break;
            case EffectEventType.QuantumComputing:
                Quantum = 1;
                _tab2.EnableQuantumComputing();
                break;
            case EffectEventType.PhotonicChip:
                QuantumChips++;
                _tab2.EnableQuantumChips();
                break;
        }
    }

    /// <summary>
    /// Public demand in %: MarketingBonus / price x 1.1^MarketingLevel x 10
    /// </summary>
    private float Demand()
    {
        return MarketingBonus / PaperClipPrice * Mathf.Pow(1.1f, MarketingLevel) * 10;
    }

    private void SetPaperClipPrice(float price)
    {
        // Rounded to cents so repeated steps do not drift
        PaperClipPrice = Mathf.Round(price * 100) / 100;
        PublicDemand = Demand();
        _tab1.UpdateOnPaperClipPriceChange();
    }

    private void SetWirePrice(float price)
    {
        WirePrice = price;
        if (OnSetWirePrice != null)
            OnSetWirePrice();
    }

    /// <summary>
    /// Autoclippers make clips, clips sell as demand allows, operations and creativity grow
    /// </summary>
    private void EverySecond()
    {
        MakePaperClips(Mathf.FloorToInt(BoughtAutoClipper * (1 + AutoClipBonus)) + Mathf.FloorToInt(10 * BoughtMegaAutoClipper * (1 + MegaAutoClipBonus)));
        ClipPerSeconds = _clipsThisSecond;
        _clipsThisSecond = 0;
        _handClipsThisSecond = 0;
        if (OnClipsPerSecondReset != null)
            OnClipsPerSecondReset();

        SoldAVG = Math.Min(UnsoldPaperClips, Mathf.FloorToInt(PublicDemand / 10));
        RevenueAVG = Math.Round(SoldAVG * (double)PaperClipPrice, 2);
        UnsoldPaperClips -= SoldAVG;
        SetFunds(Funds + RevenueAVG);

        SetOperations(Operations + 10 * Processors);
        if (CreativityEnabled == 1 && Operations == Memory * 1000)
        {
            SetCreativity(Creativity + Processors);
        }
    }

    /// <summary>
    /// Every 10 s the wire price falls by 1, never below 20
    /// </summary>
    private void DropWirePrice()
    {
        if (WirePrice > MIN_WIRE_PRICE)
        {
            SetWirePrice(WirePrice - 1);
        }
    }
}
