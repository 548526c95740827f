/*
 * Drives the hero shop menu: it previews one hero at a time and lets the player unlock it with
 * gold or gems, upgrade its skills, pick it as the playable hero, or try it after a video.
 * SelectCharacterToShow is the common refresh path, loading the hero's init data, preview model,
 * unlock buttons, stat texts, skill panels and lock icon in that order. currentShowedID is the
 * previewed hero, while GameplayConstructor.HeroID and SelectedPlayCharacter.HeroID hold the
 * chosen one, and the selection methods keep those in step. Skill data in listSkillInfo is loaded
 * by ShowSkillInfo, so the price, detail and gameplay stat methods read whichever hero it last
 * loaded.
 */
using System.Collections;
using System.Collections.Generic;
using Common.Utilities;
using GameEvent;
using ScriptableObjectData;
using Services;
using UnityEngine;
using UnityEngine.UI;

namespace Publish
{
    public class CanvasHero : MenuCanvas, IAPOrder
    {
        /// <summary>
        /// Quest canvas that is told to recheck the unlock-character quest after each unlock.
        /// </summary>
        public CanvasQuest canvasQuest;
        public GameObject buttonSelect;
        public GameObject buttonUnlock;
        public GameObject buttonTry;
        public Text textPrice;
        public Text textGoldPrice;
        /// <summary>
        /// Menu-hero icons indexed by hero ID; ShowSelectedMainHero switches off the entry at
        /// currentHeroMenu and switches on the new one.
        /// </summary>
        public List<GameObject> listIconHero;
        public Image imageHeroBack;
        public Text heroName;
        /// <summary>
        /// ID of the hero being previewed, which can differ from the selected
        /// GameplayConstructor.HeroID; the unlock, upgrade and select actions act on it.
        /// </summary>
        public int currentShowedID;

        /// <summary>
        /// Init data of the previewed hero; ShowCharacterInfo reads its HeroName, so it must be
        /// loaded before that call.
        /// </summary>
        private CharacterInitialization characterInitData;
        /// <summary>
        /// Hero ID whose menu prefab and icon are currently shown, kept so the old icon can be
        /// switched off.
        /// </summary>
        private int currentHeroMenu;

        public GameObject iconGoldUnlock;

        [Header("Visual", order = 1)]
        [Space(10)]
        public Text textHealth;
        public Text textScoreBonus;
        public Text textGoldBonus;

        /// <summary>
        /// Instance of the selected hero's menu prefab, replaced by ShowSelectedMainHero and
        /// animated by StartGame.
        /// </summary>
        private GameObject heroMenu;

        /// <summary>
        /// Shop preview instance, destroyed and re-created under rootPreview on every ShowModel
        /// call.
        /// </summary>
        [SerializeField]
        private GameObject previewModel;

        [SerializeField]
        private Transform rootPreview;

        [Header("Skill Detail", order = 1)]
        [Space(10)]
        public GameObject skillDetailPanel;
        public Text skillName;
        public Text currentLevel;
        public Text nextLevel;
        public Text currentDuration;
        public Text nextDuration;
        public Text currentCooldown;
        public Text nextCooldown;

        /// <summary>
        /// Per-hero lock and selected icons, indexed by hero ID.
        /// </summary>
        public List<VisualCharacterInfo> listVisualCharacterInfo = new List<VisualCharacterInfo>();
        /// <summary>
        /// Per-skill UI slots indexed by skill ID; ShowSkillInfo fills each slot's manualSkillData
        /// for the previewed hero, and the price, detail and gameplay stat lookups reuse it.
        /// </summary>
        [Space(10)]
        [HideInInspector]
        [SerializeField]
        private List<VisualSkillInfo> listSkillInfo = new List<VisualSkillInfo>(4);

        /// <summary>
        /// Syncs the lock and selected icons for each entry, adopts the saved selection as both the
        /// previewed and gameplay hero, spawns its menu model and preview, then subscribes to sale
        /// unlocks, which OnDestroy undoes.
        /// </summary>
        public override void InitCanvas()
        {
            base.InitCanvas();
            for (var i = 0; i < listVisualCharacterInfo.Count; i++)
            {
                ShowCharacterUnlockStatus(i);
                listVisualCharacterInfo[i].iconSelected.SetActive(i == GameInit.Instance.GameDataManager.SelectedPlayCharacter.HeroID);
            }

            currentShowedID = GameInit.Instance.GameDataManager.SelectedPlayCharacter.HeroID;
            GameplayConstructor.HeroID = currentShowedID;
            ShowSelectedMainHero(currentShowedID);
            SelectCharacterToShow(currentShowedID);
            EventDispatcher.Instance.AddListener<SaleOffItemUnlockedEvent>(SaleOffItemUnlockedCallback);
        }

