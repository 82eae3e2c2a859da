using UnityEngine;

/// <summary>
/// Buy control of an autoclipper or a mega autoclipper: keeps the alert blinking while its clipper can be bought.
/// </summary>
public class AutoClipperButton_CS : MonoBehaviour, IButtonAlert_CS
{
    [SerializeField] private AutoClipperAlert_CS _alert;
    [SerializeField] private bool _mega;

    public bool IsVisible { get { return gameObject.activeInHierarchy; } }

    void Update()
    {
        GameController_CS gameController = GameController_CS.Instance;
        double price = _mega ? gameController.MegaAutoClipperPrice : gameController.AutoClipperPrice;
        if (IsVisible && gameController.Funds >= price)
        {
            _alert.Blink(this);
        }
        else
        {
            _alert.StopBlinking(this);
        }
    }
}
