/*
 * Drives the hero shop and the menu through text commands given to Run, then checks the printed
 * output and the state held by GameDataManager. A test calls methods as "Type.Method argument",
 * moves time on with "wait", and reads objects back with "show"; the assertions then look in those
 * lines for an object's name, active state, text, sprite, colour or position. Gold and gems are
 * granted with ModifyAsset before the purchase steps, so the asset checks that follow show whether
 * anything was spent.
 */
using Common.Utilities;
using GameEvent;
using Publish;
using ScriptableObjectData;
using Xunit;

public class HeroShopTests : SceneTest
{
    [Fact]
    public void ShopShowsLateWithItsBannerAndHidesForAnyOtherCanvas()
    {
        // Just after it is requested, the canvas is still hidden; the next step expects it visible
        // after 0.3 seconds, so the shop opens on a delay.
        Assert.Contains("CanvasHero: inactive", Run("CanvasController.InvokeSpecifyCanvas HERO", "show CanvasHero"));

        var shown = Run("wait 0.3", "show CanvasHero");
        Assert.Contains("CanvasHero: active", shown);
        Assert.Contains("Ad: banner shown at BOTTOM", shown);

        // Switching to NONE must hide both the shop canvas and the bottom banner that opening it
        // showed.
        shown = Run("CanvasController.InvokeSpecifyCanvas NONE", "show CanvasHero");
        Assert.Contains("CanvasHero: inactive", shown);
        Assert.Contains("Ad: banner hidden at BOTTOM", shown);
    }

    [Fact]
    public void BrowsingShowsTheHeroItsPriceAndItsSkills()
    {
        var shown = Run("CanvasHero.SelectCharacterToShow 2", "show CanvasHero/");

        Assert.Contains("heroName: active text \"Viking\"", shown);
        Assert.Contains("textHealth: active text \"HP: <color=#08F700FF>4</color>\"", shown);
        Assert.Contains("textScoreBonus: active text \"Score: <color=#08F700FF>+10%</color>\"", shown);
        Assert.Contains("textPrice: active text \"300钻石\"", shown);
        Assert.Contains("buttonUnlock: active", shown);
        Assert.Contains("imageHeroBack: active sprite hero3 back", shown);
        Assert.Contains("listSkillInfo 2/skillName: active text \"Double Score\"", shown);
        Assert.Contains("listSkillInfo 2/duration: active text \"Duration: <color=#08F700FF>6s</color>\"", shown);
        Assert.Contains("listSkillInfo 2/price: active text \"1500\"", shown);
        Assert.Contains("Preview Hero 3(Clone)", Run("show Preview Hero"));

        // The preview switch is delayed too: the name still reads Viking at once and shows the
        // Astronaut only after 0.3 seconds.
        Assert.Contains("\"Viking\"", Run("CanvasHero.SwitchCharacterPreview 5", "show heroName"));
        Assert.Contains("\"Astronaut\"", Run("wait 0.3", "show heroName"));

        shown = Run("CanvasHero.SelectCharacterToShow 0", "show CanvasHero/");
        Assert.Contains("textGoldBonus: active", shown);
        Assert.Contains("textPrice: inactive", shown);
    }

    [Fact]
    public void ChoosingTheMainHeroMovesTheSelectedIconAndTheMenuHero()
    {
        // Passing an index both records that hero as selected and sends an analytics event
        // labelled with its number.
        Assert.Contains("Analytics: Select Hero / On Click / Hero 4", Run("CanvasHero.SelectMainCharacter 4"));
        Assert.Equal(4, Data.SelectedPlayCharacter.HeroID);

        // With no argument, SelectMainCharacter takes the hero currently shown, here 6, so the
        // selected icon moves from 4 to 6 and the menu model changes.
        var shown = Run("CanvasHero.SelectCharacterToShow 6", "CanvasHero.SelectMainCharacter", "show CanvasHero/");
        Assert.Equal(6, GameplayConstructor.HeroID);
        Assert.Contains("listVisualCharacterInfo 4/iconSelected: inactive", shown);
        Assert.Contains("listVisualCharacterInfo 6/iconSelected: active", shown);
        Assert.Contains("Hero 6 Menu(Clone): active", Run("show Menu(Clone)"));
    }

    [Fact]
    public void UnlockingWithGoldSpendsItUnlocksSelectsAndUpdatesTheQuest()
    {
        Data.PlayerInGameAsset.ModifyAsset(AssetId.GOLD_ID, 5000);

        // With 5000 gold added, the check that not even 1 gold is left passes only if buying hero
        // 1 took all the gold held. The hero must also end up unlocked and made the main hero, and
        // the quest counter must read 1 of 3.
        var shown = Run("CanvasHero.SelectCharacterToShow 1", "CanvasHero.UnlockCharacter", "show CanvasHero/");

        Assert.False(Data.PlayerInGameAsset.IsAssetAvailable(AssetId.GOLD_ID, 1));
        Assert.True(Data.GetCharacterData(1).Available);
        Assert.Equal(1, GameplayConstructor.HeroID);
        Assert.Contains("Sound played: unlocked", shown);
        Assert.Contains("Analytics: unlock hero 1", shown);
        Assert.Contains("listVisualCharacterInfo 1/iconLock: inactive", shown);
        Assert.Contains("textUnlockCharacterProgress: active text \"1/3\"", shown);
    }