        /// <summary>
        /// Refreshes every lock icon, not only the previewed hero's.
        /// </summary>
        void SaleOffItemUnlockedCallback(SaleOffItemUnlockedEvent @event)
        {
            UpdateUnlockStatus();
        }

        private void UpdateUnlockStatus()
        {
            for (var i = 0; i < listVisualCharacterInfo.Count; i++)
            {
                ShowCharacterUnlockStatus(i);
            }
        }

        /// <summary>
        /// Removes the InitCanvas subscription so the dispatcher does not call back into a
        /// destroyed canvas.
        /// </summary>
        private void OnDestroy()
        {
            EventDispatcher.Instance.RemoveListener<SaleOffItemUnlockedEvent>(SaleOffItemUnlockedCallback);
        }

        /// <summary>
        /// Swaps the menu hero: it hides the old icon and destroys the old model using the previous
        /// currentHeroMenu, then loads the prefab named by the raw ID, e.g. ID 2 loads Prefabs/Hero
        /// In Menu/Hero 2 Menu.
        /// </summary>
        public void ShowSelectedMainHero(int selectedPlay)
        {
            listIconHero[currentHeroMenu].SetActive(false);
            Destroy(heroMenu);
            heroMenu = Instantiate(Resources.Load<GameObject>(string.Format("Prefabs/Hero In Menu/Hero {0} Menu", selectedPlay)));
            // Recorded after the old icon is hidden, so the next call switches off this one.
            currentHeroMenu = selectedPlay;
            listIconHero[selectedPlay].SetActive(true);
        }

        /// <summary>
        /// Full refresh for one hero; LoadSpecificCharacterInitData runs first because
        /// ShowCharacterInfo needs its result, and ShowModel sets currentShowedID before
        /// PresentUnlockStatus compares it with the selected hero.
        /// </summary>
        public void SelectCharacterToShow(int ID)
        {
            LoadSpecificCharacterInitData(ID);
            ShowModel(ID);
            PresentUnlockStatus(ID);
            ShowCharacterInfo(ID);
            ShowSkillInfo(ID);
            ShowCharacterUnlockStatus(ID);
        }

        /// <summary>
        /// Coroutine that waits 0.3 seconds before the refresh, so it must be started with
        /// StartCoroutine.
        /// </summary>
        public IEnumerator SwitchCharacterPreview(int characterID)
        {
            yield return new WaitForSeconds(0.3f);
            SelectCharacterToShow(characterID);
        }

