// Stand-in for the BepInEx loader: the plugin base class and the attributes the plugin carries. The loader's
// part, adding the plugin to a GameObject, is played by the example and the tests.
using System;
using UnityEngine;

namespace BepInEx
{
    public class BaseUnityPlugin : MonoBehaviour
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID, Name, Version;

        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BepInProcess : Attribute
    {
        public string ProcessName;

        public BepInProcess(string ProcessName) => this.ProcessName = ProcessName;
    }
}
