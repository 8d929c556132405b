/// <summary>
/// Compile-time constants for the app's display name, package identifier, version strings,
/// privacy-policy pages and store pages. C# inlines const values into every assembly that reads
/// them, so after changing one, rebuild each assembly that uses it, or it keeps the old value.
/// </summary>
public class ProductInfo
{
    public const string ProductName = "Skid Chase Fast: Racing Rally";
    public const string BundleId = "com.studiothree.skid.chase.racing.rally";
    public const string BundleVersion = "1.0.0";
    public const string BundleVersionCode = "1";


    public const string ElroDor_PrivacyPolicy = "https://studio-one.example/privacy";
    public const string KeyStone_PrivacyPolicy = "https://studio-three.example/";
    public const string Elrodor_LinkMoreGames = "https://play.google.com/store/apps/developer?id=Studio%20One&hl=en";
    public const string Dralavex_LinkMoreGames = "https://play.google.com/store/apps/developer?id=Studio%20Two&hl=en";
    public const string KeyStone_LinkMoreGames = "https://play.google.com/store/apps/developer?id=Studio+Three";
    public const string LinkRateUs = "https://play.google.com/store/apps/details?id=com.studiothree.skid.chase.racing.rally";
}
