// Small replacement for the waypoint library's splineMove, written from its caller: while enabled,
// it moves its object straight through its points at its speed and stops at the last.
using System.Collections.Generic;
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public List<Vector3> points = new List<Vector3>();
        public float speed = 5f;
        int next;

        void Update()
        {
            if (next < points.Count)
            {
                transform.position = Vector3.MoveTowards(transform.position, points[next], speed * Time.deltaTime);
                if (transform.position.Equals(points[next]))
                {
                    next++;
                }
            }
        }
    }
}
