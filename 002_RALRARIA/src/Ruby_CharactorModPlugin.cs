/*
 * Runs as a BepInEx plugin only inside ChronoArk.exe, applying every Harmony patch in its assembly
 * on Awake and removing them on destroy. The patch shown makes the game's female check report true
 * for the key "Ruby".
 */
using System.Collections.Generic;
using BepInEx;
using HarmonyLib;
using UnityEngine;

namespace RALRARIA
{
    [BepInPlugin(GUID, GUID, version)]
    [BepInProcess("ChronoArk.exe")]
    public class Ruby_CharactorModPlugin : BaseUnityPlugin
    {
        public const string GUID = "Ruby_CharactorMod";
        public const string version = "1.0.0";

        /// <summary>
        /// Static, so one Harmony instance with this GUID does both patching and unpatching.
        /// </summary>
        private static readonly Harmony harmony = new Harmony(GUID);

        public static string RubyKey = "Ruby";
        public static int count = -1;
        public static Dictionary<string, Texture2D> texDict;

        void Awake()
        {
            harmony.PatchAll();
        }

        private void OnDestroy()
        {
            // Unpatching by this instance's Id leaves other mods' patches in place.
            if (harmony != null) harmony.UnpatchAll(harmony.Id);
        }

        void Start()
        {
        }

        void Update()
        {
        }

        void FixedUpdate()
        {

        }

        [HarmonyPatch(typeof(Misc))]
        class MiscPlugin
        {
            [HarmonyPatch("IsFemale")]
            [HarmonyPostfix]
            static void IsFemale_Postfix(ref bool __result, string Key)
            {
                if (Key == "Ruby")
                {
                    __result = true;
                }
            }
        }
    }
}
