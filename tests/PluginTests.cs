/*
 * Checks that loading Ruby_CharactorModPlugin makes Misc.IsFemale true for "Ruby" alone, and that
 * destroying its GameObject turns that off again.
 */
using RALRARIA;
using UnityEngine;
using Xunit;

public class PluginTests
{
    [Fact]
    public void Loading_the_plugin_makes_Ruby_female_alone_until_it_is_destroyed()
    {
        GameObject loader = new GameObject("BepInEx");
        loader.AddComponent<Ruby_CharactorModPlugin>();
        try
        {
            Assert.True(Misc.IsFemale("Ruby"));
            Assert.False(Misc.IsFemale("Hein"));
        }
        finally
        {
            Object.Destroy(loader);
        }
        Assert.False(Misc.IsFemale("Ruby"));
    }
}
