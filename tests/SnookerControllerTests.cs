/*
 * Runs the controller's Start on a table with the cue ball at (0, -20) and the six pockets, and
 * checks the line it prints.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SnookerControllerTests : Table
{
    readonly snooker_Controller controller;

    public SnookerControllerTests()
    {
        controller = new snooker_Controller { whiteBall = Ball("white", 0, -20), pockets = Pockets(), radius = Radius, layer = BallLayer };
    }

    string Start()
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        // print writes to Console, so the output is captured there and restored in finally even if
        // Start throws.
        Console.SetOut(printed);
        try
        {
            controller.Start();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    [Fact]
    public void StartPrintsTheShotThatLockBallPicks()
    {
        Ball("red1", 9, 22);
        Ball("red2", -5, -22);
        Assert.Contains("Ball: red2, pocket: bottomLeft, aim: (-4.24, 0.00, -21.75), power: 0.75", Start());
    }

    [Fact]
    public void StartPrintsNoShotWhenEveryBallIsBlockedOrGone()
    {
        Assert.Contains("No shot", Start());
        Ball("red1", 0, 0);
        // The pink stands between the cue ball and the only red, so no shot is found.
        Ball("pink(Clone)", 0, -10, "color");
        Assert.Contains("No shot", Start());
    }
}
