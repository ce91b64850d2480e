/// <summary>
/// The ball that is on: reds, any colour after a red, or one colour in order when the reds are gone.
/// </summary>
public enum TURN
{
    RED,
    ANY,
    YELLOW,
    GREEN,
    BLUE,
    BROWN,
    PINK,
    BLACK
}
