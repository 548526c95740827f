/*
 * Static fields keep the chosen hero id and play mode for the whole process, across scene loads.
 */
namespace ScriptableObjectData
{
    public enum GameMode
    {
        NORMAL,
        TRYCHARACTER
    }

    public static class GameplayConstructor
    {
        public static int HeroID;
        public static GameMode GameMode;
    }
}
