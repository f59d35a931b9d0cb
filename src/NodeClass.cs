/*
 * One A* cell: its grid position, its parent's index in the closed list (-1 for none) and its g, h
 * and f costs.
 */
using System;

[Serializable]
public class NodeClass
{
	public float x;
	public float y;
	public int parent_index;
	public int g;
	public int h;
	public int f;

	public NodeClass(float x2, float y2, int parent_index2, int g2, int h2, int f2)
	{
		x = x2;
		y = y2;
		parent_index = parent_index2;
		g = g2;
		h = h2;
		f = f2;
	}
}
