/*
 * Exercises UnderlyingScript and the scenes it switches between, using Play's command strings. The
 * tests cover panel and canvas switching with camera sizes, and scene loads that reset the crane,
 * loader and truck. They also check sound and music switches that persist across a restart, track
 * choice, the prize scene, the trust scoreboard, the store with rewarded ads and the full version,
 * warning timeouts and one-time guides.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

public class UnderlyingTests
{
    [Fact]
    public void ScenesCanvasesAndPanelsFollowTheTaps()
    {
        Garage();
        Do("UnderlyingScript.OpenPanel store_panel", "UnderlyingScript.OpenPanel garage_panel");
        Assert.False(Shown("store_panel"));
        Assert.True(Shown("garage_panel"));

        Do("GarageScript.BackSwitch");
        Assert.True(Shown("map_canvas"));
        Assert.False(Shown("garage_panel"));
        // The garage view uses camera size 5.5, the road uses 6 and its switched view uses 5.
        Do("UnderlyingScript.ClickGarage");
        Assert.False(Shown("map_canvas"));
        Assert.Equal(5.5f, Camera.main.orthographicSize);

        Road();
        Assert.True(Shown("transport_canvas"));
        Assert.False(Shown("loading_panel"));
        Do("UnderlyingScript.Switch true");
        Assert.True(Shown("switch_button"));
        Assert.False(Shown("road"));
        Assert.False(Shown("basis"));
        Assert.Equal(5f, Camera.main.orthographicSize);
        Do("UnderlyingScript.ClickGarage");
        Assert.True(Shown("garage_panel"));
        Do("UnderlyingScript.Switch false");
        Assert.True(Shown("road"));
        Assert.False(Shown("map_canvas"));
        Assert.Equal(6f, Camera.main.orthographicSize);

        // Loading the road again hides the crane and loader and moves a truck placed at (50, 3)
        // back to (0, 1, 0).
        Assert.Contains("scene Road_1", Do("CraneScript.Preparation", "show loader", "move truck 50 3", "UnderlyingScript.Sceneload Road_1"));
        Assert.False(Shown("crane"));
        Assert.False(Shown("loader"));
        Assert.Equal(new Vector3(0f, 1f, 0f), Find("truck").transform.position);

        // Returning to the garage destroys the truck and trailer, resets crossway_index to -1 and
        // hides the economy object.
        Assert.Contains("scene SceneGarage", Do("UnderlyingScript.SceneLoadGarage"));
        Assert.DoesNotContain(Engine.all_objects, game_object => game_object.name == "truck" || game_object.name == "trailer");
        Assert.Equal(-1, SingletonScript.crossway_index);
        Assert.False(Shown("economy"));
    }

    [Fact]
    public void SoundAndMusicSwitchesLinksAndQuit()
    {
        Garage();
        // Sound off sets the listener volume to 0 and silences music. Toggling music then only
        // changes its sprite, so when sound comes back the music stays off until it is switched on
        // again.
        Do("UnderlyingScript.SwitchSound");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("sound_off", Sprite("sound_button"));
        Assert.False(Shown("music"));
        Do("UnderlyingScript.SwitchMusic");
        Assert.Equal("music_off", Sprite("music_button"));
        Do("UnderlyingScript.SwitchSound");
        Assert.Equal(1f, AudioListener.volume);
        Assert.False(Shown("music"));
        Do("UnderlyingScript.SwitchMusic");
        Assert.True(Shown("music"));
        Assert.Equal("music_on", Sprite("music_button"));

        Do("UnderlyingScript.SwitchMusic", "quit");
        Restart();
        Launch();
        Do("wait 11", "StartScript.SelectLanguage en_EN", "StartScript.Next", "wait 1");
        Assert.Equal("music_off", Sprite("music_button"));
        Assert.False(Shown("music"));

        Assert.Contains("open https://studio.example/privacy", Do("UnderlyingScript.Privacy"));
        Assert.Contains("open http://play.google.com/store/apps/dev?id=DEVELOPER_ID", Do("UnderlyingScript.GamePage"));
        Do("UnderlyingScript.Quit");
        Assert.True(Engine.is_quit);
    }

    [Fact]
    public void MusicNeverRepeatsATrack()
    {
        Garage();
        List<string> tracks = new List<string>();
        // Twenty off-wait-on cycles, each waiting 1.1 seconds, must never pick the same track
        // twice in a row and must use more than two tracks.
        for (int unit_unit = 0; unit_unit < 20; unit_unit++)
        {
            Do("UnderlyingScript.SwitchMusic", "wait 1.1", "UnderlyingScript.SwitchMusic");
            tracks.Add(Get<AudioSource>("music").clip.name);
        }
        for (int unit_unit = 1; unit_unit < tracks.Count; unit_unit++)
        {
            Assert.NotEqual(tracks[unit_unit - 1], tracks[unit_unit]);
        }
        Assert.True(new HashSet<string>(tracks).Count > 2);
    }

    [Fact]
    public void PrizeSlotPlaysTheMotifAndLeadsBackToTheGarage()
    {
        Garage();
        Do("wait 1.1");
        // Owning 12 vehicles makes Next lead to ScenePrize, which plays Music_6 and hides the
        // common canvas.
        OwnVehicles(12);
        Assert.Contains("scene ScenePrize", Do("GarageScript.NextSwitch", "wait 0.1"));
        Assert.Equal("Music_6", Get<AudioSource>("music").clip.name);
        Assert.False(Shown("common_canvas"));
        Assert.Equal(5f, Camera.main.orthographicSize);

        Assert.Contains("scene SceneGarage", Do("PrizeScript.Back"));
        Assert.True(Shown("common_canvas"));
        Assert.Equal(5.5f, Camera.main.orthographicSize);
    }

    [Fact]
    public void ScoreboardColoursTrust()
    {
        Garage();
        Road(2);
        Assert.Equal((Color)new Color32(100, 200, 100, 255), Get<UnityEngine.UI.Text>("trust_text").color);
        // Each cargo dropped on the platform lowers trust by 8 from 100. Six drops give 52 and the
        // medium sprite, and three more give 28 and the low sprite, while cash and count stay
        // unchanged.
        Do("exit cargo_0 platform", "exit cargo_0 platform", "exit cargo_0 platform", "exit cargo_0 platform", "exit cargo_0 platform", "exit cargo_0 platform");
        Assert.Equal("52", Text("trust_text"));
        Assert.Equal("trust_medium", Sprite("trust_image"));
        Do("exit cargo_0 platform", "exit cargo_0 platform", "exit cargo_0 platform");
        Assert.Equal("28", Text("trust_text"));
        Assert.Equal("trust_low", Sprite("trust_image"));
        Assert.Equal("600", Text("cash_text"));
        Assert.Equal("1", Text("count_text"));

        UnityEngine.UI.Text cash = Get<UnityEngine.UI.Text>("cash_text");
        // Once the scoreboard is destroyed, adding cash no longer updates the text it owned, which
        // keeps 600.
        Object.Destroy(Find("scoreboard"));
        Do("wait 0.1");
        SingletonScript.AddCash(5);
        Assert.Equal("600", cash.text);
    }

    [Fact]
    public void StoreSellsTheFullVersionOnlyWhenPaidAndCountsAds()
    {
        Garage();
        Do("UnderlyingScript.OpenPanel store_panel");
        Assert.Equal("0", Text("ad_text"));
        // Without a paid answer, the purchase shows the connection warning and grants nothing.
        Do("StoreScript.ProductID 0");
        Assert.True(Shown("warning_connect"));
        Assert.False(SingletonScript.CheckF());

        // After the warning hides, a rewarded ad adds one to the ad count and one to the count,
        // which makes 2.
        Do("wait 2.1", "StoreScript.RewardedAd");
        Assert.Equal("1", Text("ad_text"));
        Assert.Equal("2", Text("count_text"));
        Assert.False(Shown("warning_connect"));

        // With no ad ready, the warning shows again and the ad count stays at 1.
        UnityEngine.Advertisements.Advertisement.none_ready = true;
        Do("StoreScript.RewardedAd");
        Assert.True(Shown("warning_connect"));
        Assert.Equal("1", Text("ad_text"));

        // A paid answer grants the full version, hides its square and sets the store panel to 430
        // by 426.
        UnityEngine.Purchasing.UnityPurchasing.answers_paid = true;
        Do("StoreScript.ProductID 0");
        Assert.True(SingletonScript.CheckF());
        Assert.False(Shown("full_square"));
        Assert.Equal(new Vector2(430f, 426f), Get<RectTransform>("store_panel").sizeDelta);
    }

    [Fact]
    public void WarningsHideTwoSecondsAfterEachShow()
    {
        Garage();
        // Showing the warning again restarts its two-second timer. The second show at 1.5 seconds
        // is still visible 1.5 seconds later and is gone after 2.1.
        Do("show warning_count", "wait 1.5", "hide warning_count", "show warning_count", "wait 1.5");
        Assert.True(Shown("warning_count"));
        Do("wait 0.6");
        Assert.False(Shown("warning_count"));
    }

    [Fact]
    public void GuidesShowOnceInTheGarageAndOnTheRoad()
    {
        Garage();
        Assert.Equal("Pick a truck and a trailer, then tap Next to leave for the map.", Text("guide_text"));
        Do("hide guide_panel");
        Road(0);
        Assert.Equal("Set a gear, hold the gas and bring the cargo to the crossway.", Text("guide_text"));
        // Each guide appears once, so coming back to the garage from the road shows none.
        Do("hide guide_panel", "UnderlyingScript.Sceneload Road_1", "wait 1", "UnderlyingScript.SceneLoadGarage");
        Assert.False(Shown("guide_panel"));
    }
}
