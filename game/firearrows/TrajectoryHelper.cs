/*
 * Projectile math for a fixed launch speed u, gravity 9.8 and no drag. It gives the flight time
 * for an angle, the launch angle needed to hit a point, and a randomized aim point. Angles are in
 * radians, as used by Mathf.Sin and Mathf.Atan.
 */
using UnityEngine;
namespace firearrows
{
    public class TrajectoryHelper
    {
        public static float TOO_FAR = -1000;    // denotes a target that is out of bow's range
        public static float CalcFLightTime(float u, Vector3 you, Vector3 target, float angle)
        {
            float g = 9.8f;
            float verticalDist = target.y - you.y;

            float critPart = (u * Mathf.Sin(angle));

            float delta = u * Mathf.Sin(angle) * (u * Mathf.Sin(angle)) - 2 * g * verticalDist;
            delta = Mathf.Sqrt(delta);
            // This is the later root of the vertical motion, t = (u sinθ + √(u² sin²θ − 2g·dy)) /
            // g, when the arrow comes back down to the target's height; if that height cannot be
            // reached, Mathf.Sqrt returns NaN.
            float timeToHit = (critPart + delta) / g;

            return timeToHit;
        }

        //returns calculated angle
        //return TOO_FAR if the target cannot be reached at this speed
        public static float calcFireAngle(float u, Vector3 you, Vector3 target)
        {
            float g = 9.8f;
            float horzDist = Vector2.Distance(new Vector2(you.x, you.z), new Vector2(target.x, target.z));
            float vertDist = target.y - you.y;

            float sol = u * u * u * u - g * (g * horzDist * horzDist + 2 * vertDist * u * u);

            //no enough speed to react the target
            if (sol < 0)
                return TOO_FAR;


            // The minus sign picks the flatter of the two angles; for u = 20 and a target 10 m
            // away at the same height, sol is about 150396 and the result is atan(0.124), about
            // 0.124 rad.
            float result = (u * u - Mathf.Sqrt(sol)) / (g * horzDist);
            return Mathf.Atan(result);
        }

        public static Vector3 RandomizeAim(Vector3 target, int accuracy)
        {
            // The integer Random.Range excludes its upper end, so accuracy 75 gives a spread of
            // 100 and moves each axis by −1.00 to 0.99; accuracy 100 gives no offset.
            int spread = (100 - accuracy) * 4;

            Vector3 newTarget = new Vector3(target.x + Random.Range(-spread, spread) / 100f,
                target.y + Random.Range(-spread, spread) / 100f,
                target.z + Random.Range(-spread, spread) / 100f);

            return newTarget;

        }
    }
}
