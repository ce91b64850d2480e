/*
 * Checks ComputerAI's shot choice step by step against fixed layouts: the ball on for the
 * controller's flags, distance order, clear paths, facing pockets, grading, the ball-and-pocket
 * pick, aim and power. Expected values are worked from the positions, and xUnit gives each test a
 * fresh instance that Table's Dispose clears afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ComputerAITests : Table
{
    readonly ComputerAI ai = new ComputerAI();

    [Fact]
    public void BallOnFollowsTheControllersFlags()
    {
        GameObject red = Ball("red(Clone)", 0, 0);
        GameObject yellow = Ball("yellow(Clone)", 3, -10, "color");
        GameObject black = Ball("black(Clone)", 0, 20, "color");

        Assert.Equal(TURN.RED, ai.checkTurn());
        Assert.Equal(new[] { red }, ai.GetAvailableBalls(ai.checkTurn()));

        snooker_Controller.red = false;
        snooker_Controller.any = snooker_Controller.pin = true;
        // With any and pin both set, ANY is expected, so any is read first; both colour-tagged
        // balls are then on, in the order they were laid out.
        Assert.Equal(TURN.ANY, ai.checkTurn());
        Assert.Equal(new[] { yellow, black }, ai.GetAvailableBalls(TURN.ANY));

        snooker_Controller.any = snooker_Controller.pin = false;
        Assert.Equal(TURN.BLACK, ai.checkTurn());
        Assert.Equal(new[] { yellow }, ai.GetAvailableBalls(TURN.YELLOW));
        // A colour that is off the table gives an array holding one null, not an empty array.
        Assert.Equal(new GameObject[] { null }, ai.GetAvailableBalls(TURN.GREEN));
    }

    [Fact]
    public void NearestBallIsSortedFirst()
    {
        GameObject white = Ball("white", 0, -20);
        GameObject far = Ball("far", 0, 10), near = Ball("near", 1, -18), middle = Ball("middle", -5, -10);
        GameObject[] balls = { far, near, middle };

        // The distances are about 2.24, 11.2 and 30; the nearest ball is returned and the passed
        // array is sorted in place.
        Assert.Same(near, ai.GetAllBallsByDistance(balls, white));
        Assert.Equal(new[] { near, middle, far }, balls);
    }

    [Fact]
    public void PathFromTheCueBallIsClearUnlessAnotherBallStandsOnIt()
    {
        GameObject white = Ball("white", 0, -10);
        GameObject red = Ball("red1", 0, 0);
        Assert.True(ai.potable(white, red, Radius, BallLayer));
        Assert.True(ai.potableLeft(white, red, Radius, BallLayer));
        Assert.True(ai.potableRight(white, red, Radius, BallLayer));
        Assert.True(ai.potableForward(white, red, Radius, BallLayer));
        Assert.True(ai.potableBack(white, red, Radius, BallLayer));

        GameObject hidden = Ball("red2", 0, 10);
        Assert.False(ai.potable(white, hidden, Radius, BallLayer));
        // red1 stands on red2's line from the cue ball, so only red1 is returned, paired here with
        // a null.
        Assert.Equal(new[] { red, null }, ai.LockBallAndPocket(new[] { red, hidden }, white, BallLayer, Radius));
    }

    [Fact]
    public void FacingPocketsLeaveOutThinCutsAndTheDeadStraightLine()
    {
        GameObject white = Place("white", 0, 0), ball = Place("red1", 0, 10);
        GameObject[] pockets = Pockets().Append(Place("straight", 0, 24)).ToArray();

        // Ball to topLeft is (-11, 14), so its cosine with the shot line is 14 / √317 ≈ 0.79; the
        // middle pockets give 0 and the straight pocket gives 1, and neither is kept.
        Dictionary<GameObject, float> facing = ai.facingPockets(ball.transform, white.transform, pockets);

        Assert.Equal(new[] { "topLeft", "topRight" }, facing.Keys.Select(p => p.name));
        Assert.Equal((float)(14 / System.Math.Sqrt(317)), facing[pockets[2]], 4);
    }

    [Fact]
    public void PocketIsTheHighestClearDotOrANearOneAndLockPocketIgnoresTheAngle()
    {
        GameObject white = Ball("white", 0, 0), ball = Ball("red1", 3, 10);
        GameObject[] pockets = Pockets();
        // For the ball at (3, 10) the cosines are about 0.97 for topRight, 0.47 for topLeft and
        // 0.29 for middleRight; lockPocket returns bottomLeft, which lies behind the ball.
        Assert.Same(pockets[3], ai.BestPocket(ball.transform, white.transform, pockets, Radius, BallLayer));
        Assert.Same(pockets[0], ai.lockPocket(ball.transform, white.transform, pockets.ToList(), Radius, BallLayer));

        Ball("pink(Clone)", 7, 17, "color");
        Assert.Same(pockets[2], ai.BestPocket(ball.transform, white.transform, pockets, Radius, BallLayer));
        Ball("blue(Clone)", -4, 17, "color");
        // The pink and blue sit halfway along the lines to the two top pockets; middleRight, 8
        // away at a cosine of 0.29, is still not chosen here.
        Assert.Null(ai.BestPocket(ball.transform, white.transform, pockets, Radius, BallLayer));
        List<GameObject> topAndMiddle = new List<GameObject> { pockets[2], pockets[3], pockets[5] };
        Assert.Same(pockets[5], ai.lockPocket(ball.transform, white.transform, topAndMiddle, Radius, BallLayer));

        GameObject hanging = Ball("red2", 10, 2);
        // This ball is about 2.24 from middleRight at a cosine near 0.17, and that pocket is still
        // taken.
        Assert.Same(pockets[5], ai.BestPocket(hanging.transform, Place("white2", 0, -1).transform, pockets, Radius, BallLayer));
    }

    [Fact]
    public void LockBallPrefersTheEasyGroupAndFindsNothingWhenAllAreBlocked()
    {
        GameObject white = Ball("white", 0, -20);
        GameObject low = Ball("red1", 9, 22), easy = Ball("red2", -5, -22);
        GameObject[] pockets = Pockets();

        Assert.Equal(new[] { easy, pockets[0] }, ai.LockBall(new[] { low, easy }, white, pockets, Radius, BallLayer));
        Assert.Equal(new[] { low, pockets[3] }, ai.LockBall(new[] { low }, white, pockets, Radius, BallLayer));

        // These four balls each lie within 0.7 of every shot line from the cue ball, so no path is
        // clear.
        Ball("pink(Clone)", 0, -19);
        Ball("blue(Clone)", 0, -21);
        Ball("brown(Clone)", -1, -20);
        Ball("green(Clone)", 1, -20);
        Assert.Null(ai.LockBall(new[] { low, easy }, white, pockets, Radius, BallLayer));
    }

    [Fact]
    public void AddBallGradesByBandsAndCheckForDistAndAngleComparesCandidates()
    {
        GameObject white = Place("white", 0, -5), ball = Place("red1", 0, 0);
        // With the cue ball 5 behind the ball, a straight pot from 5 grades 1, from 30 grades 2, a
        // cut with cosine 0.5 from 30 grades 3, and a square cut grades 0.
        Assert.Equal(1, ai.AddBall(white, ball, Place("straight", 0, 5)));
        Assert.Equal(2, ai.AddBall(white, ball, Place("far", 0, 30)));
        Assert.Equal(3, ai.AddBall(white, ball, Place("wide", -25.98f, 15)));
        Assert.Equal(0, ai.AddBall(white, ball, Place("side", 20, 0)));

        Assert.True(ai.checkForDistAndAngle(0.1f, 0.9f, 2, 2));
        Assert.False(ai.checkForDistAndAngle(0.9f, 0.9f, 3, 2));
        Assert.True(ai.checkForDistAndAngle(0.95f, 0.9f, 3, 2));
    }

    [Fact]
    public void AimPointLiesPastTheHitPointOrIsZeroOnAMiss()
    {
        GameObject white = Ball("white", 0, 0), ball = Ball("red1", 0, 10), pocket = Place("pocket", 0, 20);

        Vector3 aim = ai.CalculateShotDirection(ball, pocket, white, BallLayer);
        // The aim lies on the ball's line to the pocket, 0.8 short of the ball's centre; a mask
        // for layer 9, where no ball is, gives the zero vector.
        Assert.Equal("(0.00, 0.00, 9.20)", aim.ToString());
        Assert.Equal(new Vector3(), ai.CalculateShotDirection(ball, pocket, white, 1 << 9));
    }

    [Fact]
    public void PowerGrowsWithDistanceAndCut()
    {
        GameObject white = Place("white", 0, 0), ball = Place("red1", 0, 5);
        // The ball is 5 from the cue ball: a straight 5 to the pocket gives 0.75, a square cut of
        // 10 gives 1.5, and a straight 55 gives 3.5.
        Assert.Equal(0.75f, ai.CalculatePower(white, ball, Place("near", 0, 10)));
        Assert.Equal(1.5f, ai.CalculatePower(white, ball, Place("side", 10, 5)));
        Assert.Equal(3.5f, ai.CalculatePower(white, ball, Place("far", 0, 60)));
    }
}
