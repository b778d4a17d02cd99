/*
 * Holds the English panel and button objects assigned in the Inspector. LanguageManager reads them
 * from the same GameObject when the device language is English, or when it matches none of the
 * handled languages.
 */
using UnityEngine;

public class ENUI : MonoBehaviour
{
    public GameObject startGamePanel;
    public GameObject startRoguelikePanel;
    public GameObject achievementsPanel;
    public GameObject IAPPanel;
    public GameObject helpPanel;
    public GameObject populationPanel;
    public GameObject staticsPanel;
    public GameObject aboutPanel;
    public GameObject settingsPanel;
    public GameObject gameOverPanel;
    public GameObject renameNamePanel;
    public GameObject deepSleepPanel;
    public GameObject waitForConnectionPanel;
    public GameObject purchaseFailedPanel;
    public GameObject thanksForPurchasePanel;
    /// <summary>
    /// The last two references are buttons rather than panels, but LanguageManager copies them in
    /// the same way.
    /// </summary>
    public GameObject removeAdsButton;
    public GameObject alreadyPurchasedButtonAds;

}