        /// <summary>
        /// Pays for the previewed hero by ID: each priced case checks the balance, plays sound 0
        /// and returns when the player is short, and otherwise deducts the cost, while cases 3 and
        /// 7 only show a toast and return. IDs with no case skip payment. After payment the hero is
        /// unlocked and counted, its buttons are hidden, its lock icon is cleared and it becomes
        /// the selected hero.
        /// </summary>
        public void UnlockCharacter()
        {
            Debug.Log("HeroID==============" + currentShowedID);
            switch (currentShowedID)
            {
                case 1:
                    {
                        // Case 1 costs 5000 gold; the amounts in this switch match the price texts
                        // that PresentUnlockStatus shows.
                        if (!GameInit.Instance.GameDataManager.PlayerInGameAsset.IsAssetAvailable(AssetId.GOLD_ID, 5000))
                        {
                            SoundManager.Instance.MakeSFXUISound(0);
                            return;
                        }
                        GameInit.Instance.GameDataManager.PlayerInGameAsset.ModifyAsset(AssetId.GOLD_ID, -5000);//解锁花费金币数量
                    }
                    break;
                case 2:
                    {
                        if (!GameInit.Instance.GameDataManager.PlayerInGameAsset.IsAssetAvailable(AssetId.GEM_ID, 300))
                        {
                            SoundManager.Instance.MakeSFXUISound(0);
                            return;
                        }
                        GameInit.Instance.GameDataManager.PlayerInGameAsset.ModifyAsset(AssetId.GEM_ID, -300);//解锁花费钻石数量
                    }
                    break;
                case 3:
                    {
                        // Not purchasable here, so the method returns before any unlock.
                        ScreenCover.ShowToast("签到七天后获得");
                    }
                    return;
                case 4:
                    {
                        if (!GameInit.Instance.GameDataManager.PlayerInGameAsset.IsAssetAvailable(AssetId.GOLD_ID, 15000))
                        {
                            SoundManager.Instance.MakeSFXUISound(0);
                            return;
                        }
                        GameInit.Instance.GameDataManager.PlayerInGameAsset.ModifyAsset(AssetId.GOLD_ID, -15000);//解锁花费金币数量
                    }
                    break;
                case 5:
                    {
                        if (!GameInit.Instance.GameDataManager.PlayerInGameAsset.IsAssetAvailable(AssetId.GOLD_ID, 30000))
                        {
                            SoundManager.Instance.MakeSFXUISound(0);
                            return;
                        }
                        GameInit.Instance.GameDataManager.PlayerInGameAsset.ModifyAsset(AssetId.GOLD_ID, -30000);//解锁花费金币数量
                    }
                    break;
                case 6:
                    {
                        if (!GameInit.Instance.GameDataManager.PlayerInGameAsset.IsAssetAvailable(AssetId.GOLD_ID, 3000))
                        {
                            SoundManager.Instance.MakeSFXUISound(0);
                            return;
                        }
                        GameInit.Instance.GameDataManager.PlayerInGameAsset.ModifyAsset(AssetId.GOLD_ID, -3000);//解锁花费金币数量
                    }
                    break;
                case 7:
                    {
                        ScreenCover.ShowToast("签到三天后获得");
                    }
                    return;
                case 8:
                    {
                        if (!GameInit.Instance.GameDataManager.PlayerInGameAsset.IsAssetAvailable(AssetId.GEM_ID, 500))
                        {
                            SoundManager.Instance.MakeSFXUISound(0);
                            return;
                        }
                        GameInit.Instance.GameDataManager.PlayerInGameAsset.ModifyAsset(AssetId.GEM_ID, -500);//解锁花费钻石数量
                    }
                    break;
            }
            SoundManager.Instance.MakeSFXUISound(1);
            GameInit.Instance.GameDataManager.UnlockCharacter(currentShowedID);
            GameInit.Instance.GameDataManager.GameStatistics.CharacterUnlocked++;
            buttonUnlock.SetActive(false);
            buttonTry.SetActive(false);
            ShowCharacterUnlockStatus(currentShowedID);
            // Auto-selects the newly unlocked hero; SelectMainCharacter returns early if it is
            // already selected.
            SelectMainCharacter();
            StartCoroutine(canvasQuest.UpdateSpecificQuestStatus(EMainQuest.UNLOCKCHARACTER));
            AnalyticsManager.UnlockHero(currentShowedID);
        }

        /// <summary>
        /// Unlock path for purchase results: it grants characterID with no currency check and
        /// clears its lock icon directly, then runs the same selection, quest, statistics and
        /// analytics steps as UnlockCharacter.
        /// </summary>
        public void SuccessUnlockCharacter(int characterID)
        {
            GameInit.Instance.GameDataManager.UnlockCharacter(characterID);
            SoundManager.Instance.MakeSFXUISound(1);
            buttonUnlock.SetActive(false);
            buttonTry.SetActive(false);
            listVisualCharacterInfo[characterID].iconLock.SetActive(false);
            SelectMainCharacter();
            StartCoroutine(canvasQuest.UpdateSpecificQuestStatus(EMainQuest.UNLOCKCHARACTER));
            GameInit.Instance.GameDataManager.GameStatistics.CharacterUnlocked++;
            AnalyticsManager.UnlockHero(characterID);
        }

