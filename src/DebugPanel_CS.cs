/*
 * Debug actions that raise funds by 10000 and operations by 1000 through
 * GameController_CS.Instance setters, and call MakePaperClips(1000).
 */
using UnityEngine;

public class DebugPanel_CS : MonoBehaviour
{
    public void AddMoney()
    {
        GameController_CS.Instance.SetFunds(GameController_CS.Instance.Funds + 10000);
    }

    public void AddClips()
    {
        GameController_CS.Instance.MakePaperClips(1000);
    }

    public void AddOps()
    {
        GameController_CS.Instance.SetOperations(GameController_CS.Instance.Operations + 1000);
    }
}
