/*
 * Keeps one hero visible: ActivateSelectedHero hides the hero at currentID, shows the chosen one
 * and records it, and StartGame triggers that recorded hero's animation.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Publish
{
    public class HeroMenuManager : MonoBehaviour
    {
        public List<Animator> listHero;

        /// <summary>
        /// Starts at 0, so the first selection hides hero 0.
        /// </summary>
        private int currentID;

        public void ActivateSelectedHero(int selectedHero)
        {
            listHero[currentID].gameObject.SetActive(false);
            listHero[selectedHero].gameObject.SetActive(true);
            currentID = selectedHero;
        }

        public void StartGame()
        {
            listHero[currentID].SetTrigger(HashAnim.startHashAnim);
        }
    }
}
