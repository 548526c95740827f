/*
 * Shows unlock-character progress as count over goal and turns on the done icon once the count
 * reaches the goal.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public enum EMainQuest
{
    UNLOCKCHARACTER
}

public class CanvasQuest : MonoBehaviour
{
    public Text textUnlockCharacterProgress;
    public GameObject iconUnlockCharacterDone;
    public int unlockCharacterGoal = 3;

    public IEnumerator UpdateSpecificQuestStatus(EMainQuest quest)
    {
        // Reads the statistics one frame after starting; a count of 2 against goal 3 shows "2/3"
        // with the icon off.
        yield return null;
        var unlocked = GameInit.Instance.GameDataManager.GameStatistics.CharacterUnlocked;
        textUnlockCharacterProgress.text = $"{unlocked}/{unlockCharacterGoal}";
        iconUnlockCharacterDone.SetActive(unlocked >= unlockCharacterGoal);
    }
}
