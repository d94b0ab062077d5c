/*
 * Drives the start screen through Play's commands. The developer logo shows for 5.5 seconds, then
 * the game logo, then the language panel. Choosing a language brings up the consent panel, and
 * Next loads SceneUnderlying and then SceneGarage. Further tests cover returning players, language
 * picked from the LANG variable, text lookups and quitting.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;

public class StartTests
{
    [Fact]
    public void NewPlayerPassesLogosLanguageAndConsentIntoTheGarage()
    {
        Fresh();
        Assert.Contains("scene SceneStart", Launch());
        Assert.True(Shown("developer_logo"));

        Do("wait 5.5");
        Assert.True(Shown("game_logo"));
        Assert.False(Shown("developer_logo"));

        Do("wait 5");
        Assert.True(Shown("panel_language"));

        Do("StartScript.SelectLanguage en_EN");
        Assert.True(Shown("panel_gdpr"));
        Assert.False(Shown("panel_language"));
        Assert.StartsWith("We keep your progress", Text("gdpr_text"));

        Assert.Contains("open https://studio.example/privacy", Do("StartScript.Privacy"));

        string shown = Do("StartScript.Next", "wait 1");
        Assert.Contains("scene SceneUnderlying", shown);
        Assert.Contains("scene SceneGarage", shown);
        Assert.Equal("600", Text("cash_text"));
    }

    [Fact]
    public void ReturningPlayerGetsTheSystemLanguageAndNoConsent()
    {
        Fresh();
        Launch();
        SingletonScript.AddCash(1);
        // Adding cash and quitting leaves a save, so the next launch counts as a returning player
        // and skips the language and consent panels.
        Do("quit");

        Restart();
        Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
        Launch();
        // Waiting 11 seconds covers both logos before the garage loads.
        string shown = Do("wait 11", "wait 1");
        Assert.DoesNotContain("panel_gdpr", shown);
        Assert.Contains("scene SceneGarage", shown);
        Assert.Equal("Wird geladen...", Text("loading_text"));
        Assert.False(Shown("guide_panel"));
    }

    [Theory]
    [InlineData("es_ES.UTF-8", "Cargando...")]
    [InlineData("ru_RU.UTF-8", "Загрузка...")]
    [InlineData("be_BY.UTF-8", "Загрузка...")]
    [InlineData("it_IT.UTF-8", "Caricamento...")]
    [InlineData("pt_PT.UTF-8", "A carregar...")]
    [InlineData("tr_TR.UTF-8", "Yükleniyor...")]
    [InlineData("fr_FR.UTF-8", "Chargement...")]
    public void EachSystemLanguageLoadsItsFile(string lang, string loading)
    {
        Fresh();
        // The LANG prefix selects the text file, and be_BY gets the same loading text as ru_RU.
        Environment.SetEnvironmentVariable("LANG", lang);
        Launch();
        Do("wait 11", "StartScript.Next", "wait 1");
        Assert.Equal(loading, Text("loading_text"));
    }

    [Fact]
    public void LookupsOfMissingKeysFactoriesAndCargo()
    {
        Garage("fr_FR");
        // A missing key comes back as the string null rather than as an error.
        Assert.Equal("null", TextManager.Instance.GetLocalizedValue("no_such_key"));
        Assert.Equal("Carrière", TextManager.Instance.GetLocalizedFactory(1));
        Assert.Equal("Conteneurs", TextManager.Instance.GetLocalizedCargo(3));
    }

    [Fact]
    public void QuitOnTheStartScreenEndsTheGame()
    {
        Fresh();
        Launch();
        Do("StartScript.Quit");
        Assert.True(Engine.is_quit);
    }
}
