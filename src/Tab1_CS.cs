using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counter screen for making, selling and buying; each Update method refreshes only the fields its
/// action changes.
/// </summary>
public class Tab1_CS : TabController_CS
{
    // Field list
    [SerializeField] private Field_CS _avaiableFunds;
    [SerializeField] private Field_CS _avgRevenue;
    [SerializeField] private Field_CS _avgClips;
    [SerializeField] private Field_CS _unsoldClips;
    [SerializeField] private Field_CS _paperClipPrice;
    [SerializeField] private Field_CS _revenuePerSecond;
    [SerializeField] private Field_CS _soldPerSecond;
    [SerializeField] private Field_CS _wire;
    [SerializeField] private Field_CS _wirePrice;
    [SerializeField] private Field_CS _publicDemand;
    [SerializeField] private Field_CS _marketingLevel;
    [SerializeField] private Field_CS _marketingPrice;
    [SerializeField] private Field_CS _clipsPerSeconds;
    [SerializeField] private Field_CS _autoClipperPrice;
    [SerializeField] private Field_CS _autoClipperBought;
    [SerializeField] private Field_CS _megaAutoClipperPrice;
    [SerializeField] private Field_CS _megaAutoClipperBought;
    [SerializeField] private GameObject _megaAutoClipContent;
    [SerializeField] private ScrollRect _scrollRect;

