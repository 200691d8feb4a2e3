/*
 * Checks three small helpers without building a scene: sound playback by clip name, resetting a
 * pooled zombie, and the debug logger. Each is judged by the text printed to the captured console
 * or by the object's state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameplayTests : SceneTest
{
    [Fact]
    public void TryPlaySFXPlaysAClipThatLoadsAndSkipsOneThatDoesNot()
    {
        // Only a clip named jump is registered, so roar should print nothing and leave exactly one
        // line in the log.
        new GameObject("SoundManager").AddComponent<SoundManager>().clips.Add(new AudioClip("jump"));
        SoundManagerEX.TryPlaySFX("jump");
        SoundManagerEX.TryPlaySFX("roar");
        Assert.Equal("[SoundManager] playing jump", Log.Trim());
    }

    [Fact]
    public void PooledZombieTakesOneBodyReplaysItsFallAndMovesToItsX()
    {
        GameObject zombie = new GameObject("Zombie");
        // Components are added while the object is inactive, and the fall animation is left at 0.8
        // s. This lets init be seen picking one body, rewinding to 0 and playing again.
        zombie.SetActive(false);
        ZombieRandomBody body = zombie.AddComponent<ZombieRandomBody>();
        body.bodyVariants = new List<GameObject> { new GameObject("Body1"), new GameObject("Body2"), new GameObject("Body3") };
        ZombiePoolObject pooled = zombie.AddComponent<ZombiePoolObject>();
        pooled.variableBody = body;
        zombie.AddComponent<Animation>()["zombie_fallen"].time = 0.8f;
        zombie.SetActive(true);

        pooled.init();
        Assert.Single(body.bodyVariants, variant => variant.activeSelf);
        Assert.Equal(0, zombie.animation["zombie_fallen"].time);
        Assert.True(zombie.animation.IsPlaying("zombie_fallen"));
        Assert.Equal(5, zombie.transform.position.x);
    }

    [Fact]
    public void DebugUtilsPrintsFailedAssertsAndOneLineForEachEventParameter()
    {
        myUtils.DebugUtils.Assert(true, "kept");
        myUtils.DebugUtils.Assert(false, "broken");
        myUtils.DebugUtils.LogFlurryEvent("LEVEL_WON", new Dictionary<string, string> { { "level", "3" }, { "time", "42" } });
        // The passing assert prints nothing. Carriage returns are stripped so the expected lines
        // match on either line ending.
        Assert.Equal("broken\nFlurry Event logged: LEVEL_WON\nlevel: 3\ntime: 42", Log.Trim().Replace("\r", ""));
    }
}
