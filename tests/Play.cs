using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as a fresh install: no objects, the game's static state as at launch, and an
/// empty data folder.
/// </summary>
public static class Play
{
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
}
