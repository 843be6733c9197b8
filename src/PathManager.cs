/*
 * Builds and recycles a side-scrolling path from pooled transforms. Tiles are taken from
 * _defaultPathObjects, laid out toward negative x in half-unit steps with a random vertical drift,
 * and kept in _pathObjectsWithPos. Pickups and color changers from two more pools are dropped onto
 * some of those tiles. CheckForCreatingPath is called by PlayerController each time a joint is
 * created; it returns objects that have fallen behind the reference transform to their pools and
 * tops the path back up to 40 tiles. ResetAllDatasOnMenuPage empties every active list, parks the
 * objects off screen and rebuilds from the start point.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; PlayerController reaches this object through it.
	/// </summary>
	public static PathManager Instance;
	/// <summary>
	/// The x position of this reference decides which tiles, pickups and color changers count as
	/// passed.
	/// </summary>
	public Transform obj_PathRef;
	
	/// <summary>
	/// Pool of idle tiles. CreatePath takes from index 0, so it must hold at least as many tiles as
	/// are requested at once.
	/// </summary>
	public List<Transform> _defaultPathObjects;
	public List<Transform> _pathObjectsWithPos = new List<Transform>();
	
	
	private float f_pathStartPt = 2f;
	/// <summary>
	/// f_pathCurrentPt is the x of the next tile and moves by this offset per tile, so the path
	/// grows toward negative x: 2, 1.5, 1, and so on.
	/// </summary>
	private float f_pathOffset = -0.5f;
	private float f_pathCurrentPt = 2f;
	
	private float currentYPos;
	/// <summary>
	/// Tile count between particle pickups: 50 for the first one after Awake, 45 after a menu
	/// reset, and 35 once any pickup has been placed.
	/// </summary>
	private int particlesSpacing = 50;
	
	private int totalObjectsInPath = 40;
	/// <summary>
	/// Margin added to the reference x before comparing; a tile whose x is at least that value
	/// counts as passed.
	/// </summary>
	private int offSetForPosCheck = 3;


	[Header("PARTICLES POINT:")]
	public List<Transform> _defaultParticlesObjects;
	private List<Transform> _pathParticlesWithPos = new List<Transform>();
	/// <summary>
	/// Running count of tiles laid since start or reset, tested with modulo to space the pickups.
	/// </summary>
	private int createParticlesCheck = 0;
	
	
	
	[Header("COLOR CHANGER POINT:")]
	public List<Transform> _defaultColorChangerObjects;
	private List<Transform> _pathColorChangerWithPos = new List<Transform>();
	private int createColorChangerCheck = 0;
	
	
	
	
	
	
	
	///PATHS
	void CreatePath (int totalPath)
	{
		if (_pathObjectsWithPos == null)
			_pathObjectsWithPos = new List<Transform>();
		
		// The best score picks the base vertical drift. At 50 or below the current value stays,
		// which is 0.2 unless an earlier call raised it.
		if (StaticVariables.iBestScore > 250)
		{
			StaticVariables.f_MiniVariationVal = 0.38f;
		}
		else if (StaticVariables.iBestScore > 200)
		{
			StaticVariables.f_MiniVariationVal = 0.33f;
		}
		else if (StaticVariables.iBestScore > 150)
		{
			StaticVariables.f_MiniVariationVal = 0.3f;
		}
		else if (StaticVariables.iBestScore > 100)
		{
			StaticVariables.f_MiniVariationVal = 0.25f;
		}
		else if (StaticVariables.iBestScore > 50)
		{
			StaticVariables.f_MiniVariationVal = 0.22f;
		}
		
		float valAdd = StaticVariables.f_MiniVariationVal;
		// The current score adds 0.005 per point, capped at 0.75. For example, a best of 120 gives
		// 0.25, and a score of 40 adds 0.2 for 0.45.
		valAdd += (StaticVariables.i_ScoreVal / 200f);
		
		if (valAdd > 0.75f)
			valAdd = 0.75f;
		
		
		
		for (int i = 0; i < totalPath; i++)
		{
			Transform tr = _defaultPathObjects[0];
			_defaultPathObjects.Remove(tr);
			
			// The integer Range excludes the top bound, so the sign is -1, 0 or 1; with 0 the tile
			// stays level.
			int signNum = Random.Range(-1,2);
			float yVal = signNum * Random.Range(0,valAdd);
			currentYPos += yVal;
			
			tr.position = new Vector3(f_pathCurrentPt,currentYPos,tr.position.z);
			f_pathCurrentPt += f_pathOffset;
			
			_pathObjectsWithPos.Add(tr);
			
			createParticlesCheck ++;
			createColorChangerCheck ++;
			
			
			// The counter is cumulative, so after the first pickup at tile 50 the spacing switches
			// to 35 and the next comes at 70, then 105. A color changer appears at multiples of 75
			// unless a pickup takes that tile.
			if (createParticlesCheck % particlesSpacing == 0)
			{
				particlesSpacing = 35;
				CreateParticle(tr.position);
				
			}
			else if (createColorChangerCheck % 75 == 0)
			{
				CreateColorChanger(tr.position);
			}
		}
	}
	
	void Awake()
	{
		Instance = this;
		CreatePath(totalObjectsInPath);
	}
	
	
	public void ResetAllDatasOnMenuPage ()
	{
		
		currentYPos = 0;
		particlesSpacing = 45;
		
		
		// Each pass removes the item at index 0, and the i++, i-- pair keeps i at 0, so the loop
		// drains the list until Count reaches 0.
		for (int i = 0; i < _pathObjectsWithPos.Count; i++, i--)
		{
			Transform tr = _pathObjectsWithPos[i];
			
			_defaultPathObjects.Add(tr);
			_pathObjectsWithPos.Remove(tr);
			
			// Recycled tiles are parked at x 25 with their height kept.
			tr.position = new Vector3(25,tr.position.y,tr.position.z);
			
		}
		
		f_pathCurrentPt = f_pathStartPt;
		
		
		createParticlesCheck = 0;
		
		for (int i = 0; i < _pathParticlesWithPos.Count; i++, i--)
		{
			Transform tr = _pathParticlesWithPos[i];
			
			_defaultParticlesObjects.Add(tr);
			_pathParticlesWithPos.Remove(tr);
			
			tr.position = new Vector3(100,tr.position.y,tr.position.z);
		}
		
		
		
		
		
		createColorChangerCheck = 0;
		
		for (int i = 0; i < _pathColorChangerWithPos.Count; i++, i--)
		{
			Transform tr = _pathColorChangerWithPos[i];
			
			_defaultColorChangerObjects.Add(tr);
			_pathColorChangerWithPos.Remove(tr);
			
			tr.position = new Vector3(75,tr.position.y,tr.position.z);
		}
		
		
		
		
		// Scores are reset before the path is rebuilt from f_pathStartPt at height 0.
		PlayerController.Instance.ResetScores();
		CreatePath(totalObjectsInPath);
	}
	
	public void CheckForCreatingPath ()
	{
		if (_pathObjectsWithPos == null)
			return;
		
		bool isAheadFound = false;
		// The cast truncates toward zero: a reference at x -7.6 gives -7, plus 3 is -4.
		int val = (int) obj_PathRef.transform.position.x + offSetForPosCheck;
		
		// The active list is ordered oldest first, so passed tiles are removed from the front and
		// i-- revisits the index that shifted down. Once an unpassed tile is found, the rest are
		// skipped.
		for (int i = 0; i < _pathObjectsWithPos.Count; i++)
		{
			Transform tr = _pathObjectsWithPos[i];
			
			if (isAheadFound)
				continue;
			
			if (tr.position.x >= val)
			{
				_defaultPathObjects.Add(tr);
				_pathObjectsWithPos.Remove(tr);
				
				i--;
			}
			else
			{
				isAheadFound = true;
			}
			
		}
		
		// Only the shortfall is refilled, so the path stays at totalObjectsInPath tiles.
		if (_pathObjectsWithPos.Count < totalObjectsInPath)
		{
			int num = totalObjectsInPath - _pathObjectsWithPos.Count;
			CreatePath(num);
		}
		
		
		CheckForParticlesPos ();
		CheckForColorChangerPos ();
	}
	
	
	
	
	///PATHS ENDS
	
	
	
	
	
	void CreateParticle (Vector3 pos)
	{
		// Takes the first idle pickup, so the pool must not be empty.
		Transform tr = _defaultParticlesObjects[0];
		_defaultParticlesObjects.Remove(tr);
		
		pos.z = tr.position.z;
		// The pickup sits 1.7 to 2.3 units above the tile.
		pos.y += 2f + Random.Range(-0.3f,0.3f) ;
		tr.position = pos;
		
		_pathParticlesWithPos.Add(tr);
		// Enables every child BoxCollider2D so a reused pickup can trigger again.
		BoxCollider2D[] bx = tr.GetComponentsInChildren<BoxCollider2D>();
		foreach (BoxCollider2D b in bx)
		{
			b.enabled = true;
		}
		
		
		// Past a score of 50 the pickup is told to move; otherwise movement is turned off, so a
		// reused object does not keep its earlier setting.
		if (StaticVariables.i_ScoreVal > 50)
		{
			tr.GetComponent<CenterObjectMovement>().SetObjectMovement(true);
		}
		else
		{
			tr.GetComponent<CenterObjectMovement>().SetObjectMovement(false);
		}
		
		
	}
	
	
	void CheckForParticlesPos ()
	{
		bool isAheadFound = false;
		int val = (int) obj_PathRef.transform.position.x + offSetForPosCheck;
		
		for (int i = 0; i < _pathParticlesWithPos.Count; i++)
		{
			Transform tr = _pathParticlesWithPos[i];
			
			if (isAheadFound)
				continue;
			
			if (tr.position.x >= val)
			{
				
				_defaultParticlesObjects.Add(tr);
				_pathParticlesWithPos.Remove(tr);
				
				tr.position = new Vector3(100,tr.position.y,tr.position.z);

				// A pickup passed without being collected resets the player's streak values.
				PlayerController.Instance.ResetScores();
				
				i--;
			}
			else
			{
				isAheadFound = true;
			}			
		}
	}
	
	/// <summary>
	/// Called from PlayerController's trigger when a pickup is hit; takes it out of play and parks
	/// it at x 100.
	/// </summary>
	public void OnCollisionResetParticle (Transform _tr)
	{
		_defaultParticlesObjects.Add(_tr);
		_pathParticlesWithPos.Remove(_tr);
		
		_tr.position = new Vector3(100,_tr.position.y,_tr.position.z);
		
	}
	
	
	void CreateColorChanger (Vector3 pos)
	{
		Transform tr = _defaultColorChangerObjects[0];
		_defaultColorChangerObjects.Remove(tr);
		
		pos.z = tr.position.z;
		// Unlike pickups, the color changer keeps its own height and takes only the tile's x.
		pos.y = tr.position.y;
		tr.position = pos;
		
		_pathColorChangerWithPos.Add(tr);
		BoxCollider2D[] bx = tr.GetComponentsInChildren<BoxCollider2D>();
		foreach (BoxCollider2D b in bx)
		{
			b.enabled = true;
		}
		
	}
	
	
	/// <summary>
	/// Uses the same front-first recycling as CheckForParticlesPos, without touching scores.
	/// </summary>
	void CheckForColorChangerPos ()
	{
		bool isAheadFound = false;
		int val = (int) obj_PathRef.transform.position.x + offSetForPosCheck;
		
		for (int i = 0; i < _pathColorChangerWithPos.Count; i++)
		{
			Transform tr = _pathColorChangerWithPos[i];
			
			if (isAheadFound)
				continue;
			
			if (tr.position.x >= val)
			{
				
				_defaultColorChangerObjects.Add(tr);
				_pathColorChangerWithPos.Remove(tr);
				
				tr.position = new Vector3(100,tr.position.y,tr.position.z);
				
				i--;
			}
			else
			{
				isAheadFound = true;
			}			
		}
	}
	
	public void OnCollisionResetColorChanger (Transform _tr)
	{
		_defaultColorChangerObjects.Add(_tr);
		_pathColorChangerWithPos.Remove(_tr);
		
		_tr.position = new Vector3(100,_tr.position.y,_tr.position.z);
		
	}
}
