using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world: no objects, time 0, no prefs, no observers.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.Reset();
        Interactable.InteractionEnd();
    }

    public void Dispose()
    {
        Host.Reset();
    }

    /// <summary>
    /// What the engine sends when the other collider enters (or leaves) the target's trigger.
    /// </summary>
    protected static void Trigger(Component target, Component other, bool enter = true)
    {
        target.gameObject.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>());
    }
}
