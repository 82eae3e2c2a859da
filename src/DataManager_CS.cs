/*
 * Writes the game state held by GameController_CS.Instance into PlayerPrefs on a repeating timer,
 * and can wipe PlayerPrefs. The timer starts in Awake, so GameController_CS.Instance must be
 * assigned before the first save fires. Each value goes under a fixed key with a storage type
 * chosen per value: some are written as strings through ToString, the rest as int or float.
 */
using UnityEngine;

public class DataManager_CS : MonoBehaviour
{
    private GameController_CS GameController {get {return GameController_CS.Instance; } }

    void Awake()
    {
        // The first call comes 10 seconds after Awake and then every 10 seconds; the method is
        // looked up by its name, so renaming SaveData breaks the timer.
        InvokeRepeating("SaveData", 10, 10);
    }

    public void SaveData()
    {
        // Values written with ToString are stored as text, so a loader has to parse them back;
        // each key string here must match the loader's key exactly, casing included.
        PlayerPrefs.SetString("PaperClips", GameController.PaperClips.ToString());
        PlayerPrefs.SetString("UnsoldPaperClips", GameController.UnsoldPaperClips.ToString());
        PlayerPrefs.SetString("Funds", GameController.Funds.ToString());
        PlayerPrefs.SetInt("AVGEnabled", GameController.AverageEnabled);
        PlayerPrefs.SetFloat("PaperClipPrice", GameController.PaperClipPrice);
        PlayerPrefs.SetFloat("PublicDemand", GameController.PublicDemand);

        PlayerPrefs.SetString("Wire", GameController.Wire.ToString());
        PlayerPrefs.SetString("WirePrice", GameController.WirePrice.ToString());
        PlayerPrefs.SetFloat("WireBonus", GameController.WireBonus);
        PlayerPrefs.SetInt("AutoWire", GameController.AutoWire);

        PlayerPrefs.SetInt("WirePurchasedTimes", GameController.WirePurchasedTimes);

        PlayerPrefs.SetInt("MarketingLevel", GameController.MarketingLevel);
        PlayerPrefs.SetFloat("MarketingBonus", GameController.MarketingBonus);

        PlayerPrefs.SetInt("BoughtAutoCLippers", GameController.BoughtAutoClipper);
        PlayerPrefs.SetFloat("AutoClipBonus", GameController.AutoClipBonus);
        PlayerPrefs.SetInt("MegaAutoClipperEnabled", GameController.MegaAutoClipperEnabled);

        PlayerPrefs.SetInt("BoughtMegaAutoCLippers", GameController.BoughtMegaAutoClipper);
        PlayerPrefs.SetFloat("MegaAutoClipBonus", GameController.MegaAutoClipBonus);

        PlayerPrefs.SetInt("Trust", GameController.Trust);
        PlayerPrefs.SetInt("LastTrustTreshold", GameController.LastTrustThreshold);
        PlayerPrefs.SetInt("TrustTreshold", GameController.TrustThreshold);

        PlayerPrefs.SetInt("Processors", GameController.Processors);
        PlayerPrefs.SetInt("Memory", GameController.Memory);
        PlayerPrefs.SetInt("Operations", GameController.Operations);
        PlayerPrefs.SetInt("Creativity", GameController.Creativity);
        PlayerPrefs.SetInt("CreativityEnabled", GameController.CreativityEnabled);

        PlayerPrefs.SetInt("Quantum", GameController.Quantum);
        PlayerPrefs.SetInt("QuantumChips", GameController.QuantumChips);
    }

    public void Reset()
    {
        // Clears every PlayerPrefs key, not only the keys SaveData writes.
        PlayerPrefs.DeleteAll();
    }
}
