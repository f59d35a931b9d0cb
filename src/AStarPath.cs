/*
 * Runs a grid A* search from a start cell to a target cell over the walkability flags of the
 * scene's GridCheck, then turns the route it finds into world positions in path. AStart keeps the
 * open and closed sets as growable lists and copies them into the Open and Closed arrays after
 * every change. Route later follows parent indices into Closed, so Closed must hold every expanded
 * node in the order it was expanded. GetN and GetCoords convert between world positions and flat
 * cell indices with the same GridSquareSize and Size.
 */
using System;
using UnityEngine;

[Serializable]
public class AStarPath : MonoBehaviour
{
	public float GridSquareSize;
	public GridCheck GridParent;
	public int Size;
	public NodeClass[] Open;
	public Vector3[] path;
	public NodeClass[] Closed;
	public bool Done;
	private int GetN_y;
	private int GetN_n;
	public Vector3 coords;

	public virtual void Start()
	{
		// Cell spacing and cell count come from the first GridCheck found, so one must exist in
		// the scene before Start runs.
		GridParent = (GridCheck)UnityEngine.Object.FindObjectOfType(typeof(GridCheck));
		GridSquareSize = GridParent.GridSquareSize;
		Size = GridParent.GridSize;
		// Cells are (column, row) pairs, and Size is both the width and the height of the square
		// grid.
		AStart(new Vector2(0, 0), new Vector2(60, 60), Size, false);
	}

	public virtual void AStart(Vector2 Start, Vector2 Target, float GridSize, bool Map)
	{
		UnityScript.Lang.Array openList = new UnityScript.Lang.Array();
		UnityScript.Lang.Array closedList = new UnityScript.Lang.Array();
		NodeClass startNode = new NodeClass(Start.x, Start.y, -1, -1, -1, -1);
		NodeClass targetNode = new NodeClass(Target.x, Target.y, -1, -1, -1, -1);
		int startCost = 0;
		float startHeuristic = heuristic(startNode, targetNode);
		float startTotal = startCost + startHeuristic;
		openList.Push(startNode);
		Open = ((openList.ToBuiltin(typeof(NodeClass))) as NodeClass[]);
		// Done stays true after a successful search, so this loop stops right after the target is
		// reached and does not run at all in a later call.
		while (Open.Length > 0 && !Done)
		{
			int lowestF = Open[0].f;
			int lowestIndex = 0;
			// Linear scan for the smallest f; the strict comparison keeps the earliest node when
			// several tie.
			for (int i = 0; i < Open.Length; i++)
			{
				if (Open[i].f < lowestF)
				{
					lowestF = Open[i].f;
					lowestIndex = i;
				}
			}
			NodeClass current = Open[lowestIndex];
			// The target counts as reached only when it is picked for expansion, not when it is
			// first added to Open.
			if (current.x == Target.x && current.y == Target.y)
			{
				Done = true;
				NodeClass[] route = Route(current);
				path = new Vector3[route.Length];
				for (int j = 0; j < path.Length; j++)
				{
					UnityEngine.Debug.DrawLine(new Vector3(route[j].x * GridSquareSize, 0, route[j].y * GridSquareSize), new Vector3(route[j].x * GridSquareSize, 0, route[j].y * GridSquareSize) + new Vector3(0, 1, 0), new Color(1, 0, 0), 5, false);
					// Cell coordinates are scaled by GridSquareSize onto the x and z axes, and
					// each path point keeps y at 0.
					path[j].x = route[j].x * GridSquareSize;
					path[j].z = route[j].y * GridSquareSize;
				}
			}
			// The expanded node goes to the end of Closed, so its index there is Closed.Length -
			// 1, which its children store as parent_index below.
			openList.splice(lowestIndex, 1);
			Open = ((openList.ToBuiltin(typeof(NodeClass))) as NodeClass[]);
			closedList.Push(current);
			Closed = ((closedList.ToBuiltin(typeof(NodeClass))) as NodeClass[]);
			if (Done)
			{
				continue;
			}
			// The 3x3 block around current is clamped to 0..GridSize-1; current itself lies in the
			// block but is skipped because it is already closed.
			for (float neighbourX = Mathf.Max(0f, current.x - 1f); !(neighbourX > Mathf.Min(GridSize - 1f, current.x + 1f)); neighbourX += 1f)
			{
				for (float neighbourY = Mathf.Max(0f, current.y - 1f); !(neighbourY > Mathf.Min(GridSize - 1f, current.y + 1f)); neighbourY += 1f)
				{
					// A cell is entered when its GridList flag is false or when it is the target,
					// so the target is reachable even if it is flagged. The flat index is x + y *
					// GridSize.
					if (!GridParent.GridList[(int)(neighbourX + neighbourY * GridSize)] || (targetNode.x == neighbourX && targetNode.y == neighbourY))
					{
						bool inClosed = false;
						NodeClass[] closed = Closed;
						NodeClass neighbour = null;
						int k = 0;
						int closedCount = closed.Length;
						while (k < closedCount)
						{
							if (closed[k].x == neighbourX && closed[k].y == neighbourY)
							{
								inClosed = true;
								break;
							}
							k++;
						}
						if (!inClosed)
						{
							bool inOpen = false;
							NodeClass[] open = Open;
							int l = 0;
							int openCount = open.Length;
							while (l < openCount)
							{
								if (open[l].x == neighbourX && open[l].y == neighbourY)
								{
									inOpen = true;
									break;
								}
								l++;
							}
							// A cell already in Open keeps the cost and parent it was first given.
							if (!inOpen)
							{
								neighbour = new NodeClass(neighbourX, neighbourY, Closed.Length - 1, -1, -1, -1);
								// The step cost is the floored Euclidean distance, so straight and
								// diagonal steps both add 1, because the floor of 1.414 is 1.
								neighbour.g = (int)(current.g + Mathf.Floor(Mathf.Sqrt(Mathf.Pow(neighbour.x - current.x, 2) + Mathf.Pow(neighbour.y - current.y, 2))));
								neighbour.h = (int)heuristic(neighbour, targetNode);
								neighbour.f = neighbour.g + neighbour.h;
								UnityEngine.Debug.DrawLine(new Vector3(neighbour.x * GridSquareSize, 0, neighbour.y * GridSquareSize), new Vector3(neighbour.x * GridSquareSize, 0, neighbour.y * GridSquareSize) + new Vector3(0, 1, 0), new Color(0, 1, 1), 1, false);
								openList.push(neighbour);
								Open = ((openList.ToBuiltin(typeof(NodeClass))) as NodeClass[]);
							}
						}
					}
				}
			}
		}
	}

