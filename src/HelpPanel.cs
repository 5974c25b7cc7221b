using UnityEngine;

public class HelpPanel : MonoBehaviour
{
    /// <summary>
    /// Keeps the bought tier in PlayerPrefs.
    /// </summary>
    public void BuyTier(int tier)
    {
        PlayerPrefs.SetInt("TIER", tier);
    }
}