    [Fact]
    public void UnlockingWithTooFewGemsSpendsNothing()
    {
        // 299 gems is one short of the 300 shown as hero 2's price, so the unlock fails with the
        // error sound and the gems stay.
        Data.PlayerInGameAsset.ModifyAsset(AssetId.GEM_ID, 299);

        Assert.Contains("Sound played: error", Run("CanvasHero.SelectCharacterToShow 2", "CanvasHero.UnlockCharacter"));
        Assert.True(Data.PlayerInGameAsset.IsAssetAvailable(AssetId.GEM_ID, 299));
        Assert.False(Data.GetCharacterData(2).Available);
    }

    [Fact]
    public void CheckInHeroesShowAToastAndStayLocked()
    {
        // Heroes 3 and 7 come from daily check-in: even with 50000 gold, unlocking only shows a
        // toast giving the days needed. The toast clears within 2 seconds, and no gold is spent.
        Data.PlayerInGameAsset.ModifyAsset(AssetId.GOLD_ID, 50000);

        Assert.Contains("textToast: active text \"签到七天后获得\"", Run("CanvasHero.SelectCharacterToShow 3", "CanvasHero.UnlockCharacter", "show textToast"));
        Assert.Contains("textToast: active text \"签到三天后获得\"", Run("CanvasHero.SelectCharacterToShow 7", "CanvasHero.UnlockCharacter", "show textToast"));
        Assert.Contains("textToast: inactive", Run("wait 2", "show textToast"));
        Assert.False(Data.GetCharacterData(3).Available || Data.GetCharacterData(7).Available);
        Assert.True(Data.PlayerInGameAsset.IsAssetAvailable(AssetId.GOLD_ID, 50000));
    }

    [Fact]
    public void OnlyAPaidPurchaseResultUnlocksTheShownHero()
    {
        Run("CanvasHero.SelectCharacterToShow 5");
        Assert.Contains("Refused", Run("CanvasHero.ReceiveResult 0"));
        // This goes through Find rather than Run's command text; a result of 1 must leave hero 5
        // locked, while the later direct call with 0 unlocks it.
        Find<CanvasHero>().ReceiveResult(1);
        Assert.False(Data.GetCharacterData(5).Available);

        Find<CanvasHero>().ReceiveResult(0);
        Assert.True(Data.GetCharacterData(5).Available);
    }

    [Fact]
    public void TryingAHeroPlaysTheVideoThenStartsTryModeAtTheLastSkillLevel()
    {
        Run("CanvasController.InvokeSpecifyCanvas HERO", "wait 0.3", "CanvasHero.SelectCharacterToShow 4");

        // Hero 4 is tried from an open shop, which closes as the video callback loads the gameplay
        // scene in try mode. Its stats are taken at the last skill level (2 health, a first skill
        // lasting 9 seconds), and the start animation fires 0.3 seconds later.
        var shown = Run("CanvasHero.TryCharacter", "show CanvasHero");

        Assert.Contains("Ad: rewarded video played", shown);
        Assert.Contains("Scene loaded: Gameplay", shown);
        Assert.Contains("CanvasHero: inactive", shown);
        Assert.Equal(GameMode.TRYCHARACTER, GameplayConstructor.GameMode);
        Assert.Equal(4, GameplayConstructor.HeroID);
        Assert.Equal(2, MainCharacterData.Health);
        Assert.Equal(9, MainCharacterData.ListSkill[0].Duration);
        Assert.Contains("Animator Hero 4 Menu(Clone): trigger Start", Run("wait 0.3"));
    }

    [Fact]
    public void UpgradingSpendsGoldRaisesTheLevelAndIgnoresClicksWhileTheEffectPlays()
    {
        Data.PlayerInGameAsset.ModifyAsset(AssetId.GOLD_ID, 4000);

        // The second click arrives while the upgrade effect still plays and is ignored, so skill 1
        // rises only once, from level 1 to 2 of 3, and the price line shows 3000 for the next
        // level.
        var shown = Run("CanvasHero.TryUpgradeSkill 1", "CanvasHero.TryUpgradeSkill 1", "show listSkillInfo 1/");

        Assert.Contains("Sound played: upgraded", shown);
        Assert.Equal(2, Data.GetCharacterData(0).LevelSkill[1]);
        Assert.True(Data.PlayerInGameAsset.IsAssetAvailable(AssetId.GOLD_ID, 3000));
        Assert.Contains("levelSkill: active text \"Level: <color=#08F700FF>2/3</color>\"", shown);
        Assert.Contains("price: active text \"3000\"", shown);
    }

