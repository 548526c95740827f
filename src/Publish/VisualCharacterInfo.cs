/*
 * Serializable pair of per-character icon objects, one for the selected state and one for the
 * locked state.
 */
using System;
using UnityEngine;

namespace Publish
{
    [Serializable]
    public class VisualCharacterInfo
    {
        public GameObject iconSelected;
        public GameObject iconLock;
    }
}
