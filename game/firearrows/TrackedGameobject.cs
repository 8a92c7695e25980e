/*
 * A record that pairs a target GameObject with the position where it was last seen and the time of
 * that check.
 */
using UnityEngine;
namespace firearrows
{ 
    public class TrackedGameobject
    {
        public float lastCheckedTime = 0;
        public Vector3 lastPosition = Vector3.zero;
        public GameObject target = null;
        public TrackedGameobject(float lastCheckedTime, Vector3 lastPosition, GameObject target)
        {
            this.lastCheckedTime = lastCheckedTime;
            this.lastPosition = lastPosition;
            this.target = target;

        }
    }
}