    [Fact]
    public void UpgradingALockedHeroFlashesTheUnlockButtonAndTooLittleGoldSoundsAnError()
    {
        Data.PlayerInGameAsset.ModifyAsset(AssetId.GOLD_ID, 500);

        // Upgrading a skill of locked hero 1 tints the unlock button, checked here 0.08 seconds
        // later, and changes neither the level nor the gold. Back on hero 0, 500 gold is too
        // little to upgrade skill 1.
        Assert.Contains("color (1, 0.5, 0.5, 1)", Run("CanvasHero.SelectCharacterToShow 1", "CanvasHero.TryUpgradeSkill 0", "wait 0.08", "show buttonUnlock"));
        Assert.Equal(1, Data.GetCharacterData(1).LevelSkill[0]);
        Assert.True(Data.PlayerInGameAsset.IsAssetAvailable(AssetId.GOLD_ID, 500));

        Assert.Contains("Sound played: error", Run("CanvasHero.SelectCharacterToShow 0", "CanvasHero.TryUpgradeSkill 1"));
        Assert.Equal(1, Data.GetCharacterData(0).LevelSkill[1]);
    }

    [Fact]
    public void SkillDetailShowsTheNextLevelUntilTheLastWhichShowsMax()
    {
        var shown = Run("CanvasHero.ShowSkillInfoDetail 0", "show CanvasHero/");
        Assert.Contains("skillDetailPanel: active", shown);
        Assert.Contains("currentLevel: active text \"Level 1\"", shown);
        Assert.Contains("nextDuration: active text \"Duration: <color=#08F700FF>6s</color>\"", shown);

        // Two direct upgrades take skill 0 from level 1 to 3, its last, so the detail shows an
        // empty next level, the max icon appears and the upgrade button is hidden.
        Data.UpgradeCharacterSkill(0, 0);
        Data.UpgradeCharacterSkill(0, 0);
        shown = Run("CanvasHero.SelectCharacterToShow 0", "CanvasHero.ShowSkillInfoDetail 0", "show CanvasHero/");
        Assert.Contains("nextLevel: active text \"\"", shown);
        Assert.Contains("listSkillInfo 0/maxIcon: active", shown);
        Assert.Contains("listSkillInfo 0/buttonUpgrade: inactive", shown);
    }

    [Fact]
    public void MainHeroStatsGoIntoGameplay()
    {
        // These steps show hero 8, make it the main hero and pass its stats on, which the
        // assertions read from MainCharacterData.
        Run("CanvasHero.SelectCharacterToShow 8", "CanvasHero.SelectMainCharacter", "CanvasHero.SetMainCharacterIndex");

        Assert.Equal(6, MainCharacterData.Health);
        Assert.Equal(0.5f, MainCharacterData.GoldBonusFactor);
        Assert.Equal(0.5f, MainCharacterData.ScoreSourceBonus["Character"]);
        Assert.Equal(6, MainCharacterData.ListSkill[3].Duration);
        Assert.Equal(25, MainCharacterData.ListSkill[3].Cooldown);
    }

    [Fact]
    public void StartGameTriggersTheStartAnimation()
    {
        // CanvasHero triggers Start on the menu hero model, while HeroMenuManager triggers it on
        // its own listHero entry.
        Assert.Contains("Animator Hero 0 Menu(Clone): trigger Start", Run("CanvasHero.StartGame"));
        Assert.Contains("Animator HeroMenuManager/listHero 0: trigger Start", Run("HeroMenuManager.StartGame"));
    }

    [Fact]
    public void MenuShowsTheActivatedHeroAlone()
    {
        var shown = Run("HeroMenuManager.ActivateSelectedHero 3", "show listHero");

        Assert.Contains("listHero 0: inactive", shown);
        Assert.Contains("listHero 3: active", shown);
        // Splitting on ": active" gives one more piece than there are matches, so 2 pieces means
        // exactly one active hero; inactive lines read ": inactive" and do not match.
        Assert.Equal(1, shown.Split(": active").Length - 1);
    }

    [Fact]
    public void SaleOffUnlockRefreshesTheLockIcons()
    {
        // Unlocking through the data alone leaves the lock icon out of date until
        // SaleOffItemUnlockedEvent is dispatched.
        Data.UnlockCharacter(5);

        Assert.Contains("listVisualCharacterInfo 5/iconLock: active", Run("show iconLock"));
        Assert.Contains("listVisualCharacterInfo 5/iconLock: inactive", Run("EventDispatcher.Dispatch SaleOffItemUnlockedEvent", "show iconLock"));
    }
}
