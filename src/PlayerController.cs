/*
 * Drives a swinging player. A raycast up and to the left finds an anchor, obj_hitPoint is moved to
 * it, and a DistanceJoint2D ties the body to it. Releasing the mouse button destroys the joint,
 * and the player falls until the next press casts again. Every joint created asks PathManager to
 * recycle and extend the path. Trigger hits on pickups and color changers award score through
 * UIHandler and return the objects to PathManager's pools, while an Enemy collision ends the swing
 * unless the short shield is active.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	
	public static PlayerController Instance;
	

	Rigidbody2D _rb;

	public GameObject obj_hitPoint;
	public GameObject obj_GreenParticles;
	public GameObject obj_WhiteParticles;
	public GameObject obj_LineParticles;
	private LineRenderer _line;
	
	
	
	[Header("CHAR SELECTION:")]
	public GameObject[] obj_Characters;
	public float[] f_GlowVal;
	public MK.Glow.MKGlowFree _glow;
	
	/// <summary>
	/// Swing speed: CreateJoint sets the x velocity to -val, or to -val/2 when gravity stays on.
	/// </summary>
	public float val = 10;
	private float _fShieldTimer = 2f;
	
	private float textureScrollSpeed = 1;
	private float _fLineSoundDelay = 0.25f;

	/// <summary>
	/// Points for the next outer and center pickup hits. They grow with each hit up to 6 and 8, and
	/// ResetScores sets them back to 3 and 5.
	/// </summary>
	private int normalPointScore = 3;
	private int centerPointScore = 5;
	
	private bool isShieldActive;
	private bool isResetPlayerPos;
	
	private bool isJointAvailable;
	/// <summary>
	/// True for the first attach after Start or a reset, giving a gentler swing under gravity; a
	/// player press clears it.
	/// </summary>
	private bool isGravityInJoint = true;
	
	
	
	void Awake ()
	{
		Instance = this;
		
		SetSelectedCharacter();
	}
	
	void Start ()
	{
		_rb = gameObject.GetComponent<Rigidbody2D>();
		
		_line = gameObject.GetComponent<LineRenderer>();
		
		DoRayCastForCollisionCheck ();		
	}
	
	/// <summary>
	/// Gives two seconds of shield and places the player 1.5 below the current anchor, then
	/// reattaches after 0.1 seconds.
	/// </summary>
	public void ResetAfterResumeVideo ()
	{
		isShieldActive = true;
		_fShieldTimer = 2f;
		
		ResetScores ();
		isResetPlayerPos = true;
		
		
		Vector3 pos = transform.position;
		pos.y  = obj_hitPoint.transform.position.y - 1.5f;
		transform.position = pos;
		
		Invoke("ResetAfterDelay",0.1f);
	}
	
	public void ResetAfterMenuClick ()
	{
		ResetScores ();
		isResetPlayerPos = true;
		
		Vector3 pos = transform.position;
		pos.x  = - 0.5f;
		pos.y = 0.5f;
		transform.position = pos;
		
		Invoke("ResetAfterDelay",0.2f);
	}
	
	public void ResetScores ()
	{
		centerPointScore = 5;
		normalPointScore = 3;
	}
	
	/// <summary>
	/// Lifts the player by 2, stops gravity and clears the joint flag before casting, so the cast
	/// runs from the new spot.
	/// </summary>
	void ResetAfterDelay ()
	{
		Vector3 pos = transform.position;
		pos.y  = pos.y + 2f;
		_rb.gravityScale = 0;
		transform.position = pos;
		isJointAvailable = false;
		
		isGravityInJoint = true;
		
		DoRayCastForCollisionCheck ();
	}
	
	void CreateJoint ()
	{
		DistanceJoint2D dj = gameObject.AddComponent<DistanceJoint2D>();
		
		dj.connectedBody = obj_hitPoint.GetComponent<Rigidbody2D>();
		
		if (isGravityInJoint)
		{
			_rb.gravityScale = 1;
			// With val 10 this is an x velocity of -5 under full gravity; the other branch gives
			// -10 with no gravity.
			_rb.velocity = Vector3.right * -val / 2;
		}
		else
		{
			_rb.gravityScale = 0;
			_rb.velocity = Vector3.zero;
			_rb.velocity = Vector3.right * -val;
		}
		
		
		isJointAvailable = true;
		
		
		if (PathManager.Instance)
			PathManager.Instance.CheckForCreatingPath ();

	}
	
	void DestroyJoint ()
	{
		isShieldActive = false;
		
		DistanceJoint2D dj = gameObject.GetComponent<DistanceJoint2D>();
		
		Destroy(dj);
		
		_rb.gravityScale = 0.75f;
		
		isJointAvailable = false;
	}
	
	void Update ()
	{
		DrawLine ();
		
		
		if (StaticVariables.mGameState != e_GAME_STATE.GamePlay)
		{
			return;
		}
		
		
		if (isShieldActive)
		{
			_fShieldTimer -= Time.deltaTime;
			if (_fShieldTimer <= 0)
			{
				isShieldActive = false;
			}
		}
		
		
		// A press only casts when no joint exists, and a release only frees an existing one.
		if (Input.GetMouseButtonDown(0) && !isJointAvailable)
		{
            isGravityInJoint = false;
            DoRayCastForCollisionCheck ();	
		}
		else if (Input.GetMouseButtonUp(0) && isJointAvailable)
		{
			DestroyJoint ();
		}
		
	}

	void DrawLine ()
	{
		if (isJointAvailable)
		{
			_line.SetPosition(0, gameObject.transform.position);
			_line.SetPosition(1, obj_hitPoint.transform.position);
			
			_line.startWidth = 0.02f;
			_line.endWidth = 0.02f;
			
			_fLineSoundDelay -= Time.deltaTime;
			
		}
		else 
		{
			_line.SetPosition(0, gameObject.transform.position);
			_line.SetPosition(1, gameObject.transform.position);
			
			// With no joint both ends sit on the player and the width drops to zero, which hides
			// the line.
			_line.startWidth = 0f;
		}
		
		
		// Scrolls the texture on the shared material, so every renderer using that material
		// scrolls too.
		_line.sharedMaterial.mainTextureOffset -= new Vector2(Time.deltaTime * textureScrollSpeed, 0);
		
	}
	
	void CheckSoundForLine ()
	{
		SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Rope1 );
	}
	
	
	void DoRayCastForCollisionCheck ()
	{
        // Inverting the single bit gives a mask of every layer except layer 10.
        int layerMask = 1 << 10;
        layerMask = ~layerMask;


        RaycastHit2D hit = Physics2D.Raycast(transform.position, new Vector2(-1, 2), Mathf.Infinity, layerMask);
		

		if (hit.collider != null)
		{
			CheckSoundForLine ();
		    
			// The hit object must carry HitPointCreationObject; its _hitPosition, not the ray's
			// hit point, becomes the anchor.
			obj_hitPoint.transform.position = hit.collider.gameObject.GetComponent<HitPointCreationObject>()._hitPosition.position; 
			
			// After a reset, the cast places the player instead of scoring one point.
			if (isResetPlayerPos)
			{
				isResetPlayerPos = false;
				Vector3 pos = transform.position;
				pos.y  = obj_hitPoint.transform.position.y - 1.5f;
				transform.position = pos;
				
			}
			else
			{
				UIHandler.Instance.UpdateScore(1,false);
			}
			
			
			CreateJoint();
		}
	}

	
	
	//{ --- COLLISION CHECK STARTS --- }
	void OnCollisionEnter2D (Collision2D _col)
	{
		
		// Collisions are ignored outside gameplay and while the shield is active.
		if (StaticVariables.mGameState != e_GAME_STATE.GamePlay || isShieldActive)
			return;
		
		
		if (_col.gameObject.CompareTag("Enemy"))
		{
			SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.FirePass2);
			
			DestroyJoint ();
			
			UIHandler.Instance.CheckForResumePopUp ();
		}
	}
	
	void OnTriggerEnter2D (Collider2D _col)
	{
		if (StaticVariables.mGameState != e_GAME_STATE.GamePlay)
			return;
		
		if (_col.gameObject.name == "OuterCollier")
		{
			// The pickup root is the collider's grandparent, while the color changer's root is its
			// parent.
			PathManager.Instance.OnCollisionResetParticle(_col.transform.parent.parent);			
			UIHandler.Instance.UpdateScore(normalPointScore,false);
			// Outer hits pay 3, 4, 5, 6, 6 and so on, and restart the center streak at 5. Center
			// hits pay 5 up to 8 and leave the outer streak alone.
			normalPointScore ++;
			
			SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Hit);
			centerPointScore = 5;
			if (normalPointScore > 6)
			{
				normalPointScore = 6;
			}
			Instantiate(obj_WhiteParticles,gameObject.transform.position,Quaternion.identity);
			

		}
		else if (_col.gameObject.name == "InnerCollier")
		{
			PathManager.Instance.OnCollisionResetParticle(_col.transform.parent.parent);
			
			UIHandler.Instance.UpdateScore(centerPointScore,true);
			centerPointScore ++;
			
			SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.CenterHit);
			if (centerPointScore > 8)
			{
				centerPointScore = 8;
			}
			Instantiate(obj_GreenParticles,gameObject.transform.position,Quaternion.identity);
			
			
		}
		else if (_col.gameObject.name == "Collider_ColorChange")
		{
			PathManager.Instance.OnCollisionResetColorChanger(_col.transform.parent);
			
			UIHandler.Instance.changeColor();
			
			SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.FirePass1);
			
			Instantiate(obj_LineParticles,gameObject.transform.position,Quaternion.identity);
			
			UIHandler.Instance.UpdateScore(10,false);
		}
	}
	//{ --- COLLISION CHECK ENDS --- }
	
	
	
	public void SetSelectedCharacter ()
	{
		foreach (GameObject g in obj_Characters)
		{
			g.SetActive(false);
		}
		
		// iSelectedCharacter is one-based, so character 1 uses index 0 of both arrays.
		obj_Characters [StaticVariables.iSelectedCharacter - 1].SetActive (true);
		
		if (_glow.enabled)
		_glow.BlurSpreadInner = f_GlowVal [StaticVariables.iSelectedCharacter - 1];
		
	}
}
