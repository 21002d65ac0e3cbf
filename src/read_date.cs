/// <summary>
/// Release settings; only the flag that the menu reads is here.
/// </summary>
public class read_date
{
    //dev release: dev ads are asked for on exit, level pick and settings
    public static bool dev_release;
}
