/*
 * Builds a boolean occupancy grid by sphere-testing points on a GridSize by GridSize lattice
 * spaced GridSquareSize apart, flattened into GridList at index x + z * GridSize, with GetN and
 * GetCoords converting between positions and indices. On a first run Start launches UpdateGrid,
 * which scans the grid, enables supply or defend components, waits for Defend to be disabled and
 * then sets done. Once done and FenceFix are set, CreateFences sends a PathFind to a randomly
 * chosen fence, zeroes that fence's health on arrival and counts down Nfence. When Nfence reaches
 * zero, Update moves the recorded fences to the Default layer and clears their cells.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GridCheck : MonoBehaviour {
	public bool IsMainBase;
	public int FenceSupplyReward;
	public bool IsPriority;
	public bool IsDefend;
	public bool IsSuplyRun;
	public bool IsCar;
	public bool FenceFix;
	public int Nfence;
	public bool SecondCheck;
	public CameraBehavior CameraScript;
	public UnityScript.Lang.Array FencesToUnlock = new UnityScript.Lang.Array();
	public bool EndGame;
	public bool done;
	private bool done2;
	public bool RanOnce;
	public int NumberOfFences;
	public float DoneTimer;
	public float DoneTimer2;
	public bool SurvivorSafe;
	public Texture EndLevel;
	public float OPC;
	public bool runing;
	public int nfenced;
	public bool[] GridList;
	public float GridSquareSize;
	public int GridSize;
	/// <summary>
	/// With RanOnce set, only a grid rescan runs. Otherwise the full UpdateGrid sequence starts and
	/// the int overload of Random.Range picks 4 to 6 fences, its upper bound being excluded. A
	/// nonzero NumberOfFences overrides that count in either case.
	/// </summary>
	public virtual void  Start (){
		if((!RanOnce)){
			StartCoroutine_Auto(UpdateGrid());
			CameraScript = (CameraBehavior)Camera.main.GetComponent(typeof(CameraBehavior));
			Nfence = Random.Range(4, 7);
			GameObject[] fencesThere = GameObject.FindGameObjectsWithTag("Fence");
			nfenced = Random.Range(0, fencesThere.Length);
		}
		if((NumberOfFences !=0)){
			Nfence = NumberOfFences;
		}
		if(RanOnce){
			StartCoroutine_Auto(UpdateGridOnly());
		}
	}
	
	public virtual void  OnGUI (){
	}
	
	public virtual void  Update (){
		CreateFences();
		// CreateFences runs first in the same frame and turns a zero Nfence into -1 once the
		// camera has no target, so when FenceFix and done are set this block runs only in frames
		// where the camera still has a target. done2 limits the combine call to one time.
		if(((Nfence== 0) && (!SecondCheck))){
			for (int i = 0; (i < FencesToUnlock.length); i++){
				GameObject tempFence=  null;
				object fenceObject = FencesToUnlock[i];
				if(!(fenceObject is GameObject)){
					// Elements of the UnityScript array are untyped objects, so entries that are
					// not GameObjects are coerced before the cast.
					fenceObject = Boo.Lang.Runtime.RuntimeServices.Coerce(fenceObject, typeof(GameObject));
				}
				tempFence = (GameObject)fenceObject;
				tempFence.layer = 0;
				// The root's layer is set on the line above because ChangeLayersRecursively only
				// visits children.
				ChangeLayersRecursively(tempFence.transform, "Default");
				GridList[GetN(tempFence.transform.position)] = false;
			}
			if((!done2)){
				((GetObjectsAndCombine)this.gameObject.GetComponent(typeof(GetObjectsAndCombine))).Start();
				done2 = true;
			}
		}
	}
	
	public virtual void  CreateFences (){
		// Fence handling waits for UpdateGrid to set done, so GridList is filled before any cell
		// is changed here.
		if(FenceFix && done){
			GameObject[] fencesThere = GameObject.FindGameObjectsWithTag("Fence");
			PathFind currentPath = (PathFind)this.gameObject.GetComponent(typeof(PathFind));
			// A path starts only when none exists, fences remain, the camera has no target and
			// runing is false. The fence's cell is marked free before PathFind is added and is
			// marked occupied again when the path completes.
			if((((currentPath == null) && (Nfence>0)) && (CameraScript.Target == null) && (!runing))){
				GridList[GetN(fencesThere[nfenced].transform.position)] = false;
				gameObject.AddComponent(typeof(PathFind));
				currentPath = (PathFind)this.gameObject.GetComponent(typeof(PathFind));
				currentPath.Target = fencesThere[nfenced].transform.position;
				currentPath.GrabFence = true;
				runing = true;
			}
			// On arrival the fence is recorded for unlocking and its health zeroed. If no fence
			// has nonzero health left, Nfence drops straight to 0. The reroll loop skips
			// zero-health fences, and its Nfence > 0 guard stops it once every fence is at zero.
			// Removing PathFind lets the next pass add a fresh one.
			if((currentPath !=null) && currentPath.Done){
				CameraScript.Target = fencesThere[nfenced];
				FencesToUnlock.Push(fencesThere[nfenced]);
				GridList[GetN(fencesThere[nfenced].transform.position)] = true;
				Fence fence= (Fence)fencesThere[nfenced].GetComponent(typeof(Fence));
				fence.Health = 0;
				Nfence--;
				if(!System.Array.Exists(fencesThere, f => ((Fence)f.GetComponent(typeof(Fence))).Health != 0)){
					Nfence = 0;
				}
				nfenced = Random.Range(0, fencesThere.Length);
				while(((Nfence > 0) && (((Fence)fencesThere[nfenced].GetComponent(typeof(Fence))).Health == 0))) {
					nfenced = Random.Range(0, fencesThere.Length);
				}
				runing = false;
				Destroy((PathFind)GetComponent(typeof(PathFind)));
			}
			// Points the camera at the first Player-tagged object and starts zombie spawning;
			// setting Nfence to -1 stops this from repeating.
			if(((Nfence== 0) && (CameraScript.Target == null))){
				GameObject[] whoHasPlayerTag = GameObject.FindGameObjectsWithTag("Player");
				CameraScript.SpawnZombies = true;
				CameraScript.Target = whoHasPlayerTag[0];
				Nfence = - 1;
			}
		}
	}
	
	/// <summary>
	/// Rows are i (z) and columns t (x), each point tested with a sphere of radius 0.7 squares, and
	/// one frame is yielded every 10 rows. Example: square size 2, t = 3, i = 5 tests (6, 0, 10)
	/// and writes index 3 + 5 * GridSize. GridList must hold at least GridSize * GridSize entries.
	/// </summary>
	public virtual IEnumerator  UpdateGrid (){
		float i= 0;
		while((i < GridSize)) {
			if(((i % 10)== 0)){
				yield return null;
			}
			for (float t = 0; (t < GridSize); t += 1){
				if(Physics.CheckSphere(new Vector3((GridSquareSize * t), 0, (GridSquareSize * i)), (GridSquareSize * 0.7f))){
					GridList[(int)(t + (i * GridSize))] = true;
					Debug.DrawLine(new Vector3((GridSquareSize * t), 0, (GridSquareSize * i)), new Vector3((GridSquareSize * t), 1, (GridSquareSize * i)), new Color((t * 0.1f), (t * 0.1f), (i * 0.1f)), 1, false);
				}
				else{
					GridList[(int)(t + (i * GridSize))] = false;
				}
			}
			i += 1;
		}
		if(IsSuplyRun){
			((SpawnSuplies)this.gameObject.GetComponent(typeof(SpawnSuplies))).enabled = true;
		}
		if(IsDefend){
			((Defend)this.gameObject.GetComponent(typeof(Defend))).enabled = true;
		}
		// done stays false while a Defend component exists and is enabled.
		while((((Defend)this.gameObject.GetComponent(typeof(Defend))) != null && ((Defend)this.gameObject.GetComponent(typeof(Defend))).enabled)) {
			yield return null;
		}
		done = true;
		GameObject terrain = GameObject.FindGameObjectWithTag("Terrain");
		terrain.collider.enabled = true;
		if((((BoxCollider)terrain.GetComponent(typeof(BoxCollider))) !=null)){
			((BoxCollider)terrain.GetComponent(typeof(BoxCollider))).size = new Vector3(4, 4);
		}
		GameObject[] Players = GameObject.FindGameObjectsWithTag("Player");
		// Non-main bases move to the first Player's position, rounded on x and z only, so (3.6, 1,
		// -2.4) becomes (4, 1, -2).
		if((!IsMainBase)){
			this.transform.position = Players[0].transform.position;
			Vector3 roundedPosition = this.transform.position;
			roundedPosition.x = Mathf.RoundToInt(this.transform.position.x);
			this.transform.position = roundedPosition;
			roundedPosition = this.transform.position;
			roundedPosition.z = Mathf.RoundToInt(this.transform.position.z);
			this.transform.position = roundedPosition;
		}
		// Without FenceFix the combine step runs here, only for non-main bases, instead of in
		// Update; done2 is set either way.
		if((((!FenceFix) && (!done2)))){
			if(((((GetObjectsAndCombine)this.gameObject.GetComponent(typeof(GetObjectsAndCombine))) !=null) && (!IsMainBase))){
				((GetObjectsAndCombine)this.gameObject.GetComponent(typeof(GetObjectsAndCombine))).Start();
			}
			done2 = true;
		}
		if(((((SpawnCivilians)this.gameObject.GetComponent(typeof(SpawnCivilians))) !=null))){
			((SpawnCivilians)this.gameObject.GetComponent(typeof(SpawnCivilians))).enabled = true;
		}
	}
	
	/// <summary>
	/// Same scan as UpdateGrid, but it yields before every row, so it spreads over GridSize frames,
	/// and afterwards it only re-enables the terrain collider.
	/// </summary>
	public virtual IEnumerator  UpdateGridOnly (){
		float i= 0;
		while((i < GridSize)) {
			yield return null;
			for (float t = 0; (t < GridSize); t += 1){
				if(Physics.CheckSphere(new Vector3((GridSquareSize * t), 0, (GridSquareSize * i)), (GridSquareSize * 0.7f))){
					GridList[(int)(t + (i * GridSize))] = true;
					Debug.DrawLine(new Vector3((GridSquareSize * t), 0, (GridSquareSize * i)), new Vector3((GridSquareSize * t), 1, (GridSquareSize * i)), new Color((t * 0.1f), (t * 0.1f), (i * 0.1f)), 1, false);
				}
				else{
					GridList[(int)(t + (i * GridSize))] = false;
				}
			}
			i += 1;
		}
		GameObject terrain = GameObject.FindGameObjectWithTag("Terrain");
		terrain.collider.enabled = true;
	}
	
	/// <summary>
	/// Rounds to the nearest square. With square size 2 and GridSize 50, (7, 0, 3.2) gives x = 4
	/// and z = 2, so index 104. Positions must lie inside the grid for the index to fit GridList.
	/// </summary>
	public virtual int  GetN (Vector3 Coordinates){
		int x = Mathf.RoundToInt((Coordinates.x / GridSquareSize));
		int z = Mathf.RoundToInt((Coordinates.z / GridSquareSize));
		return (x + (z * GridSize));
	}
	
	/// <summary>
	/// Reverses GetN by repeated subtraction. With GridSize 50, index 104 gives x 4, z 2, so (4 *
	/// GridSquareSize, 0, 2 * GridSquareSize).
	/// </summary>
	public virtual Vector3  GetCoords (int x){
		int z = 0;
		while((x >= GridSize)) {
			x -= GridSize;
			z++;
		}
		return new Vector3((x * GridSquareSize), 0, (z * GridSquareSize));
	}
	
	public virtual void  ChangeLayersRecursively (Transform trans, string name){
		foreach (Transform child in trans) {
			child.gameObject.layer = LayerMask.NameToLayer(name);
			ChangeLayersRecursively(child, name);
		}
	}
}
