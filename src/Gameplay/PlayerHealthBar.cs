/*
 * Shows health as a row of unit slots with icons on top. SetMaxHealth switches on the first
 * maxHealth slots and moves an arrow to the end of that row. Setting CurrentHealth toggles only
 * the icons between the old and the new value, and relies on currentHealth to know which icons are
 * already shown.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class PlayerHealthBar : MonoBehaviour
    {
        public RectTransform rectArrow;

        /// <summary>
        /// Starts at 0, so the first set switches on icons 0 to value-1; every value must stay
        /// within listIconHealthUnit.
        /// </summary>
        private int currentHealth;
        public List<GameObject> listSlotHealthUnit;
        public List<GameObject> listIconHealthUnit;

        public void SetMaxHealth(int maxHealth)
        {
            for (var i = 0; i < maxHealth; i++)
            {
                listSlotHealthUnit[i].SetActive(true);
            }

            // The arrow moves 32 units per health unit, so a maxHealth of 3 gives x = 3*32-35 =
            // 61.
            rectArrow.anchoredPosition3D = new Vector3(maxHealth * 32 - 35, 0, 0);
        }

        public int CurrentHealth
        {
            get => currentHealth;
            set
            {
                // Going from 2 to 5 switches on icons 2, 3 and 4, and going from 5 to 2 switches
                // them off. An equal value loops zero times.
                if (currentHealth < value)
                {
                    for (var i = currentHealth; i < value; i++)
                    {
                        listIconHealthUnit[i].SetActive(true);
                    }
                }
                else
                {
                    for (var i = value; i < currentHealth; i++)
                    {
                        listIconHealthUnit[i].SetActive(false);
                    }
                }

                currentHealth = value;
            }
        }
    }
}
