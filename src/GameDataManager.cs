/*
 * Holds the player's mutable state built from a StartingData asset: gold and gem balances, a
 * per-character copy of stats and availability, the selection and statistics. Characters are
 * addressed by array index, so an ID outside StartingData.ListCharacter throws.
 * GetCharacterInitialization returns the asset's own entry, while GetCharacterData returns the
 * copy that unlocks change.
 */
using System.Collections.Generic;
using System.Linq;
using ScriptableObjectData;

public enum AssetId
{
    GOLD_ID,
    GEM_ID
}

public class GameDataManager
{
    public readonly SelectedCharacter SelectedPlayCharacter = new SelectedCharacter();
    public readonly PlayerInGameAsset PlayerInGameAsset;
    public readonly GameStatistics GameStatistics = new GameStatistics();

    private readonly StartingData startingData;
    private readonly CharacterData[] listCharacterData;

    public GameDataManager(StartingData startingData)
    {
        this.startingData = startingData;
        PlayerInGameAsset = new PlayerInGameAsset(startingData.Gold, startingData.Gem);
        // Copies each character so unlocking changes only this copy; LevelSkill is not copied and
        // starts at {1, 1, 1, 1} for every character.
        listCharacterData = startingData.ListCharacter.Select(character => new CharacterData
        {
            Health = character.Health,
            ScoreBonus = character.ScoreBonus,
            GoldBonus = character.GoldBonus,
            Available = character.Available
        }).ToArray();
    }

    public CharacterData GetCharacterData(int characterID)
    {
        return listCharacterData[characterID];
    }

    public CharacterInitialization GetCharacterInitialization(int characterID)
    {
        return startingData.ListCharacter[characterID];
    }

    public void UnlockCharacter(int characterID)
    {
        listCharacterData[characterID].Available = true;
    }

    public void UpgradeCharacterSkill(int characterID, int skillID)
    {
        // skillID must be 0 to 3, the four entries of LevelSkill.
        listCharacterData[characterID].LevelSkill[skillID]++;
    }
}

public class CharacterData
{
    public int Health;
    public float ScoreBonus;
    public float GoldBonus;
    public bool Available;
    public int[] LevelSkill = { 1, 1, 1, 1 };
}

public class SelectedCharacter
{
    public int HeroID;
}

public class GameStatistics
{
    public int CharacterUnlocked;
}

public class PlayerInGameAsset
{
    private readonly Dictionary<AssetId, int> assets;

    public PlayerInGameAsset(int gold, int gem)
    {
        assets = new Dictionary<AssetId, int> { [AssetId.GOLD_ID] = gold, [AssetId.GEM_ID] = gem };
    }

    public bool IsAssetAvailable(AssetId assetId, int amount)
    {
        // True when the balance covers the amount; 100 gold covers 100 but not 101.
        return assets[assetId] >= amount;
    }

    public void ModifyAsset(AssetId assetId, int amount)
    {
        // Adds the signed amount, so spending 30 from 100 gold passes -30 and leaves 70.
        assets[assetId] += amount;
    }
}
