/*
 * The constructor, which xUnit runs for each test, resets the static game state and builds the
 * scene. Run returns whatever its script lines print, and Find gives the first component of a
 * type.
 */
using System;
using System.IO;
using System.Linq;
using ScriptableObjectData;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a new menu scene built by the example, with the static game state reset.
public abstract class SceneTest
{
    protected SceneTest()
    {
        GameplayConstructor.GameMode = GameMode.NORMAL;
        MainCharacterData.Health = 0;
        MainCharacterData.GoldBonusFactor = 0;
        MainCharacterData.ScoreSourceBonus.Clear();
        SoundManager.currentLanguage = "ENG";
        // Output printed while the scene is built is dropped, so Run returns only what its own
        // lines print.
        Console.SetOut(TextWriter.Null);
        MenuScene.Build();
    }

    protected static GameDataManager Data => GameInit.Instance.GameDataManager;

    protected static string Run(params string[] lines)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (var line in lines)
        {
            MenuScene.Execute(line);
        }

        return output.ToString();
    }

    protected static T Find<T>()
    {
        return Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    }
}