        /// <summary>
        /// Upgrades one skill of the previewed hero with gold. A locked hero flashes the unlock
        /// button instead, and a still-playing upgrade effect blocks repeat taps. The price is read
        /// before the upgrade, so the cost of the current level is charged.
        /// </summary>
        public void TryUpgradeSkill(int skillID)
        {
            if (!CheckForAvailableCharacter())
            {
                return;
            }
            
            if(listSkillInfo[skillID].upgradeFx.isPlaying)
            {
                return;
            }
            int price = GetSkillUpgradePrice(skillID);
            if (!GameInit.Instance.GameDataManager.PlayerInGameAsset.IsAssetAvailable(AssetId.GOLD_ID, price))
            {
                SoundManager.Instance.MakeSFXUISound(0);
                return;
            }

            GameInit.Instance.GameDataManager.PlayerInGameAsset.ModifyAsset(AssetId.GOLD_ID, -price);
            SoundManager.Instance.MakeSFXUISound(2);
            listSkillInfo[skillID].upgradeFx.Play();
            GameInit.Instance.GameDataManager.UpgradeCharacterSkill(currentShowedID, skillID);
            // Re-reads the new level so the level text, price and max icon update.
            ShowSkillInfo(currentShowedID);
            AnalyticsManager.SendEvent($"Upgrade Skill Hero {currentShowedID}", "On Click", $"Skill {skillID}");
        }

        /// <summary>
        /// Skill levels are 1-based and SkillDataLevel is 0-based, so level 2 reads entry 1, whose
        /// Price is the cost of the next upgrade and matches the price ShowSkillInfo displays.
        /// Reads the skill data loaded by the last ShowSkillInfo call.
        /// </summary>
        private int GetSkillUpgradePrice(int skillID)
        {
            var currentLevel = GameInit.Instance.GameDataManager.GetCharacterData(currentShowedID).LevelSkill[skillID] - 1;
            return listSkillInfo[skillID].manualSkillData.SkillDataLevel[currentLevel].Price;
        }

        /// <summary>
        /// Makes the previewed hero the playable one and saves it; returns at once when it already
        /// is.
        /// </summary>
        public void SelectMainCharacter()
        {
            if (GameplayConstructor.HeroID == currentShowedID)
            {
                return;
            }
            // The old icon is cleared before HeroID is overwritten, because HeroID is what indexes
            // it.
            listVisualCharacterInfo[GameplayConstructor.HeroID].iconSelected.SetActive(false);
            GameplayConstructor.HeroID = currentShowedID;
            listVisualCharacterInfo[GameplayConstructor.HeroID].iconSelected.SetActive(true);
            buttonSelect.SetActive(false);
            ShowSelectedMainHero(currentShowedID);
            GameInit.Instance.GameDataManager.SelectedPlayCharacter.HeroID = currentShowedID;
            AnalyticsManager.SendEvent("Select Hero", "On Click", $"Hero {currentShowedID}");
        }
        /// <summary>
        /// Same as the parameterless overload, but first makes charID the previewed hero.
        /// </summary>
        public void SelectMainCharacter(int charID)
        {
            if (GameplayConstructor.HeroID == charID)
            {
                return;
            }
            currentShowedID = charID;
            listVisualCharacterInfo[GameplayConstructor.HeroID].iconSelected.SetActive(false);
            GameplayConstructor.HeroID = currentShowedID;
            listVisualCharacterInfo[GameplayConstructor.HeroID].iconSelected.SetActive(true);
            buttonSelect.SetActive(false);
            ShowSelectedMainHero(currentShowedID);
            GameInit.Instance.GameDataManager.SelectedPlayCharacter.HeroID = currentShowedID;
            AnalyticsManager.SendEvent("Select Hero", "On Click", $"Hero {charID}");
        }

