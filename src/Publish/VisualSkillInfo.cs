/*
 * Groups the scene references that one skill row needs to show a ManualSkillData, its level stats,
 * its price and its upgrade controls.
 */
using System;
using ScriptableObjectData;
using UnityEngine;
using UnityEngine.UI;

namespace Publish
{
    [Serializable]
    public class VisualSkillInfo
    {
        public ParticleSystem upgradeFx;
        public ManualSkillData manualSkillData;
        public Image iconSkill;
        public Text skillName;
        public Text levelSkill;
        public Text duration;
        public Text cooldown;
        public Text price;
        public GameObject buttonUpgrade;
        public GameObject maxIcon;
    }
}
