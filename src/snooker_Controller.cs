using UnityEngine;

/// <summary>
/// The game's controller. Its flags say which ball is on, read by ComputerAI.checkTurn; a frame
/// starts on reds. Start hands the computer's turn to ComputerAI and prints the shot it picks.
/// </summary>
public class snooker_Controller : MonoBehaviour
{
    public static bool red = true, any, yel, gre, blu, bro, pin;

    // Set by the scene: the cue ball, the pockets, the radius of the casts and the balls' layers.
    public GameObject whiteBall;
    public GameObject[] pockets;
    public float radius;
    public LayerMask layer;

    public void Start()
    {
        ComputerAI computerAI = new ComputerAI();
        computerAI.turn = computerAI.checkTurn();
        GameObject[] ballAndPocket = computerAI.LockBall(computerAI.GetAvailableBalls(computerAI.turn), whiteBall, pockets, radius, layer);
        if (ballAndPocket == null)
        {
            print("No shot");
            return;
        }
        Vector3 aim = computerAI.CalculateShotDirection(ballAndPocket[0], ballAndPocket[1], whiteBall, layer);
        float power = computerAI.CalculatePower(whiteBall, ballAndPocket[0], ballAndPocket[1]);
        print("Ball: " + ballAndPocket[0].name + ", pocket: " + ballAndPocket[1].name + ", aim: " + aim + ", power: " + power);
    }
}
