using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the stored coin total in a text.
/// </summary>
public class show_values : MonoBehaviour
{
    public Text value_text;

    public void show()
    {
        value_text.text = PlayerPrefs.GetInt("total_coins").ToString();
    }
}
