/*
 * Lets the player pay hard cash to finish a character's current level. Awake must find the Button
 * before SetCharacter prices it, and Start must fetch the wallet and details panel before a press.
 * A press either spends the price and advances the level, or shows a popup that can lead to the
 * shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUp : MonoBehaviour
{
    [SerializeField] private GUI3DText priceText;
    
    private Button button;
    /// <summary>
    /// Recomputed on each SetCharacter and after each level-up.
    /// </summary>
    private int price;

    private PlayerAccount playerAccount;
    private Wallet wallet;
    private CharacterProgress progress;
    private CharacterDetails details;

    private void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnLevelUpPressed);
    }

    private void Start()
    {
        playerAccount = MonoBehaviorSingleton<PlayerAccount>.Instance;
        wallet = playerAccount.GetWallet();
        details = FindObjectOfType<CharacterDetails>();
    }

    public void SetCharacter(CharacterProgress character)
    {
        progress = character;
        UpdateButtonInfo();
    }

    private void UpdateButtonInfo()
    {
        // At the cap the button is hidden and price keeps its last value.
        if (progress.Level == ExperienceManager.LevelCap)
        {
            button.gameObject.SetActive(false);
        }
        else
        {
            // The entry keyed by the current level gives its XP threshold, so this is the XP still
            // missing.
            int xpNeeded = MasterList<LevelExperienceMasterList, LevelExperienceEntry>.Instance.GetEntryById(progress.Level.ToString()).experience - progress.XP;
            // Rounds up: 250 XP missing at 100 XP per unit costs ceil(2.5) = 3.
            price = Mathf.CeilToInt((float)xpNeeded / (float)MasterList<SettingsMasterList, SettingEntry>.Instance.GetEntryById("HardCashToXP").IntValue);
            priceText.SetTags(price);
        }
    }

    private void OnLevelUpPressed()
    {
        if (wallet.CanPurchaseHard(price)) DoLevelUp();
        else BuyHardCash();
    }

    private void DoLevelUp()
    {
        playerAccount.GetWallet().HardCash -= price;
        progress.Level++;
        // XP is reset, not carried over, so the next price covers the new level's full threshold.
        progress.XP = 0;
        playerAccount.Save();
        UpdateButtonInfo();
        details.LeveledUp();
    }

    private void BuyHardCash()
    {
        GUI3DPopupManager.Instance.ShowPopup("NotEnoughGems", null, null, null, OnNotEnoughGemsClose, null);
    }

    private void OnNotEnoughGemsClose(GUI3DPopup popup, PopupResult res)
    {
        // Only Button1 leads to the shop; other results just close the popup.
        if (res == PopupResult.Button1)
        {
            GUI3D activeManager = MonoBehaviorSingleton<GUI3DManager>.Instance.GetActiveGUI("Shop");

            // An open shop is unfolded in place instead of transitioned to.
            if (activeManager != null)
            {
                ShopScreen activeScreen = activeManager.GetComponent<ShopScreen>();
                activeScreen.UnfoldSection(1);
            }
            else
            {
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("gotoshop", new ScreenParameters(ScreenMode.Cash));
            }
        }
    }
}
