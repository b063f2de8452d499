// Stand-in for the game's localisation (I2.Loc): the one term the mod shows, in English.
namespace I2.Loc
{
    public static class ScriptLocalization
    {
        public static class UI_Battle
        {
            public static string Endure => "Endure";
        }
    }
}
