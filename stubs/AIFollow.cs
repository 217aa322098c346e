// Stand-in for the A* Pathfinding Project's AIFollow and Seeker: no path search, a straight walk to the point.
using UnityEngine;

public class AIFollow : MonoBehaviour
{
	public Transform target;
	public Transform aim;
	public float speed;
	public bool canMove = true;
	public bool canSearch = true;
	Vector3[] points;
	int next;

	/// <summary>Walks straight to point from now on.</summary>
	public void PathToTarget(Vector3 point) { MoveByPos(new Vector3[] { point }); }

	/// <summary>Walks the points in turn.</summary>
	public void MoveByPos(Vector3[] pos)
	{
		points = (Vector3[])pos.Clone();
		next = 0;
	}

	/// <summary>Walks at speed units a second toward the next point, or the target when it has none, and faces it.</summary>
	void Update()
	{
		if (!canMove)
			return;
		Vector3 goal;
		if (points != null && next < points.Length)
			goal = points[next];
		else if (target != null && points == null)
			goal = target.position;
		else
			return;
		Vector3 way = goal - transform.position;
		float step = speed * Time.deltaTime;
		if (way.magnitude <= step)
		{
			transform.position = goal;
			next++;
			return;
		}
		transform.LookAt(goal);
		transform.position += way.normalized * step;
	}
}

/// <summary>The path searcher beside AIFollow: only its enabled flag is used.</summary>
public class Seeker : MonoBehaviour { }