        /// <summary>
        /// Adds the selected hero's health and gold bonus onto MainCharacterData with +=, so each
        /// call adds them again, and registers its score bonus. Skill duration and cooldown come
        /// from the level-matched entry of the skills currently loaded in listSkillInfo.
        /// </summary>
        public void SetMainCharacterIndex()
        {
            var currentMainHeroID = GameplayConstructor.HeroID;
            var currentHeroData = GameInit.Instance.GameDataManager.GetCharacterData(currentMainHeroID);

            MainCharacterData.Health += GameInit.Instance.GameDataManager.GetCharacterData(currentMainHeroID).Health;
            MainCharacterData.GoldBonusFactor += currentHeroData.GoldBonus;
            MainCharacterData.AddScoreSourceBonus(SoundManager.Instance.GetString("Character word"), currentHeroData.ScoreBonus);

            // Slots are indexed in parallel: ListSkill[i] takes its values from listSkillInfo[i]
            // at LevelSkill[i] - 1, e.g. level 3 reads entry 2.
            for (var i = 0; i < MainCharacterData.ListSkill.Length; i++)
            {
                MainCharacterData.ListSkill[i].Duration = listSkillInfo[i].manualSkillData.SkillDataLevel[currentHeroData.LevelSkill[i] - 1].Duration;
                MainCharacterData.ListSkill[i].Cooldown = listSkillInfo[i].manualSkillData.SkillDataLevel[currentHeroData.LevelSkill[i] - 1].Cooldown;
            }
        }

        /// <summary>
        /// Fires the start animation on the menu hero; heroMenu must already exist and carry an
        /// Animator.
        /// </summary>
        public void StartGame()
        {
            heroMenu.GetComponent<Animator>().SetTrigger(HashAnim.startHashAnim);
        }

        /// <summary>
        /// Fills the skill detail popup for one skill of the previewed hero with the current
        /// level's values and, unless the skill is already at the last level, the next level's
        /// values.
        /// </summary>
        public void ShowSkillInfoDetail(int ID)
        {
            skillName.text = SoundManager.Instance.GetString(listSkillInfo[ID].manualSkillData.SkillName);

            int skillLevelLength = listSkillInfo[ID].manualSkillData.SkillDataLevel.Length;
            int currentLevelSkill = GameInit.Instance.GameDataManager.GetCharacterData(currentShowedID).LevelSkill[ID] - 1;

            currentLevel.text = string.Format("{0} {1}", SoundManager.Instance.GetString("Level word"), currentLevelSkill + 1);
            currentDuration.text = string.Format("{0}: <color=#08F700FF>{1}s</color>",
                                                    SoundManager.Instance.GetString("Duration word"),
                                                    listSkillInfo[ID].manualSkillData.SkillDataLevel[currentLevelSkill].Duration);
            currentCooldown.text = string.Format("{0}: <color=#08F700FF>{1}s</color>",
                                                    SoundManager.Instance.GetString("Cooldown word"),
                                                    listSkillInfo[ID].manualSkillData.SkillDataLevel[currentLevelSkill].Cooldown);

            // With 5 levels, level 4 (index 3) passes and shows level 5, while level 5 (index 4)
            // fails and the next-level texts are blanked.
            if (currentLevelSkill < skillLevelLength - 1)
            {
                nextLevel.text = string.Format("{0} {1}", SoundManager.Instance.GetString("Level word"), currentLevelSkill + 2);
                nextDuration.text = string.Format("{0}: <color=#08F700FF>{1}s</color>",
                                                    SoundManager.Instance.GetString("Duration word"),
                                                    listSkillInfo[ID].manualSkillData.SkillDataLevel[currentLevelSkill + 1].Duration);
                nextCooldown.text = string.Format("{0}: <color=#08F700FF>{1}s</color>",
                                                    SoundManager.Instance.GetString("Cooldown word"),
                                                    listSkillInfo[ID].manualSkillData.SkillDataLevel[currentLevelSkill + 1].Cooldown);
            }
            else
            {
                nextLevel.text = string.Empty;
                nextDuration.text = string.Empty;
                nextCooldown.text = string.Empty;
            }

            skillDetailPanel.SetActive(true);
        }

        /// <summary>
        /// Starts a video through CcClass; the trial flow runs from TryCharacterCcCallback, which
        /// is passed here.
        /// </summary>
        public void TryCharacter()
        {
            CcClass.post_show_video(TryCharacterCcCallback);
        }

        /// <summary>
        /// Caches the hero's init data; a null result is only logged.
        /// </summary>
        private void LoadSpecificCharacterInitData(int characterID)
        {
            characterInitData = GameInit.Instance.GameDataManager.GetCharacterInitialization(characterID);
            if (characterInitData == null)
            {
                Debug.LogError("WTF");
            }
        }

