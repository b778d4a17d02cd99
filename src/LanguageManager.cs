/*
 * Chooses one localized set of UI objects at startup. On Awake it reads the device's system
 * language and picks one of the three per-language components on the same GameObject. It then
 * copies that component's references into its own public fields. Other scripts can therefore use
 * one set of names whatever the language. The per-language classes and the copy code must keep the
 * same field list.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour
{

    /// <summary>
    /// These are filled by SelectLanguage through GetComponent. Only the component for the chosen
    /// branch is dereferenced, so the other two may be absent without error.
    /// </summary>
    private ENUI _english;
    private ESUI _spanish;
    private FRUI _french;

    /// <summary>
    /// The fields are public so other scripts can read them and hidden because SelectLanguage
    /// overwrites the copied ones. Values set by hand would be lost.
    /// </summary>
    [HideInInspector]
    public GameObject startGamePanel;
    [HideInInspector]
    public GameObject startRoguelikePanel;
    [HideInInspector]
    public GameObject achievementsPanel;
    [HideInInspector]
    public GameObject IAPPanel;
    [HideInInspector]
    public GameObject helpPanel;
    [HideInInspector]
    public GameObject populationPanel;
    [HideInInspector]
    public GameObject staticsPanel;
    [HideInInspector]
    public GameObject aboutPanel;
    [HideInInspector]
    public GameObject settingsPanel;
    [HideInInspector]
    public GameObject gameOverPanel;
    [HideInInspector]
    public GameObject renameNamePanel;
    [HideInInspector]
    public GameObject deepSleepPanel;
    [HideInInspector]
    public GameObject waitForConnectionPanel;
    [HideInInspector]
    public GameObject purchaseFailedPanel;
    [HideInInspector]
    public GameObject thanksForPurchasePanel;
    [HideInInspector]
    public GameObject confirmButton;
    [HideInInspector]
    public GameObject removeAdsButton;
    [HideInInspector]
    public GameObject deepSleepButton;
    [HideInInspector]
    public GameObject renameButton;
    [HideInInspector]
    public GameObject alreadyPurchasedButtonAds;

    //when wake up, select the panels for the device language
    void Awake()
    {
        // Awake runs before any Start in the scene, so components that read these fields in their
        // Start already see the chosen language.
        SelectLanguage();
    }

    //check the language of the device
    public void SelectLanguage()
    {
        //asing the languages panels
        _english = GetComponent<ENUI>();
        _spanish = GetComponent<ESUI>();
        _french = GetComponent<FRUI>();

        // The SystemLanguage enum value is matched by its member name. For example, a device set
        // to German yields "German", which matches no case and falls through to default.
        switch (Application.systemLanguage.ToString())
        {
            case "English":
                // Every branch copies the same seventeen fields. A new localized object needs a
                // field in each UI class, a field here, and one line in each of the four branches.
                startGamePanel = _english.startGamePanel;
                startRoguelikePanel = _english.startRoguelikePanel;
                achievementsPanel = _english.achievementsPanel;
                IAPPanel = _english.IAPPanel;
                helpPanel = _english.helpPanel;
                populationPanel = _english.populationPanel;
                staticsPanel = _english.staticsPanel;
                aboutPanel = _english.aboutPanel;
                settingsPanel = _english.settingsPanel;
                gameOverPanel = _english.gameOverPanel;
                renameNamePanel = _english.renameNamePanel;
                deepSleepPanel = _english.deepSleepPanel;
                waitForConnectionPanel = _english.waitForConnectionPanel;
                purchaseFailedPanel = _english.purchaseFailedPanel;
                thanksForPurchasePanel = _english.thanksForPurchasePanel;
                removeAdsButton = _english.removeAdsButton;
                alreadyPurchasedButtonAds = _english.alreadyPurchasedButtonAds;
                break;

            // This branch requires an ESUI component on this GameObject.
            case "Spanish":
                startGamePanel = _spanish.startGamePanel;
                startRoguelikePanel = _spanish.startRoguelikePanel;
                achievementsPanel = _spanish.achievementsPanel;
                IAPPanel = _spanish.IAPPanel;
                helpPanel = _spanish.helpPanel;
                populationPanel = _spanish.populationPanel;
                staticsPanel = _spanish.staticsPanel;
                aboutPanel = _spanish.aboutPanel;
                settingsPanel = _spanish.settingsPanel;
                gameOverPanel = _spanish.gameOverPanel;
                renameNamePanel = _spanish.renameNamePanel;
                deepSleepPanel = _spanish.deepSleepPanel;
                waitForConnectionPanel = _spanish.waitForConnectionPanel;
                purchaseFailedPanel = _spanish.purchaseFailedPanel;
                thanksForPurchasePanel = _spanish.thanksForPurchasePanel;
                removeAdsButton = _spanish.removeAdsButton;
                alreadyPurchasedButtonAds = _spanish.alreadyPurchasedButtonAds;
                break;

            // This branch requires an FRUI component on this GameObject.
            case "French":
                startGamePanel = _french.startGamePanel;
                startRoguelikePanel = _french.startRoguelikePanel;
                achievementsPanel = _french.achievementsPanel;
                IAPPanel = _french.IAPPanel;
                helpPanel = _french.helpPanel;
                populationPanel = _french.populationPanel;
                staticsPanel = _french.staticsPanel;
                aboutPanel = _french.aboutPanel;
                settingsPanel = _french.settingsPanel;
                gameOverPanel = _french.gameOverPanel;
                renameNamePanel = _french.renameNamePanel;
                deepSleepPanel = _french.deepSleepPanel;
                waitForConnectionPanel = _french.waitForConnectionPanel;
                purchaseFailedPanel = _french.purchaseFailedPanel;
                thanksForPurchasePanel = _french.thanksForPurchasePanel;
                removeAdsButton = _french.removeAdsButton;
                alreadyPurchasedButtonAds = _french.alreadyPurchasedButtonAds;
                break;

            // This is the fallback for any unhandled language, and it copies exactly what the
            // English case copies.
            default:
                startGamePanel = _english.startGamePanel;
                startRoguelikePanel = _english.startRoguelikePanel;
                achievementsPanel = _english.achievementsPanel;
                IAPPanel = _english.IAPPanel;
                helpPanel = _english.helpPanel;
                populationPanel = _english.populationPanel;
                staticsPanel = _english.staticsPanel;
                aboutPanel = _english.aboutPanel;
                settingsPanel = _english.settingsPanel;
                gameOverPanel = _english.gameOverPanel;
                renameNamePanel = _english.renameNamePanel;
                deepSleepPanel = _english.deepSleepPanel;
                waitForConnectionPanel = _english.waitForConnectionPanel;
                purchaseFailedPanel = _english.purchaseFailedPanel;
                thanksForPurchasePanel = _english.thanksForPurchasePanel;
                removeAdsButton = _english.removeAdsButton;
                alreadyPurchasedButtonAds = _english.alreadyPurchasedButtonAds;
                break;
        }
    }
}
