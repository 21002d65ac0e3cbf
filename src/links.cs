/// <summary>
/// Store and page addresses. The real addresses are not in the source: these are placeholders.
/// </summary>
public class links
{
    public static string more_games_link = "https://placeholder.invalid/more_games";
    public static string rate_us_link = "https://placeholder.invalid/rate_us";
    public static string fb_link = "https://placeholder.invalid/facebook";
    public static string privacy_link = "https://placeholder.invalid/privacy";
}
