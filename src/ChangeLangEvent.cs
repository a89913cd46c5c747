/*
 * Sets the text of one dfButton or dfLabel from a LanguageManager key chosen by the GameObject's
 * own name and, for shared names, by its parent's name. Start relabels once when the saved
 * language is not "en". It runs the in-game table and then the menu table, so the menu table wins
 * for names found in both. On the main level it also subscribes the menu table to
 * DfManager.onlanguage, so later language changes relabel again. Names that match no case keep
 * their current text.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public class ChangeLangEvent : MonoBehaviour
{
    private void Start()
    {
        // This runs on the main level only. The menu table is hooked to the first DfManager that
        // FindObjectOfType returns; the in-game table is never hooked. This class does not
        // unsubscribe.
        if (Constants.LEVEL_MAIN)
        {
            var daj = FindObjectOfType<DfManager>();
            daj.onlanguage += ChangeLanguage;
        }
        // With "en" saved, the text already on the components stays as it is. Otherwise the order
        // decides the final text: lblSoundControl first gets lblPauseSoundControl from the in-game
        // table and is then overwritten with lblSoundControl. Swapping the two calls would let the
        // pause-menu keys win instead.
        if (PlayerPrefs.GetString("Language") != "en")
        {
            ChangeLanguageInGame();
            ChangeLanguage();
        }
    }

    /// <summary>
    /// Menu table: maps transform.name, and for some names transform.parent.name, to a key and
    /// writes the looked-up text. Keys often differ from object names, so renaming a scene object
    /// drops it out of this switch without any error.
    /// </summary>
    private void ChangeLanguage()
    {
        // Matching is exact and case-sensitive. Each case assumes that the component it reads,
        // dfButton or dfLabel, is on the same object.
        switch (transform.name)
        {
            // btnCampaign, btnProfile and btnFB use btn_ keys, and the in-game table maps them to
            // identical keys.
            case "btnCampaign":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btn_campaign");
                break;
            case "btnProfile":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btn_profile");
                break;
            // btnFB and lblNet get the same keys in both tables, so the order of the two calls in
            // Start does not change their text.
            case "btnFB":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btn_FB");
                break;
            case "lblNet":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lbl_net");
                break;
            // The daily reward title reads a key that differs from its object name.
            case "lblTitleReward":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleDailyReward");
                break;
            // Two labels share the name lblClaim. The one under btnContinue shows the victory
            // continue text, and any other shows the claim reward text.
            case "lblClaim":
                if (transform.parent.name == "btnContinue")
                {
                    GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("btnVictoryContinue");
                }
                else 
                    GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblClaimReward");
                break;
            // One label in each day panel shares this name, so the parent picks the key: parent
            // pnlDay7 gives lblDayCount7. Only pnlDay1 through pnlDay30 are handled. A label under
            // any other parent keeps its text, so a 31st day panel needs a new case and a matching
            // key.
            case "lblDayCount":
                switch (transform.parent.name)
                {
                    case "pnlDay1":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount1");
                        break;
                    case "pnlDay2":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount2");
                        break;
                    case "pnlDay3":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount3");
                        break;
                    case "pnlDay4":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount4");
                        break;
                    case "pnlDay5":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount5");
                        break;
                    case "pnlDay6":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount6");
                        break;
                    case "pnlDay7":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount7");
                        break;
                    case "pnlDay8":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount8");
                        break;
                    case "pnlDay9":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount9");
                        break;
                    case "pnlDay10":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount10");
                        break;
                    case "pnlDay11":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount11");
                        break;
                    case "pnlDay12":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount12");
                        break;
                    case "pnlDay13":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount13");
                        break;
                    case "pnlDay14":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount14");
                        break;
                    case "pnlDay15":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount15");
                        break;
                    case "pnlDay16":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount16");
                        break;
                    case "pnlDay17":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount17");
                        break;
                    case "pnlDay18":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount18");
                        break;
                    case "pnlDay19":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount19");
                        break;
                    case "pnlDay20":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount20");
                        break;
                    case "pnlDay21":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount21");
                        break;
                    case "pnlDay22":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount22");
                        break;
                    case "pnlDay23":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount23");
                        break;
                    case "pnlDay24":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount24");
                        break;
                    case "pnlDay25":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount25");
                        break;
                    case "pnlDay26":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount26");
                        break;
                    case "pnlDay27":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount27");
                        break;
                    case "pnlDay28":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount28");
                        break;
                    case "pnlDay29":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount29");
                        break;
                    case "pnlDay30":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDayCount30");
                        break;
                }
                break;
            // Uses the same parent-driven scheme as lblDayCount: parent pnlDay12 gives
            // lblReward12. Parents outside pnlDay1 to pnlDay30 are left alone.
            case "lblReward":
                switch (transform.parent.name)
                {
                    case "pnlDay1":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward1");
                        break;
                    case "pnlDay2":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward2");
                        break;
                    case "pnlDay3":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward3");
                        break;
                    case "pnlDay4":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward4");
                        break;
                    case "pnlDay5":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward5");
                        break;
                    case "pnlDay6":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward6");
                        break;
                    case "pnlDay7":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward7");
                        break;
                    case "pnlDay8":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward8");
                        break;
                    case "pnlDay9":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward9");
                        break;
                    case "pnlDay10":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward10");
                        break;
                    case "pnlDay11":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward11");
                        break;
                    case "pnlDay12":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward12");
                        break;
                    case "pnlDay13":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward13");
                        break;
                    case "pnlDay14":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward14");
                        break;
                    case "pnlDay15":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward15");
                        break;
                    case "pnlDay16":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward16");
                        break;
                    case "pnlDay17":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward17");
                        break;
                    case "pnlDay18":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward18");
                        break;
                    case "pnlDay19":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward19");
                        break;
                    case "pnlDay20":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward20");
                        break;
                    case "pnlDay21":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward21");
                        break;
                    case "pnlDay22":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward22");
                        break;
                    case "pnlDay23":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward23");
                        break;
                    case "pnlDay24":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward24");
                        break;
                    case "pnlDay25":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward25");
                        break;
                    case "pnlDay26":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward26");
                        break;
                    case "pnlDay27":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward27");
                        break;
                    case "pnlDay28":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward28");
                        break;
                    case "pnlDay29":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward29");
                        break;
                    case "pnlDay30":
                        GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblReward30");
                        break;
                }
                break;
            // Unlike the other cases, this one checks that a dfLabel exists before writing. The
            // shared name is resolved by parent: pnlBreadShop reads the in-game bread shop key,
            // and pnlGemsShop reads the gems shop key. Under any other parent the text is
            // unchanged.
            case "lblTitleGems":
                if (GetComponent<dfLabel>() != null)
	            {
		            // isActiveAndEnabled is false for a disabled component or an inactive
		            // hierarchy, so a shop title that is hidden when onlanguage fires is not
		            // relabelled by that event.
		            if (isActiveAndEnabled && gameObject != null)
		            {
			            if (transform.parent.name == "pnlBreadShop")
			            {
				            GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleBreadShopInGame");
			            }
			            else if (transform.parent.name == "pnlGemsShop")
			            {
				            GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleGemsShop");
			            }
		            }
	            }
	            break;
	        case "lblTitleProfile":
	            GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleProfile");
	            break;
	        // The options title reads a snake_case key instead of its own name.
	        case "lblTitleOptions":
	            GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lbl_title_options");
	            break;
	        // lblBackground, lblEffects and lblSoundControl also have pause-menu keys in the
	        // in-game table. When both run at start, these menu keys are the ones that remain.
	        case "lblBackground":
	            GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblBackground");
	            break;
	        case "lblEffects":
	            GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblEffects");
	            break;
	        case "lblSoundControl":
	            GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblSoundControl");
	            break;
	        // Two reset buttons share this label name. The parent picks the effects or the
	        // background key, and under any other parent nothing changes.
	        case "lblResetBackgroundSound":
	            if (transform.parent.name == "btnResetEffects")
	            {
		            GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblResetSoundEffectsSound");
	            }
	            else if (transform.parent.name == "btnResetBackground")
	            {
		            GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblResetBackgroundSound");
	            }
	            break;
        // A button named gotoButton shows the btn_Play text.
        case "gotoButton":
            GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btn_Play");
            break;
        case "lblTitleCampaign":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleCampaign");
                break;
            case "lblPlay":
                    GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblPlay");
                    break;
            // The upgrade titles from here down reuse the in-game table's keys. lblTitleStrengthUP
            // reads lblTitleShotDelayUpgradeFootman.
            case "lblTitleDamage":
                    GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleDamageUpgradeGTM");
                    break;
            case "lblTitleRadius":
                    GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleRadiusUpgradeGTM");
                    break;
            case "lblTitlePriceUP":
                    GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitlePriceUpgradeGTM");
                    break;
            case "lblTitleChargeSpeed":
                    GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleShotDelayUpgradeGTM");
                    break;
            // lblTitleSpeed and lblTitleStrength read the footman speed and strength keys.
            case "lblTitleSpeed":
                    GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblSpeedFootman");
                    break;
            case "lblTitleStrength":
                    GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblStrengthFootman");
                    break;
            case "lblTitleSpeedUP":
                    GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleSpeedUpgradeFootman");
                    break;
            case "lblTitleStrengthUP":
                    GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleShotDelayUpgradeFootman");
                    break;
            // The gems warning label reads a key equal to its name. btnBuyGems reads the last
            // minute offer buy key.
            case "lblTitleGemsWarning":
                    GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleGemsWarning");
                    break;
            case "btnBuyGems":
                    GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btnLastMinuteOfferBuyGems");
                    break;
            // The result labels are matched by the lower-case names victory and defeat, and they
            // read lblVictory and lblDefeat.
            case "victory":
                    GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblVictory");
                    break;
            case "defeat":
                    GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblDefeat");
                    break;
            // The login and leaderboard controls read keys equal to their object names.
            case "btnLogin":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btnLogin");
                break;
            case "btnLeaderBoard":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btnLeaderBoard");
                break;
            case "lblName":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblName");
                break;
            case "lblEmail":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblEmail");
                break;
            case "lblLogin":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblLogin");
                break;
            case "lblTitleLogin":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleLogin");
                break;
            case "lblRefresh":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblRefresh");
                break;
            case "lblTitleLeaderboard":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleLeaderboard");
                break;
            // The language picker buttons are named by three-letter codes and read btn_ plus that
            // code, so each caption is itself shown in the current language.
            case "srb":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btn_srb");
                break;
            case "eng":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btn_eng");
                break;
            case "ger":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btn_ger");
                break;
            case "fra":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btn_fra");
                break;
            case "ita":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btn_ita");
                break;
            case "esp":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btn_esp");
                break;
        }
    }

    /// <summary>
    /// In-game table, run only from Start and only when the saved language is not "en". It covers
    /// the pause menu, surrender confirmation, share panel, splash and last minute offer texts. Any
    /// name that also appears in ChangeLanguage is overwritten right after by that method's key.
    /// </summary>
    private void ChangeLanguageInGame()
    {
        switch (transform.name)
        {
            case "btnFB":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btn_FB");
                break;
            case "btnCampaign":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btn_campaign");
                break;
            case "btnProfile":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btn_profile");
                break;
            case "lblNet":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lbl_net");
                break;
            // lblTitlePause appears only in this table, so it is relabelled at start but not by
            // later onlanguage events.
            case "lblTitlePause":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitlePause");
                break;
            case "lblSoundControl":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblPauseSoundControl");
                break;
            case "lblBackground":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblPauseBackgroundMusic");
                break;
            case "lblEffects":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblPauseEffects");
                break;
            // Here the reset buttons are relabelled directly through dfButton. The menu table
            // instead relabels an inner lblResetBackgroundSound label chosen by its parent.
            case "btnResetEffects":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btnResetEffects");
                break;
            case "btnResetBackground":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btnResetBackground");
                break;
            // The surrender and resume buttons exist only in this table, so like every
            // in-game-only name they keep the text set at start if the language later changes.
            case "btnSurrender":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btnSurrender");
                break;
            case "btnResume":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btnResume");
                break;
            // The Yes and No buttons read the sell-tower confirmation keys wherever those buttons
            // sit.
            case "btnYes":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btnSellTowerYes");
                break;
            case "btnNo":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btnSellTowerNo");
                break;
            // The surrender label reads the surrender question key.
            case "lblSurrender":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblQuestionSurrender");
                break;
            // lblNaslov reads lblShareOnFacebook. The share panel buttons below read keys equal to
            // their names.
            case "lblNaslov":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblShareOnFacebook");
                break;
            case "btnShare":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btnShare");
                break;
            case "btnInvite":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btnInvite");
                break;
            case "btnScreenshot":
                GetComponent<dfButton>().Text = LanguageManager.Instance.GetTextValue("btnScreenshot");
                break;
            // The splash label reads the loading text key.
            case "lblSplash":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblSplashLoading");
                break;
            // Each last minute offer label maps to an lblLastMinuteOffer key. lblShotDelay reads
            // the ChargeSpeed key, and lblTitle reads the MAX key.
            case "lblDamage":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblLastMinuteOfferDamage");
                break;
            case "lblSpeed":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblLastMinuteOfferSpeed");
                break;
            case "lblHealth":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblLastMinuteOfferHealth");
                break;
            case "lblRadius":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblLastMinuteOfferRadius");
                break;
            case "lblShotDelay":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblLastMinuteOfferChargeSpeed");
                break;
            case "lblPrice":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblLastMinuteOfferPrice");
                break;
            case "lblDescription":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblLastMinuteOfferDescription");
                break;
            case "lblTitle":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblLastMinuteOfferMAX");
                break;
            // These upgrade titles match the menu table's keys exactly, so the overwrite by
            // ChangeLanguage at start leaves their text as set here.
            case "lblTitleDamage":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleDamageUpgradeGTM");
                break;
            case "lblTitleRadius":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleRadiusUpgradeGTM");
                break;
            case "lblTitlePriceUP":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitlePriceUpgradeGTM");
                break;
            case "lblTitleChargeSpeed":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleShotDelayUpgradeGTM");
                break;
            case "lblTitleSpeed":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblSpeedFootman");
                break;
            case "lblTitleStrength":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblStrengthFootman");
                break;
            case "lblTitleSpeedUP":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleSpeedUpgradeFootman");
                break;
            case "lblTitleStrengthUP":
                GetComponent<dfLabel>().Text = LanguageManager.Instance.GetTextValue("lblTitleShotDelayUpgradeFootman");
                break;
        }
    }
}
