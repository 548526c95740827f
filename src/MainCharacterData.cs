/*
 * Static character values held for the whole process: health, a gold bonus factor, score bonuses
 * keyed by source, and four skill slots. AddScoreSourceBonus overwrites any earlier bonus for the
 * same source.
 */
using System.Collections.Generic;

public static class MainCharacterData
{
    public static int Health;
    public static float GoldBonusFactor;
    public static readonly Dictionary<string, float> ScoreSourceBonus = new Dictionary<string, float>();
    public static readonly Skill[] ListSkill = { new Skill(), new Skill(), new Skill(), new Skill() };

    public static void AddScoreSourceBonus(string source, float bonus)
    {
        ScoreSourceBonus[source] = bonus;
    }

    public class Skill
    {
        public float Duration;
        public float Cooldown;
    }
}
