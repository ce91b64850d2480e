/*
 * Chooses computer shots on a Unity snooker table from scene lookups and physics casts. checkTurn
 * reads flags on snooker_Controller, and GetAvailableBalls maps that turn to candidate balls by
 * tag or object name. LockBall keeps candidates with a clear sphere cast from the white ball, asks
 * BestPocket for a pocket for each and ranks them by AddBall's grade. CalculateShotDirection then
 * turns the chosen ball and pocket into an aim point, and CalculatePower into a power value. The
 * line-of-sight checks compare the first object hit on the given layer by name, so two objects
 * with the same name look alike to them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ComputerAI : MonoBehaviour
{
    /// <summary>
    /// Set to RED on construction; checkTurn reads the controller flags and does not write this
    /// field.
    /// </summary>
    public TURN turn;

    public ComputerAI()
    {
        turn = TURN.RED;
    }

    /// <summary>
    /// These are public static fields rather than constants, so other code can change them. AddBall
    /// and CalculatePower read them on each call, with half the width (11 by default) as their
    /// tightest distance band.
    /// </summary>
    public static float TABLE_WIDTH = 22;
    public static float TABLE_HEIGHT = 48;

    public virtual TURN checkTurn()
    {
        // Flags are tested in a fixed priority (red, any, yellow, green, blue, brown, pink) and
        // the first set flag wins, so blue outranks brown here. When no flag is set the result is
        // BLACK.
        return snooker_Controller.red ? TURN.RED : snooker_Controller.any ? TURN.ANY : snooker_Controller.yel ? TURN.YELLOW : snooker_Controller.gre ? TURN.GREEN : snooker_Controller.blu ? TURN.BLUE : snooker_Controller.bro ? TURN.BROWN : snooker_Controller.pin ? TURN.PINK : TURN.BLACK;
    }

    public virtual GameObject[] GetAvailableBalls(TURN currentTurn)
    {
        // Stays null for any TURN value not handled below.
        GameObject[] balls = null;
        if (currentTurn == TURN.RED)
        {
            balls = GameObject.FindGameObjectsWithTag("red");
        }
        else if (currentTurn == TURN.ANY)
        {
            // GameObject.Find returns null when no active object has the name, so each
            // single-colour branch below can return a one-element array holding null.
            balls = GameObject.FindGameObjectsWithTag("color");
        }
        else if (currentTurn == TURN.YELLOW)
        {
            balls = new GameObject[] { GameObject.Find("yellow(Clone)") };
        }
        else if (currentTurn == TURN.GREEN)
        {
            balls = new GameObject[] { GameObject.Find("green(Clone)") };
        }
        else if (currentTurn == TURN.BROWN)
        {
            balls = new GameObject[] { GameObject.Find("brown(Clone)") };
        }
        else if (currentTurn == TURN.BLUE)
        {
            balls = new GameObject[] { GameObject.Find("blue(Clone)") };
        }
        else if (currentTurn == TURN.PINK)
        {
            balls = new GameObject[] { GameObject.Find("pink(Clone)") };
        }
        else if (currentTurn == TURN.BLACK)
        {
            balls = new GameObject[] { GameObject.Find("black(Clone)") };
        }
        return balls;
    }

    /// <summary>
    /// Selection-sorts the caller's array in place by distance from the white ball, nearest first,
    /// and returns element 0; nearerBall is only the swap temporary. Example with distances 5, 2,
    /// 3: pass i=0 gives 2, 5, 3, pass i=1 gives 2, 3, 5, and the 2 ball is returned. An empty
    /// array makes balls[0] throw IndexOutOfRangeException.
    /// </summary>
    public virtual GameObject GetAllBallsByDistance(GameObject[] balls, GameObject whiteBall)
    {
        GameObject nearerBall = null;
        for (int i = 0; i < balls.Length; i++)
        {
            float nearestDistance = Vector3.Distance(whiteBall.transform.position, balls[i].transform.position);
            for (int j = (i + 1); j < balls.Length; j++)
            {
                float distance = Vector3.Distance(whiteBall.transform.position, balls[j].transform.position);
                // After a swap, nearestDistance holds the new nearest distance, so later j values are
                // compared against the ball now at index i.
                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                    nearerBall = balls[j];
                    balls[j] = balls[i];
                    balls[i] = nearerBall;
                }
            }
        }
        return balls[0];
    }

    public virtual GameObject[] LockBallAndPocket(GameObject[] balls, GameObject whiteBall, LayerMask layer, float radius)
    {
        // Only slot 0 is written. Each ball whose cast from the white ball first hits an object of
        // its own name overwrites it, so the last clear ball in array order is kept, and slot 0
        // stays null if none is clear.
        GameObject[] ballAndPocket = new GameObject[2];
        int i = 0;
        while (i < balls.Length)
        {
            Vector3 direction = (balls[i].transform.position - whiteBall.transform.position).normalized;
            Vector3 position = whiteBall.transform.position;
            // The scene-view line and the console print of the hit name do not affect the result.
            Debug.DrawLine(position, balls[i].transform.position, Color.red);
            if (Physics.SphereCast(position, radius, direction, out RaycastHit raycastHit, 50, layer))
            {
                print(raycastHit.collider.gameObject.name);
                if (raycastHit.collider.gameObject.name == balls[i].name)
                {
                    ballAndPocket[0] = balls[i];
                }
            }
            i++;
        }
        return ballAndPocket;
    }

    public virtual Dictionary<GameObject, float> facingPockets(Transform targetBall, Transform whiteBall, GameObject[] pockets)
    {
        // Keeps only pockets whose dot lies strictly between 0.25 and 1. Example: dots 0.9, 0.2
        // and 1.0 keep only the first pocket. A pocket listed twice makes Dictionary.Add throw
        // ArgumentException.
        Dictionary<GameObject, float> pocketDots = new Dictionary<GameObject, float>();
        for (int i = 0; i < pockets.Length; i++)
        {
            Vector3 directionToWhiteBall = (whiteBall.position - targetBall.position).normalized;
            float dot = Vector3.Dot(directionToWhiteBall, (targetBall.position - pockets[i].transform.position).normalized);
            if ((dot <= 0.25f) || (dot >= 1))
            {
                continue;
            }
            pocketDots.Add(pockets[i], dot);
        }
        return pocketDots;
    }

    /// <summary>
    /// Among pockets that pass the angle and clear-path checks, returns the first in array order
    /// within 2.5 units of the ball. Failing that, it returns the one with the highest dot, where
    /// ties keep the earlier pocket, or null if none passes. Example: A (dot 0.6, 10 units), B
    /// (0.8, 12) and C (0.7, 2) store A, replace it with B, then return C at once.
    /// </summary>
    public virtual GameObject BestPocket(Transform targetBall, Transform whiteBall, GameObject[] pockets, float radius, LayerMask layer)
    {
        float nearDistance = 2.5f;
        float bestDot = 0;
        GameObject bestPocket = null;
        for (int i = 0; i < pockets.Length; i++)
        {
            Vector3 directionToWhiteBall = (whiteBall.position - targetBall.position).normalized;
            float dot = Vector3.Dot(directionToWhiteBall, (targetBall.position - pockets[i].transform.position).normalized);
            // A dot above 0 means a cut of less than a right angle; values of 1 or more are also
            // skipped.
            if (dot <= 0 || dot >= 1)
            {
                continue;
            }
            Vector3 pocketToBall = (targetBall.position - pockets[i].transform.position).normalized;
            // Casting back from the pocket toward the ball tests that the ball's path to the
            // pocket is clear. A miss, or a first hit on a different name, drops the pocket.
            if (Physics.SphereCast(pockets[i].transform.position, radius, pocketToBall, out RaycastHit raycastHit, 50, layer))
            {
                if (raycastHit.collider.gameObject.name != targetBall.gameObject.name)
                {
                    continue;
                }
                // The first passing pocket is always stored; the nearDistance test then decides
                // between returning immediately and carrying on.
                if (bestPocket == null)
                {
                    bestDot = dot;
                    bestPocket = pockets[i];
                    if (Vector3.Distance(targetBall.transform.position, pockets[i].transform.position) < nearDistance)
                    {
                        bestPocket = pockets[i];
                        return bestPocket;
                    }
                    else
                    {
                        continue;
                    }
                }
                if (Vector3.Distance(targetBall.transform.position, pockets[i].transform.position) < nearDistance)
                {
                    print("working");
                    bestDot = dot;
                    bestPocket = pockets[i];
                    return bestPocket;
                }
                if (dot <= bestDot)
                {
                    continue;
                }
                bestDot = dot;
                bestPocket = pockets[i];
            }
        }
        return bestPocket;
    }

    /// <summary>
    /// Unlike BestPocket, there is no angle test: returns the first pocket in list order whose cast
    /// reaches the ball by name, or null.
    /// </summary>
    public virtual GameObject lockPocket(Transform targetBall, Transform whiteBall, List<GameObject> pockets, float radius, LayerMask layer)
    {
        foreach (GameObject currentPocket in pockets)
        {
            print("Pocket Name: " + currentPocket.name);
            Vector3 direction = (targetBall.position - currentPocket.transform.position).normalized;
            if (Physics.SphereCast(currentPocket.transform.position, radius, direction, out RaycastHit raycastHit, 50, layer))
            {
                if (raycastHit.collider.gameObject.name == targetBall.name)
                {
                    return currentPocket;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Casts from the pocket toward the ball and takes the first surface hit on the layer. The aim
    /// point lies 1.15 units (0.8 plus 0.35) past that surface along the pocket-to-ball line. The
    /// result is a world position rather than a unit vector, and stays Vector3.zero when the ray
    /// hits nothing within 50 units.
    /// </summary>
    public virtual Vector3 CalculateShotDirection(GameObject targetBall, GameObject targetPocket, GameObject whiteBall, LayerMask layer)
    {
        Vector3 aimPoint = new Vector3();
        Vector3 pocketToBall = (targetBall.transform.position - targetPocket.transform.position).normalized;
        if (Physics.Raycast(targetPocket.transform.position, pocketToBall, out RaycastHit raycastHit, 50f, layer))
        {
            Vector3 hitToBall = (targetBall.transform.position - raycastHit.point).normalized;
            aimPoint = (raycastHit.point + (hitToBall * 0.8f)) + (hitToBall * 0.35f);
        }
        return aimPoint;
    }

    /// <summary>
    /// Returns false only when the shot is both farther than closestDist and no better-angled than
    /// easiestDot; anything at or inside closestDist passes. Example with distance 10 and
    /// closestDist 8: dot 0.5 against 0.6 gives false, and dot 0.7 gives true.
    /// </summary>
    public virtual bool checkForDistAndAngle(float dot, float easiestDot, float distance, float closestDist)
    {
        print(distance);
        if (distance > closestDist)
        {
            if (dot <= easiestDot)
            {
                return false;
            }
            return true;
        }
        return true;
    }

    /// <summary>
    /// A ball qualifies only with a clear line from the white (potable) and a non-null BestPocket.
    /// Grades 0 and 3 from AddBall share the last list. The first ball, in array order, of the
    /// easiest non-empty list is returned, with BestPocket called again for slot 1; the result is
    /// null when nothing qualifies.
    /// </summary>
    public virtual GameObject[] LockBall(GameObject[] balls, GameObject whiteBall, GameObject[] pockets, float radius, LayerMask layer)
    {
        GameObject[] ballAndPocket = new GameObject[2];
        List<GameObject> easyColors = new List<GameObject>();
        List<GameObject> lowColors = new List<GameObject>();
        List<GameObject> last = new List<GameObject>();
        int ballType = 0;
        for (int i = 0; i < balls.Length; i++)
        {
            GameObject ball = balls[i];
            if (potable(whiteBall, ball, radius, layer))
            {
                GameObject bestPocket = BestPocket(ball.transform, whiteBall.transform, pockets, radius, layer);
                if (bestPocket != null)
                {
                    ballType = AddBall(whiteBall, ball, bestPocket);
                    switch (ballType)
                    {
                        case 0: last.Add(ball); break;
                        case 1: easyColors.Add(ball); break;
                        case 2: lowColors.Add(ball); break;
                        case 3: last.Add(ball); break;
                    }
                }
            }
        }
        if (easyColors.Count <= 0)
        {
            if (lowColors.Count <= 0)
            {
                if (last.Count <= 0) return null;
                ballAndPocket[0] = last[0];
                ballAndPocket[1] = BestPocket(ballAndPocket[0].transform, whiteBall.transform, pockets, radius, layer);
                return ballAndPocket;
            }
            ballAndPocket[0] = lowColors[0];
            ballAndPocket[1] = BestPocket(ballAndPocket[0].transform, whiteBall.transform, pockets, radius, layer);
            return ballAndPocket;
        }
        ballAndPocket[0] = easyColors[0];
        ballAndPocket[1] = BestPocket(ballAndPocket[0].transform, whiteBall.transform, pockets, radius, layer);
        return ballAndPocket;
    }

    /// <summary>
    /// Grades a shot from the ball-to-pocket distance, the ball-to-white distance and GetDot,
    /// against bands of 11, 22 and 48 with the default statics. Rows are tried top to bottom and
    /// the first match wins, so their order sets the grade. Grade 1 means the pocket is within 11,
    /// the white within 22 and dot above 0.7, or both within 22 with dot above 0.9. Grade 0 means
    /// no row matched, for example dot at or below 0.2.
    /// </summary>
    public virtual int AddBall(GameObject whiteBall, GameObject ball, GameObject pocket)
    {
        float halfWidth = TABLE_WIDTH / 2;
        // Dot thresholds for a nearly straight shot, a moderate cut and a thin cut.
        float straightDot = 0.9f;
        float cutDot = 0.7f;
        float thinCutDot = 0.2f;
        if (GetDistance(ball, pocket) < halfWidth && GetDistance(ball, whiteBall) < halfWidth && GetDot(whiteBall, ball, pocket) > straightDot)
        {
            return 1;
        }
        if (GetDistance(ball, pocket) < halfWidth && GetDistance(ball, whiteBall) < halfWidth && GetDot(whiteBall, ball, pocket) > cutDot)
        {
            return 1;
        }
        if (GetDistance(ball, pocket) < halfWidth && GetDistance(ball, whiteBall) < TABLE_WIDTH && GetDot(whiteBall, ball, pocket) > straightDot)
        {
            return 1;
        }
        if (GetDistance(ball, pocket) < halfWidth && GetDistance(ball, whiteBall) < TABLE_WIDTH && GetDot(whiteBall, ball, pocket) > cutDot)
        {
            return 1;
        }
        if (GetDistance(ball, pocket) < TABLE_WIDTH && GetDistance(ball, whiteBall) < TABLE_WIDTH && GetDot(whiteBall, ball, pocket) > straightDot)
        {
            return 1;
        }
        if (GetDistance(ball, pocket) < halfWidth && GetDistance(ball, whiteBall) < TABLE_HEIGHT && GetDot(whiteBall, ball, pocket) > straightDot)
        {
            return 2;
        }
        if (GetDistance(ball, pocket) < TABLE_WIDTH && GetDistance(ball, whiteBall) < halfWidth && GetDot(whiteBall, ball, pocket) > cutDot)
        {
            return 2;
        }
        if (GetDistance(ball, pocket) < TABLE_WIDTH && GetDistance(ball, whiteBall) < TABLE_WIDTH && GetDot(whiteBall, ball, pocket) > cutDot)
        {
            return 2;
        }
        if (GetDistance(ball, pocket) < TABLE_WIDTH && GetDistance(ball, whiteBall) < TABLE_WIDTH && GetDot(whiteBall, ball, pocket) > thinCutDot)
        {
            return 2;
        }
        // Example: pocket 20, white 30 and dot 0.8 fail every earlier row because the white is
        // beyond 22, and return 2 here.
        if (GetDistance(ball, pocket) < TABLE_WIDTH && GetDistance(ball, whiteBall) < TABLE_HEIGHT && GetDot(whiteBall, ball, pocket) > cutDot)
        {
            return 2;
        }
        if (GetDistance(ball, pocket) < TABLE_HEIGHT && GetDistance(ball, whiteBall) < TABLE_WIDTH && GetDot(whiteBall, ball, pocket) > cutDot)
        {
            return 2;
        }
        if (GetDistance(ball, pocket) < TABLE_HEIGHT && GetDistance(ball, whiteBall) < TABLE_HEIGHT && GetDot(whiteBall, ball, pocket) > cutDot)
        {
            return 2;
        }
        // Example: pocket 30, white 15 and dot 0.5 miss the grade-2 rows (pocket beyond 22 for the
        // thin-cut row, dot too low for the others) and return 3 here.
        if (GetDistance(ball, pocket) < TABLE_HEIGHT && GetDistance(ball, whiteBall) < TABLE_WIDTH && GetDot(whiteBall, ball, pocket) > thinCutDot)
        {
            return 3;
        }
        if (GetDistance(ball, pocket) < TABLE_WIDTH && GetDistance(ball, whiteBall) < TABLE_HEIGHT && GetDot(whiteBall, ball, pocket) > thinCutDot)
        {
            return 3;
        }
        if (GetDistance(ball, pocket) < TABLE_WIDTH && GetDistance(ball, whiteBall) < TABLE_WIDTH && GetDot(whiteBall, ball, pocket) > thinCutDot)
        {
            return 3;
        }
        return 0;
    }

    /// <summary>
    /// Stores the dot and both distances in a new Targetball and tests its getters in a cascade
    /// where the first match wins. Straighter, closer shots get lower values, from 0.75 up to 3.5.
    /// Example, with the stored values read back unchanged: dot 0.85, pocket 8 and white 15 fail
    /// the first row (dot not above 0.9) and return 0.9.
    /// </summary>
    public virtual float CalculatePower(GameObject whiteBall, GameObject ball, GameObject pocket)
    {
        Targetball targetBall = new Targetball();
        targetBall.setTargetBall(ball);
        targetBall.setTargetPocket(pocket);
        Vector3 directionToWhiteBall = (whiteBall.transform.position - ball.transform.position).normalized;
        float dot = Vector3.Dot(directionToWhiteBall, (ball.transform.position - pocket.transform.position).normalized);
        float distFromPocket = Vector3.Distance(ball.transform.position, pocket.transform.position);
        float distFromWhiteBall = Vector3.Distance(ball.transform.position, whiteBall.transform.position);
        targetBall.setDot(dot);
        targetBall.setDistFromWhiteBall(distFromWhiteBall);
        targetBall.setDistFromPocket(distFromPocket);
        if (targetBall.getDot() > 0.9f && targetBall.getDistFromPocket() < ComputerAI.TABLE_WIDTH / 2 && targetBall.getDistFromWhiteBall() < ComputerAI.TABLE_WIDTH / 2)
        {
            return 0.75f;
        }
        if (targetBall.getDot() > 0.8f && targetBall.getDistFromPocket() < ComputerAI.TABLE_WIDTH / 2 && targetBall.getDistFromWhiteBall() < ComputerAI.TABLE_WIDTH)
        {
            return 0.9f;
        }
        if (targetBall.getDot() > 0.8f && targetBall.getDistFromPocket() < ComputerAI.TABLE_WIDTH && targetBall.getDistFromWhiteBall() < ComputerAI.TABLE_WIDTH / 2)
        {
            return 1f;
        }
        if (targetBall.getDot() > 0.5f && targetBall.getDistFromPocket() < ComputerAI.TABLE_WIDTH && targetBall.getDistFromWhiteBall() < ComputerAI.TABLE_WIDTH)
        {
            return 1.3f;
        }
        // Matches shots with both distances under 22 and dot at or below 0.5, because the row
        // above already takes dots above 0.5 in that range.
        if (targetBall.getDot() <= 0.6f && targetBall.getDistFromPocket() < ComputerAI.TABLE_WIDTH && targetBall.getDistFromWhiteBall() < ComputerAI.TABLE_WIDTH)
        {
            return 1.5f;
        }
        // From here at least one distance is 22 or more. While both stay under 48, a dot above 0.6
        // gives 1.8 and any other dot gives 2.2.
        if (targetBall.getDot() > 0.6f && targetBall.getDistFromPocket() < ComputerAI.TABLE_HEIGHT && targetBall.getDistFromWhiteBall() < ComputerAI.TABLE_HEIGHT)
        {
            return 1.8f;
        }
        if (targetBall.getDot() <= 0.6f && targetBall.getDistFromPocket() < ComputerAI.TABLE_HEIGHT && targetBall.getDistFromWhiteBall() < ComputerAI.TABLE_HEIGHT)
        {
            return 2.2f;
        }
        if (targetBall.getDot() <= 0.5f && targetBall.getDistFromPocket() < ComputerAI.TABLE_HEIGHT && targetBall.getDistFromWhiteBall() < ComputerAI.TABLE_HEIGHT)
        {
            return 2.5f;
        }
        // Reached when either distance is 48 or more.
        return 3.5f;
    }

    public virtual float GetDistance(GameObject obj1, GameObject obj2)
    {
        return Vector3.Distance(obj1.transform.position, obj2.transform.position);
    }

    /// <summary>
    /// The result is 1 when the ball lies straight between white and pocket, 0 for a right-angle
    /// cut, and negative when the white is on the pocket's side. Example with the pocket at the
    /// origin and the ball at (0,0,5): a white at (0,0,10) gives 1, and one at (5,0,5) gives 0.
    /// Coincident points normalise to zero and give 0.
    /// </summary>
    public virtual float GetDot(GameObject whiteBall, GameObject targetBall, GameObject pocket)
    {
        Vector3 directionToWhiteBall = (whiteBall.transform.position - targetBall.transform.position).normalized;
        return Vector3.Dot(directionToWhiteBall, (targetBall.transform.position - pocket.transform.position).normalized);
    }

    /// <summary>
    /// True only when the first collider on the layer along a 50-unit sphere cast from the white
    /// toward the ball centre has the ball's name; a nearer ball of another name blocks the shot.
    /// </summary>
    public virtual bool potable(GameObject whiteBall, GameObject targetBall, float radius, LayerMask layer)
    {
        Vector3 direction = (targetBall.transform.position - whiteBall.transform.position).normalized;
        return Physics.SphereCast(whiteBall.transform.position, radius, direction, out RaycastHit raycastHit, 50, layer) && raycastHit.collider.gameObject.name == targetBall.name;
    }

    /// <summary>
    /// The directional variants aim at a point 0.35 units off the ball centre along a world axis,
    /// and still require the first hit to carry the ball's name. Example: a ball at (4,0,10) is
    /// aimed at (3.65,0,10) here, since Vector3.left is -x.
    /// </summary>
    public virtual bool potableLeft(GameObject whiteBall, GameObject targetBall, float radius, LayerMask layer)
    {
        Vector3 direction = (targetBall.transform.position + (Vector3.left * 0.35f) - whiteBall.transform.position).normalized;
        return Physics.SphereCast(whiteBall.transform.position, radius, direction, out RaycastHit raycastHit, 50, layer) && raycastHit.collider.gameObject.name == targetBall.name;
    }

    public virtual bool potableRight(GameObject whiteBall, GameObject targetBall, float radius, LayerMask layer)
    {
        Vector3 direction = (targetBall.transform.position + (Vector3.right * 0.35f) - whiteBall.transform.position).normalized;
        return Physics.SphereCast(whiteBall.transform.position, radius, direction, out RaycastHit raycastHit, 50, layer) && raycastHit.collider.gameObject.name == targetBall.name;
    }

    /// <summary>
    /// Forward offsets along +z and back along -z, mirroring the left and right pair on x.
    /// </summary>
    public virtual bool potableForward(GameObject whiteBall, GameObject targetBall, float radius, LayerMask layer)
    {
        Vector3 direction = (targetBall.transform.position + (Vector3.forward * 0.35f) - whiteBall.transform.position).normalized;
        return Physics.SphereCast(whiteBall.transform.position, radius, direction, out RaycastHit raycastHit, 50, layer) && raycastHit.collider.gameObject.name == targetBall.name;
    }

    public virtual bool potableBack(GameObject whiteBall, GameObject targetBall, float radius, LayerMask layer)
    {
        Vector3 direction = (targetBall.transform.position + (Vector3.back * 0.35f) - whiteBall.transform.position).normalized;
        return Physics.SphereCast(whiteBall.transform.position, radius, direction, out RaycastHit raycastHit, 50, layer) && raycastHit.collider.gameObject.name == targetBall.name;
    }
}