        /// <summary>
        /// Sets currentShowedID, then swaps the backdrop sprite and the preview model. Resource
        /// names are 1-based here, so ID 0 loads hero1 back and Preview Hero 1.
        /// </summary>
        private void ShowModel(int characterID)
        {
            currentShowedID = characterID;

            var loadedSprite = Resources.Load<Sprite>(string.Format("Texture Canvas Hero/hero{0} back", characterID + 1));
            if (loadedSprite != null)
            {
                imageHeroBack.sprite = loadedSprite;
                imageHeroBack.SetNativeSize();
            }
            else
            {
                Debug.LogErrorFormat("<hero{0} back> null", characterID + 1);
            }

            // The previous preview is destroyed before the next is created, so only one exists
            // under rootPreview.
            Destroy(previewModel);
            previewModel = Instantiate(Resources.Load<GameObject>(string.Format("Prefabs/Hero In Shop/Preview Hero {0}", characterID + 1)));
            if (previewModel != null)
            {
                // Assigning parent this way keeps the world position, so the local position is
                // reset to sit on rootPreview and the scale is set to 120.
                previewModel.transform.parent = rootPreview;
                previewModel.transform.localPosition = Vector3.zero;
                previewModel.transform.localScale = 120 * Vector3.one;
            }
            else
            {
                Debug.LogError("previewModel null " + characterID);
            }
        }

        /// <summary>
        /// Writes the HP, score bonus and gold bonus texts; the bonuses are fractions shown as
        /// percentages, e.g. 0.15 displays as +15%.
        /// </summary>
        private void ShowCharacterInfo(int characterID)
        {
            var characterData = GameInit.Instance.GameDataManager.GetCharacterData(characterID);
            textHealth.text = string.Format("{0}: <color=#08F700FF>{1}</color>", SoundManager.Instance.GetString("HP word"), characterData.Health);
            textScoreBonus.text = string.Format("{0}: <color=#08F700FF>+{1}%</color>", SoundManager.Instance.GetString("Score word"), characterData.ScoreBonus * 100);
            textGoldBonus.text = string.Format("{0}: <color=#08F700FF>+{1}%</color>", SoundManager.Instance.GetString("Gold word"), characterData.GoldBonus * 100);
            heroName.text = characterInitData.HeroName;
        }

        /// <summary>
        /// Loads each slot's ManualSkillData from Manual Skill Data/Character {ID}/Skill {i} using
        /// the raw ID, then fills its icon, name, level, duration and cooldown. A skill whose level
        /// equals the number of levels shows the max icon; otherwise the upgrade button shows the
        /// price from the current level's entry, e.g. level 1 of 5 shows entry 0's price.
        /// </summary>
        private void ShowSkillInfo(int characterID)
        {
            for (var i = 0; i < listSkillInfo.Count; i++)
            {
                listSkillInfo[i].manualSkillData = (ManualSkillData)Resources.Load("Manual Skill Data/Character " + characterID + "/Skill " +
                                                                                   i);
                listSkillInfo[i].iconSkill.sprite = listSkillInfo[i].manualSkillData.spriteSkill;
                listSkillInfo[i].skillName.text = SoundManager.Instance.GetString(listSkillInfo[i].manualSkillData.SkillName);
                var levelSkill = GameInit.Instance.GameDataManager.GetCharacterData(characterID)
                                            .LevelSkill[i];
                listSkillInfo[i].levelSkill.text = string.Format("{0}: <color=#08F700FF>{1}/{2}</color>",
                                                                    SoundManager.Instance.GetString("Level word"),
                                                                    levelSkill, listSkillInfo[i].manualSkillData.SkillDataLevel.Length);

                listSkillInfo[i].duration.text = $"{SoundManager.Instance.GetString("Duration word")}: <color=#08F700FF>{listSkillInfo[i].manualSkillData.SkillDataLevel[levelSkill - 1].Duration}s</color>";
                listSkillInfo[i].cooldown.text = $"{SoundManager.Instance.GetString("Cooldown word")}: <color=#08F700FF>{listSkillInfo[i].manualSkillData.SkillDataLevel[levelSkill - 1].Cooldown}s</color>";

                if (levelSkill == listSkillInfo[i].manualSkillData.SkillDataLevel.Length)
                {
                    listSkillInfo[i].buttonUpgrade.SetActive(false);
                    listSkillInfo[i].maxIcon.SetActive(true);
                }
                else
                {
                    listSkillInfo[i].maxIcon.SetActive(false);
                    listSkillInfo[i].price.text = listSkillInfo[i].manualSkillData.SkillDataLevel[levelSkill - 1].Price.ToString();
                    listSkillInfo[i].buttonUpgrade.SetActive(true);
                }
            }
        }

