/*
 * Gives each test an empty scene; its helpers build components, tap them through the host, and
 * fill an owner's serialized fields by name.
 */
using UnityEngine;
using Xunit;

// The stand-in engine's scene, time and input are global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
    protected EngineTest()
    {
        // xUnit builds a new instance for each test, so no object or tween carries over from one
        // test to the next.
        EngineHost.Reset();
    }

    protected static T Make<T>(string name = "Object") where T : Component => new GameObject(name).AddComponent<T>();

    protected static void Tap(Component target) => EngineHost.Tap(target.gameObject);

    // A new component for the owner's serialized field.
    protected static T Field<T>(Component owner, string field) where T : Component
    {
        var component = Make<T>(field);
        // Throws MissingFieldException when no type in the owner's type chain declares this field.
        EngineHost.Set(owner, field, component);
        return component;
    }

    protected static GameObject FieldObject(Component owner, string field)
    {
        var gameObject = new GameObject(field);
        EngineHost.Set(owner, field, gameObject);
        return gameObject;
    }
}
