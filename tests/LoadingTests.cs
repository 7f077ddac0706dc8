/*
 * Checks three loader scripts, each ending with the build-index-one scene active, and the progress
 * they show along the way.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoadingTests : SceneTest
{
    [Fact]
    public void LoadingFillsItsBarATenthASecondAndActivatesGamePlayAtSixTenths()
    {
        // At 4.5 s the bar shows 0.5 and no scene is active yet. By 5.5 s it reaches 0.6 and
        // GamePlay is active.
        Host.scenes = new[] { "ModeSelection", "GamePlay" };
        var bar = Host.Make<Image>("Bar");
        Host.Make<Loading>("Loading", l => l.bar = bar);
        Host.Run(4.5f);
        Assert.Equal(0.5f, bar.fillAmount, 3);
        Assert.Null(SceneManager.GetActiveScene().name);
        Host.Run(1f);
        Assert.Equal(0.6f, bar.fillAmount, 3);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SceneLodingShowsProgressAsAPercentageAndLoadsGamePlay()
    {
        Host.scenes = new[] { "Loding", "GamePlay" };
        var text = Host.Make<Text>("Percent");
        var slider = Host.Make<Slider>("Progress");
        var screen = Host.Empty("LodingScreen", false);
        Host.Make<SceneLoding>("Loader", s =>
        {
            s.lodingScene = screen;
            s.progressText = text;
            s.progressBar = slider;
        });
        var shown = new List<string>();
        // Records the percentage at each step until GamePlay is active. The first reading is
        // skipped, and the rest rise by ninths rounded up, so 11.1 shows as 12%.
        Host.Run(1f, () =>
        {
            shown.Add(text.text);
            return SceneManager.GetActiveScene().name == "GamePlay";
        });
        Assert.True(screen.activeSelf);
        Assert.Equal(new[] { "0%", "12%", "23%", "34%", "45%", "56%", "67%", "78%", "89%", "100%" }, shown.GetRange(1, 10));
        Assert.Equal(1f, slider.value, 3);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void AsynchLoadingLoadsBuildIndexOne()
    {
        // One second is enough for GamesPlay to be active.
        Host.scenes = new[] { "Loding", "GamesPlay" };
        Host.Make<AsynchLoading>("Loader");
        Host.Run(1f);
        Assert.Equal("GamesPlay", SceneManager.GetActiveScene().name);
    }
}
