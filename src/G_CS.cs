/// <summary>
/// Holds shared tuning constants: a clips-per-second cap, autoclipper and mega autoclipper start
/// prices with 1.1 growth factors, and marketing values.
/// </summary>
public class G_CS
{
    public const int MAX_CLIPS_SECOND = 10;
    public const float AUTOCLIPPER_START_PRICE = 5;
    public const float MEGA_AUTOCLIPPER_START_PRICE = 500;

    public const float AUTOCLIPPER_PRICE_INCREMENT = 1.1f;
    public const float MEGA_AUTOCLIPPER_PRICE_INCREMENT = 1.1f;

    public const float MARKETING_BONUS = 0.8f;
    public const float MARKETING_BASE_PRICE = 100;

}
