/*
 * Asset with the starting gold, gem and characters; CharacterInitialization extends CharacterData
 * with a hero name, and its stats seed GameDataManager's copies.
 */
using UnityEngine;

namespace ScriptableObjectData
{
    public class StartingData : ScriptableObject
    {
        public int Gold;
        public int Gem;
        public CharacterInitialization[] ListCharacter;
    }

    public class CharacterInitialization : CharacterData
    {
        public string HeroName;
    }
}