        /// <summary>
        /// The unlock and try buttons appear only while the hero is locked, and the select button
        /// only when the previewed hero differs from the selected one. The switch then sets the
        /// price text for locked heroes, and IDs outside 0 to 8 throw IndexOutOfRangeException.
        /// </summary>
        private void PresentUnlockStatus(int characterID)
        {
            bool isAvailable = GameInit.Instance.GameDataManager.GetCharacterData(characterID).Available;
            buttonUnlock.SetActive(!isAvailable);
            buttonTry.SetActive(!isAvailable);
            buttonSelect.SetActive(currentShowedID != GameplayConstructor.HeroID);
            textGoldBonus.gameObject.SetActive(true);
            iconGoldUnlock.SetActive(isAvailable);
            textPrice.gameObject.SetActive(!isAvailable);

            switch (characterID)
            {
                // Hero 0 shares hero 1's 5000-gold price text.
                case 0:
                case 1:
                    {
                        if (!isAvailable)
                        {
                            LoadSpecificCharacterInitData(characterID);
                            textGoldBonus.gameObject.SetActive(false);
                            iconGoldUnlock.SetActive(false);
                            textPrice.gameObject.SetActive(true);
                            textPrice.text = "5000金币";
                        }
                        break;
                    }
                case 2:
                    {
                        if (!isAvailable)
                        {
                            LoadSpecificCharacterInitData(characterID);
                            textGoldBonus.gameObject.SetActive(false);
                            iconGoldUnlock.SetActive(false);
                            textPrice.gameObject.SetActive(true);
                            textPrice.text = 300 + "钻石";
                        }
                    }
                    break;
                // Cases 3 and 7 leave the gold bonus text visible and show their fixed text in
                // place of a price.
                case 3:
                    {
                        if (!isAvailable)
                        {
                            LoadSpecificCharacterInitData(characterID);
                            iconGoldUnlock.SetActive(false);
                            textPrice.gameObject.SetActive(true);
                            textPrice.text = "签到七天后获得";
                        }
                    }
                    break;

                case 4:
                    {
                        if (!isAvailable)
                        {
                            LoadSpecificCharacterInitData(characterID);
                            textGoldBonus.gameObject.SetActive(false);
                            iconGoldUnlock.SetActive(false);
                            textPrice.gameObject.SetActive(true);
                            textPrice.text = "15000金币";
                        }
                        break;
                    }
                case 5:
                    {
                        if (!isAvailable)
                        {
                            LoadSpecificCharacterInitData(characterID);
                            textGoldBonus.gameObject.SetActive(false);
                            iconGoldUnlock.SetActive(false);
                            textPrice.gameObject.SetActive(true);
                            textPrice.text = "30000金币";
                        }
                    }
                    break;
                case 6:
                    {
                        if (!isAvailable)
                        {
                            LoadSpecificCharacterInitData(characterID);
                            textGoldBonus.gameObject.SetActive(false);
                            iconGoldUnlock.SetActive(false);
                            textPrice.gameObject.SetActive(true);
                            textPrice.text = "3000金币";
                        }
                        break;
                    }
                case 7:
                    {
                        if (!isAvailable)
                        {
                            LoadSpecificCharacterInitData(characterID);
                            iconGoldUnlock.SetActive(false);
                            textPrice.gameObject.SetActive(true);
                            textPrice.text = "签到三天后获得";
                        }
                    }
                    break;
                case 8:
                    {
                        if (!isAvailable)
                        {
                            LoadSpecificCharacterInitData(characterID);
                            textGoldBonus.gameObject.SetActive(false);
                            iconGoldUnlock.SetActive(false);
                            textPrice.gameObject.SetActive(true);
                            textPrice.text = "500钻石";
                        }
                    }
                    break;
                default:
                    throw new System.IndexOutOfRangeException();
            }
        }

        /// <summary>
        /// The lock icon is shown exactly when the saved data marks the hero unavailable.
        /// </summary>
        private void ShowCharacterUnlockStatus(int characterID)
        {
            listVisualCharacterInfo[characterID].iconLock.SetActive(!GameInit.Instance.GameDataManager.GetCharacterData(characterID).Available);
        }

