using UnityEngine;

/// <summary>
/// Shares the game's store link through the device's share address.
/// </summary>
public class Share : MonoBehaviour
{
    public void share_game()
    {
        Application.OpenURL("mailto:?body=" + System.Uri.EscapeDataString(links.rate_us_link));
    }
}
