// Stand-in for the line-drawing plug-in's VectorLine: it keeps the line, draws nothing.
using UnityEngine;

public class VectorLine
{
	public Color color;
	public Vector3[] points;
	public bool drawing;

	public static VectorLine SetLine3D(Color color, params Vector3[] points)
	{
		VectorLine line = new VectorLine();
		line.color = color;
		line.points = points;
		line.drawing = true;
		return line;
	}

	public void StopDrawing3DAuto()
	{
		drawing = false;
	}
}