        /// <summary>
        /// Reacts to a canvas switch: when this canvas is requested while hidden, it refreshes to
        /// the selected hero and calls the method named by HashAnim.showCanvas after 0.3 seconds,
        /// and any other canvas hides it if it is shown. isShowing keeps repeat requests from
        /// refreshing or hiding twice.
        /// </summary>
        protected override void InvokeCanvasCallback(EMenuCanvas canvas)
        {
            if (canvas == thisCanvas)
            {
                if (!isShowing)
                {
                    isShowing = true;
                    SelectCharacterToShow(GameplayConstructor.HeroID);
                    Invoke(HashAnim.showCanvas, 0.3f);
                }
            }
            else
            {
                if (isShowing)
                {
                    HideCanvas();
                    isShowing = false;
                }
            }
        }

        /// <summary>
        /// Flashes the unlock button three times, tinted for 0.08 seconds and then white for 0.08
        /// seconds, about 0.48 seconds in all, ending on white.
        /// </summary>
        private IEnumerator MakeEffectButtonUnlockCoroutine()
        {
            var image = buttonUnlock.GetComponent<Image>();
            var colorEffect = new Color(1,0.5f,0.5f,1);
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForSeconds(0.08f);
                image.color = colorEffect;
                yield return new WaitForSeconds(0.08f);
                image.color = Color.white;
            }
        }
        
        /// <summary>
        /// Returns true for an unlocked previewed hero; otherwise starts the unlock-button flash
        /// and returns false.
        /// </summary>
        private bool CheckForAvailableCharacter()
        {
            if (GameInit.Instance.GameDataManager.GetCharacterData(currentShowedID).Available)
            {
                return true;
            }
            StartCoroutine(MakeEffectButtonUnlockCoroutine());
            return false;
        }
        /// <summary>
        /// Purchase result callback: only code 0 unlocks, and it applies to whichever hero is
        /// previewed when the result arrives.
        /// </summary>
        public void ReceiveResult(int resultCode)
        {
            if (resultCode != 0)
            {
                return;
            }
            SuccessUnlockCharacter(currentShowedID);
        }
        /// <summary>
        /// Starts a trial run of the previewed hero: it sets try mode and HeroID, fixes health at
        /// 2, shows its menu model, closes all canvases, schedules StartGame after 0.3 seconds and
        /// loads gameplay.
        /// </summary>
        private void TryCharacterCcCallback()
        {
            buttonTry.SetActive(false);
            GameplayConstructor.GameMode = GameMode.TRYCHARACTER;
            GameplayConstructor.HeroID = currentShowedID;
            MainCharacterData.Health = 2;
            ShowSelectedMainHero(GameplayConstructor.HeroID);
            CanvasController.Instance.InvokeSpecifyCanvas(EMenuCanvas.NONE);
            currentHeroMenu = currentShowedID;
            Invoke(nameof(StartGame), 0.3f);
            CanvasController.Instance.LoadGameplay();
            // Trial skills use the last SkillDataLevel entry regardless of the owned level, e.g. 5
            // levels read index 4.
            for (var i = 0; i < MainCharacterData.ListSkill.Length; i++)
            {
                var skillLevelCount = listSkillInfo[i].manualSkillData.SkillDataLevel.Length;
                MainCharacterData.ListSkill[i].Duration = listSkillInfo[i].manualSkillData.SkillDataLevel[skillLevelCount - 1].Duration;
                MainCharacterData.ListSkill[i].Cooldown = listSkillInfo[i].manualSkillData.SkillDataLevel[skillLevelCount - 1].Cooldown;
            }
        }

        /// <summary>
        /// The banner is shown at the bottom while this canvas is enabled and hidden again in
        /// OnDisable.
        /// </summary>
        private void OnEnable()
        {
            Debug.Log("Hero Store ShowBanner");
            CcClass.post_show_banner(TAG_ALIGN_TYPE.BOTTOM);
        }
        private void OnDisable()
        {
            Debug.Log("Hero Store HindBanner");
            CcClass.post_hind_banner(TAG_ALIGN_TYPE.BOTTOM);
        }
    }
}
