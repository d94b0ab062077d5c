using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as a fresh install (no objects, the game's static state as at launch, an
/// empty data folder) and plays through the host as a player types.
/// </summary>
public static class Play
{
    private static Host host;
    private static readonly StringWriter output = new StringWriter();

    public static string Fresh()
    {
        Engine.Reset();
        foreach (FieldInfo field in typeof(SingletonScript).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if (field.GetValue(null) is Array array)
            {
                Array.Clear(array);
            }
            else if (field.FieldType != typeof(int[]))
            {
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
        }
        SingletonScript.direction_index = 1; // its value at launch
        GooglePlayGames.PlayGamesPlatform.sign_in_fails = false;
        UnityEngine.Advertisements.Advertisement.none_ready = false;
        UnityEngine.Purchasing.UnityPurchasing.answers_paid = false;
        AudioListener.volume = 1f;
        Environment.SetEnvironmentVariable("LANG", "C");
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "truck-cargo-tests", Guid.NewGuid().ToString());
        return Application.persistentDataPath;
    }

    /// <summary>A process restart: objects and static state go, the data folder stays.</summary>
    public static void Restart()
    {
        string folder = Application.persistentDataPath;
        Fresh();
        Application.persistentDataPath = folder;
    }

    /// <summary>Launches the host on SceneStart.</summary>
    public static string Launch()
    {
        output.GetStringBuilder().Clear();
        host = new Host(output);
        return output.ToString();
    }

    /// <summary>Through the logos, the language and the consent into the garage.</summary>
    public static void Garage(string language = "en_EN")
    {
        Fresh();
        Launch();
        Do("wait 11", "StartScript.SelectLanguage " + language, "StartScript.Next", "wait 1");
    }

    /// <summary>From the garage with the vehicle and trailer on screen, to that road.</summary>
    public static void Road(int road = 0)
    {
        Do("GarageScript.NextSwitch", "GarageScript.NextSwitch", "wait 1", "UnderlyingScript.Sceneload Road_" + road, "wait 1");
    }

    /// <summary>Buys the full version (the store answering paid) and every vehicle up to last.</summary>
    public static void OwnVehicles(int last)
    {
        UnityEngine.Purchasing.UnityPurchasing.answers_paid = true;
        Do("UnderlyingScript.OpenPanel store_panel", "StoreScript.ProductID 0");
        SingletonScript.AddCash(12000 * ((last + 1) * (last + 2) / 2 - 1));
        for (int vehicle = 1; vehicle <= last; vehicle++)
        {
            Do("GarageScript.Next 1", "GarageScript.NextSwitch", "GarageScript.ConfirmBuyTransport");
        }
    }

    /// <summary>Runs the commands and returns what the host printed.</summary>
    public static string Do(params string[] lines)
    {
        output.GetStringBuilder().Clear();
        foreach (string line in lines)
        {
            host.Do(line);
        }
        return output.ToString();
    }

    public static GameObject Find(string name)
    {
        return Host.Find(name);
    }

    public static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<Text>(name).text;
    }

    public static string Sprite(string name)
    {
        return (Get<Image>(name)?.sprite ?? Get<SpriteRenderer>(name).sprite).name;
    }

    public static bool Shown(string name)
    {
        return Find(name).activeInHierarchy;
    }

    public static int Cash()
    {
        return int.Parse(Text("cash_text"));
    }
}
