/*
 * Skill asset with a name, a sprite and one SkillLevelData per level, each giving a price,
 * duration and cooldown.
 */
using UnityEngine;

namespace ScriptableObjectData
{
    public class ManualSkillData : ScriptableObject
    {
        public string SkillName;
        public Sprite spriteSkill;
        public SkillLevelData[] SkillDataLevel;
    }

    public class SkillLevelData
    {
        public int Price;
        public float Duration;
        public float Cooldown;
    }
}
