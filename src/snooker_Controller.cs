using UnityEngine;

/// <summary>
/// The game's controller. Its flags say which ball is on, read by ComputerAI.checkTurn; a frame
/// starts on reds.
/// </summary>
public class snooker_Controller : MonoBehaviour
{
    public static bool red = true, any, yel, gre, blu, bro, pin;
}
