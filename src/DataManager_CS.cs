using UnityEngine;

public class DataManager_CS : MonoBehaviour
{
    private GameController_CS GameContrller {get {return GameController_CS.Instance; } }

    void Awake()
    {
        // Saves every 10 seconds, first after 10, so progress from the first ten seconds is not
        // stored by this timer.
        InvokeRepeating("SaveData", 10, 10);
    }

    public void SaveData()
    {
        // Large counters are stored as strings, likely to avoid the int and float limits of
        // PlayerPrefs; whoever loads them must parse them back.
        PlayerPrefs.SetString("PaperClips", GameContrller.PaperClips.ToString());
        PlayerPrefs.SetString("UnsoldPaperClips", GameContrller.UnsoldPaperClips.ToString());
        PlayerPrefs.SetString("Funds", GameContrller.Funds.ToString());
        PlayerPrefs.SetInt("AVGEnabled", GameContrller.AverangeEnabled);
        PlayerPrefs.SetFloat("PaperClipPrice", GameContrller.PaperClipPrice);
        PlayerPrefs.SetFloat("PublicDemand", GameContrller.PublicDemand);

        PlayerPrefs.SetString("Wire", GameContrller.Wire.ToString());
        PlayerPrefs.SetString("WirePrice", GameContrller.WirePrice.ToString());
        PlayerPrefs.SetFloat("WireBonus", GameContrller.WireBonus);
        PlayerPrefs.SetInt("AutoWire", GameContrller.AutoWire);

        PlayerPrefs.SetInt("WirePurchasedTimes", GameContrller.WirePurchasedTimes);

        PlayerPrefs.SetInt("MarketingLevel", GameContrller.MarketingLevel);
        PlayerPrefs.SetFloat("MarketingBonus", GameContrller.MarketingBonus);

        // The keys spell "CLippers" with a capital L; loading must use exactly the same keys or
        // the saved values are not found.
        PlayerPrefs.SetInt("BoughtAutoCLippers", GameContrller.BoughtAutoClipper);
        PlayerPrefs.SetFloat("AutoClipBonus", GameContrller.AutoClipBonus);
        PlayerPrefs.SetInt("MegaAutoClipperEnabled", GameContrller.MegaAutoCLipperEnabled);

        PlayerPrefs.SetInt("BoughtMegaAutoCLippers", GameContrller.BoughtMegaAutoClipper);
        PlayerPrefs.SetFloat("MegaAutoClipBonus", GameContrller.MegaAutoClipBonus);

        PlayerPrefs.SetInt("Trust", GameContrller.Trust);
        PlayerPrefs.SetInt("LastTrustTreshold", GameContrller.LastTrustTreshold);
        PlayerPrefs.SetInt("TrustTreshold", GameContrller.TrustTreshold);

        PlayerPrefs.SetInt("Processors", GameContrller.Processors);
        PlayerPrefs.SetInt("Memory", GameContrller.Memory);
        PlayerPrefs.SetInt("Operations", GameContrller.Operations);
        PlayerPrefs.SetInt("Creativity", GameContrller.Creativity);
        PlayerPrefs.SetInt("CreativityEnabled", GameContrller.CreativityEnabled);

        PlayerPrefs.SetInt("Quantum", GameContrller.Quantum);
        PlayerPrefs.SetInt("QuantumChips", GameContrller.QuantumChips);
    }

    public void Reset()
    {
        // Wipes every PlayerPrefs key of the game, not only those written here.
        PlayerPrefs.DeleteAll();
    }
}
