/*
 * Draws a quadratic Bezier curve from start, bent toward middle, to end into a LineRenderer, and
 * turns Arrow about Z toward middle; it runs on every enable, in edit mode too.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode()]
public class Path : MonoBehaviour
{
	public GameObject start;
	public GameObject middle;
	public GameObject end;
	public Transform Arrow;
	public int numberOfPoints;
	public LineRenderer lineRenderer;
	public Path()
	{
		this.numberOfPoints = 20;
	}

	public virtual void OnEnable()
	{
		DrawArc();
	}

	public virtual void DrawArc()
	{
		if(null == lineRenderer || null == start || null == middle || null == end)
		{
			return;
		}
		Arrow.transform.LookAt(middle.transform,Vector3.forward);
		Vector3 worldUp = (middle.transform.position - Arrow.transform.position);
		// The Z rotation set below replaces the LookAt result; its angle is the direction from
		// Arrow to middle plus 90 degrees.
		float angle = (Mathf.Atan2(worldUp.y,worldUp.x) * Mathf.Rad2Deg) + 90;
		Arrow.transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
		if(numberOfPoints > 0)
		{
			lineRenderer.positionCount = numberOfPoints;
		}
		Vector3 p0 = start.transform.position;
		Vector3 p1 = middle.transform.position;
		Vector3 p2 = end.transform.position;
		float t = 0f;
		Vector3 position;
		int i = 0;
		while(i < numberOfPoints)
		{
			// With 20 points, t = i / 19, so i = 0 lands on start and i = 19 on end; a single
			// point sits at start, and zero or fewer points draw nothing.
			t = numberOfPoints > 1 ? i / (numberOfPoints - 1f) : 0f;
			position = ((1f - t) * (1f - t) * p0) + (2f * (1f - t) * t * p1) + (t * t * p2);
			lineRenderer.SetPosition(i,position);
			i++;
		}
	}
}
