using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The table is the engine's scene, shared by every test: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Lays out balls and pockets in ComputerAI's units (22 wide, 48 long) and takes them off the table
/// and resets the controller's flags after each test.
/// </summary>
public abstract class Table : IDisposable
{
    protected const float Radius = 0.35f;
    const int Layer = 8;
    protected static readonly LayerMask BallLayer = 1 << Layer;
    readonly List<GameObject> laidOut = new List<GameObject>();

    protected GameObject Ball(string name, float x, float z, string tag = "red")
    {
        GameObject ball = Place(name, x, z);
        ball.tag = tag;
        ball.layer = Layer;
        ball.AddComponent<SphereCollider>().radius = Radius;
        return ball;
    }

    protected GameObject Place(string name, float x, float z)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = new Vector3(x, 0, z);
        laidOut.Add(obj);
        return obj;
    }

    /// <summary>Four corners, then the middles of the long sides.</summary>
    protected GameObject[] Pockets() => new[]
    {
        Place("bottomLeft", -11, -24), Place("bottomRight", 11, -24), Place("topLeft", -11, 24),
        Place("topRight", 11, 24), Place("middleLeft", -11, 0), Place("middleRight", 11, 0)
    };

    public void Dispose()
    {
        laidOut.ForEach(UnityEngine.Object.DestroyImmediate);
        snooker_Controller.red = true;
        snooker_Controller.any = snooker_Controller.yel = snooker_Controller.gre = false;
        snooker_Controller.blu = snooker_Controller.bro = snooker_Controller.pin = false;
    }
}
