using UnityEngine;

// Does only the engine's part: lays out a table as a scene would, in ComputerAI's units (22 wide,
// 48 long), then calls the controller's Start, which prints the computer's shot.
const int ballLayer = 8;
const float ballRadius = 0.35f;

GameObject Place(string name, float x, float z)
{
    GameObject obj = new GameObject(name);
    obj.transform.position = new Vector3(x, 0, z);
    return obj;
}

GameObject Ball(string name, string tag, float x, float z)
{
    GameObject ball = Place(name, x, z);
    ball.tag = tag;
    ball.layer = ballLayer;
    ball.AddComponent<SphereCollider>().radius = ballRadius;
    return ball;
}

snooker_Controller controller = new snooker_Controller();
controller.whiteBall = Ball("white", "white", 2, -19);
controller.pockets = new[]
{
    Place("bottomLeft", -11, -24), Place("bottomRight", 11, -24), Place("topLeft", -11, 24),
    Place("topRight", 11, 24), Place("middleLeft", -11, 0), Place("middleRight", 11, 0)
};
controller.radius = ballRadius;
controller.layer = 1 << ballLayer;

Ball("yellow(Clone)", "color", -4, -15);
Ball("green(Clone)", "color", 4, -15);
Ball("brown(Clone)", "color", 0, -15);
Ball("blue(Clone)", "color", 0, 0);
Ball("pink(Clone)", "color", 0, 12);
Ball("black(Clone)", "color", 0, 21);
Ball("red(Clone)", "red", 0, 13);
Ball("red(Clone)", "red", -0.4f, 13.7f);
Ball("red(Clone)", "red", 0.4f, 13.7f);
Ball("red(Clone)", "red", -7, 5);
Ball("red(Clone)", "red", 9, 18);

controller.Start();