    // Get Game Controller
    private GameController_CS GameController
    {
        get
        {
            return GameController_CS.Instance;
        }
    }
    /// <summary>
    /// Init this tab
    /// </summary>
    public override void InitTab()
    {
        base.InitTab();

        // Hide fields that must be unlocked later
        _revenuePerSecond.gameObject.SetActive(false);
        _soldPerSecond.gameObject.SetActive(false);
        _megaAutoClipContent.SetActive(false);
        // Update fiedls with all current data
        _unsoldClips.UpdateField("0");
        _avaiableFunds.UpdateField("$0.00");
        _paperClipPrice.UpdateField("$"+GameController.PaperClipPrice.ToString("0.00"));
		_revenuePerSecond.UpdateField("$"+GameController.RevenueAVG.ToString("0.00"));
		_soldPerSecond.UpdateField(GameController.SoldAVG.ToString());
        _wire.UpdateField(GameController.Wire.ToString());
        _wirePrice.UpdateField("$"+GameController.WirePrice.ToString("0.00"));
		_publicDemand.UpdateField(GameController.PublicDemand.ToString("0.00")+"%");
		// MarketingLevel is shown one higher than stored, so a stored level of 0 reads as level 1.
		_marketingLevel.UpdateField((GameController.MarketingLevel+1).ToString());
        _marketingPrice.UpdateField("$"+GameController.MarketingPrice.ToString("0.00"));
		_clipsPerSeconds.UpdateField(GameController.ClipPerSeconds.ToString());
		_autoClipperPrice.UpdateField("$"+GameController.AutoClipperPrice.ToString("0.00"));
		_autoClipperBought.UpdateField(GameController.BoughtAutoClipper.ToString());
        _megaAutoClipperPrice.UpdateField("$"+GameController.MegaAutoClipperPrice.ToString("0.00"));
		_megaAutoClipperBought.UpdateField(GameController.BoughtMegaAutoClipper.ToString());

        // Subscribe to events
        GameController.OnClipsPerSecondReset += UpdateClipsPerSeconds;
        GameController.OnSetWirePrice += UpdateWirePrice;

        // Saved flags are ints, where 1 means the feature was already unlocked in an earlier
        // session.
        if (GameController.AverageEnabled == 1)
        {
            EnableAverage();
        }
        if (GameController.MegaAutoClipperEnabled == 1)
        {
            EnableMegaAutoClip();
        }
    }
    /// <summary>
    /// Update fields from making a paper clip
    /// </summary>
    public void UpdateOnMakeClip()
    {
        _unsoldClips.UpdateField(GameController.UnsoldPaperClips.ToString());
        _wire.UpdateField(GameController.Wire.ToString());
    }
    /// <summary>
    /// Update fields from changing paper clip price
    /// </summary>
    public void UpdateOnPaperClipPriceChange()
    {
        _publicDemand.UpdateField(GameController.PublicDemand.ToString("0.00") + "%");
        _paperClipPrice.UpdateField("$" + GameController.PaperClipPrice.ToString("0.00"));
    }
    /// <summary>
    /// Update fields from selling a paper clip
    /// </summary>
    public void UpdateOnSoldPaperClip()
    {
        _avaiableFunds.UpdateField("$" + GameController.Funds.ToString("0.00"));
        _revenuePerSecond.UpdateField("$" + GameController.RevenueAVG.ToString("0.00"));
        _soldPerSecond.UpdateField(GameController.SoldAVG.ToString());
        _unsoldClips.UpdateField(GameController.UnsoldPaperClips.ToString());
        _wire.UpdateField(GameController.Wire.ToString());
    }
    /// <summary>
    /// Update fields from buying wire
    /// </summary>
    public void UpdateOnWireBuy()
    {
        _wirePrice.UpdateField("$" + GameController.WirePrice.ToString("0.00"));
        _wire.UpdateField(GameController.Wire.ToString());
    }
    /// <summary>
    /// Update fields from buying marketing
    /// </summary>
    public void UpdateOnBuyMarketing()
    {
        _marketingLevel.UpdateField((GameController.MarketingLevel + 1).ToString());
        _marketingPrice.UpdateField("$" + GameController.MarketingPrice.ToString("0.00"));
    }
    /// <summary>
    /// Update fields from clips per seconds method
    /// </summary>
    public void UpdateClipsPerSeconds()
    {
        _clipsPerSeconds.UpdateField(GameController.ClipPerSeconds.ToString());
    }
    /// <summary>
    /// Update fields from buying an auto clipper
    /// </summary>
    public void UpdateOnBuyAutoClipper()
    {
        _autoClipperPrice.UpdateField("$" + GameController.AutoClipperPrice.ToString("0.00"));
        _autoClipperBought.UpdateField(GameController.BoughtAutoClipper.ToString());
    }
    /// <summary>
    /// Update fields from buying a mega auto clipper
    /// </summary>
    public void UpdateOnBuyMegaAutoClipper()
    {
        _megaAutoClipperPrice.UpdateField("$" + GameController.MegaAutoClipperPrice.ToString("0.00"));
        _megaAutoClipperBought.UpdateField(GameController.BoughtMegaAutoClipper.ToString());
    }
    /// <summary>
    /// Update fields from wire price change
    /// </summary>
    void UpdateWirePrice()
    {
        _wirePrice.UpdateField("$" + GameController.WirePrice.ToString("0.00"));
    }
    /// <summary>
    /// Update fields from public demand change
    /// </summary>
    public void SetPublicDemand()
    {
        _publicDemand.UpdateField(GameController.PublicDemand.ToString("0.00") + "%");
    }
    /// <summary>
    /// Update fields from marketing price change
    /// </summary>
    public void SetMarketingPrice()
    {
        _marketingPrice.UpdateField("$" + GameController.MarketingPrice.ToString("0.00"));
    }
    /// <summary>
    /// Update fields from triggering average effect
    /// </summary>
    public void EnableAverage()
    {
        // Shows the per-second revenue and sales fields that InitTab hid; their values are kept
        // current by InitTab and UpdateOnSoldPaperClip.
        _revenuePerSecond.gameObject.SetActive(true);
        _soldPerSecond.gameObject.SetActive(true);
    }
    /// <summary>
    /// Update fields from triggering mega auto clip unlocking
    /// </summary>
    public void EnableMegaAutoClip()
    {
        // The scroll content grows by 50 units each call to make room for the extra row; calling
        // this twice grows it twice.
        _megaAutoClipContent.SetActive(true);
        _scrollRect.content.sizeDelta = new Vector2(_scrollRect.content.sizeDelta.x, _scrollRect.content.sizeDelta.y + 50);
    }

    void OnDestroy()
    {
        GameController.OnClipsPerSecondReset -= UpdateClipsPerSeconds;
        GameController.OnSetWirePrice -= UpdateWirePrice;
    }
}