	// The route from the start to this node, back through the parents the search recorded in Closed.
	public virtual NodeClass[] Route(NodeClass node)
	{
		UnityScript.Lang.Array route = new UnityScript.Lang.Array();
		route.Push(node);
		// The start node has parent_index -1, which ends the walk; reversing the list puts the
		// start first.
		while (node.parent_index >= 0)
		{
			node = Closed[node.parent_index];
			route.Push(node);
		}
		NodeClass[] nodes = (route.ToBuiltin(typeof(NodeClass))) as NodeClass[];
		System.Array.Reverse(nodes);
		return nodes;
	}

	public virtual float heuristic(NodeClass current_node, NodeClass destination)
	{
		// Returns the squared distance with no square root. From (0,0) to (60,60) it gives 7200,
		// far more than the step cost of 1, so h dominates f.
		float dx = current_node.x - destination.x;
		float dy = current_node.y - destination.y;
		return dx * dx + dy * dy;
	}

	public virtual int GetN(Vector3 Coordinates)
	{
		// Rounds world x and z to the nearest cell. With GridSquareSize 2 and Size 100, the point
		// (4, 0, 6) gives column 2, row 3 and index 302.
		GetN_n = Mathf.RoundToInt(Coordinates.x / GridSquareSize);
		GetN_y = Mathf.RoundToInt(Coordinates.z / GridSquareSize);
		return GetN_n + GetN_y * Size;
	}

	public virtual Vector3 GetCoords(int x)
	{
		int row = 0;
		// Repeated subtraction splits the index into a row and a column: 302 with Size 100 gives
		// row 3 and column 2, which is (4, 0, 6) at GridSquareSize 2. The result is also stored in
		// coords.
		while (x >= Size)
		{
			x -= Size;
			row++;
		}
		coords = new Vector3(x * GridSquareSize, 0, row * GridSquareSize);
		return coords;
	}
}
