/*
 * Animates sprite-sheet textures by shifting a material's UV offset, and swaps the meshes of an
 * enemy body split into top, middle and bottom parts. While unpaused, Update steps through frames
 * at m_delayBetweenFrames, and GoToFrame maps a 1-based frame number to a cell of a colCount by
 * rowCount grid. The ChangeMesh_ methods index one flat meshes array laid out by visual and
 * animation state, reading the parent enemy component found in Start or ResetSize. The remaining
 * public methods toggle child renderers, activation and rigidbodies by child path.
 */
using UnityEngine;

public class UvsAnimator : MonoBehaviour
{
	public enum animState { Idle, Shoot, Death, PreAttack, Run };
	
	public int totalFrame = 11;
	private int minFrame = 1;
	public float m_delayBetweenFrames = .06f;
	/// <summary>
	/// Holds the next frame Update will show. It starts at 2 and pause starts true, so nothing
	/// animates until Resume, and the first loop then begins at frame 2 while later loops begin at
	/// minFrame.
	/// </summary>
	private int index = 2;

	public int colCount;
	public int rowCount;
	public Mesh[] meshes;
	public Mesh[] legs;
	
	public bool changeUvAtStart;
	public int changeUvToFrame;
	
	private bool playOnce;
	
	private bool pause = true;

	//time that controls delay between frames
	private float animationTimer;
	//helper fields.
	private float frameWidth;
	private float frameHeight;
	private float offsetX;
	private float offsetY;
	//anim State
	private animState currentState;
	private EnemyStandard enemyScript;
	private BossEnemy bossScript;

	
	void Start()
	{
		//calculate frame width an height
		frameWidth = (1.0f / colCount);
		// The cell size must be set before GoToFrameAndStop below, which uses it; colCount 4 and
		// rowCount 3 give 0.25 by about 0.333.
		frameHeight = (1.0f / rowCount);
		
		if(changeUvAtStart)
		{
			GoToFrameAndStop(changeUvToFrame);
		}
		
		else if(transform.parent != null && transform.parent.GetComponent<EnemyStandard>() != null)
		{
				// enemyScript is only looked up when changeUvAtStart is off, so with it on the
				// ChangeMesh_ methods and ActivateBangFX see null unless ResetSize runs.
				// bossScript below is looked up either way.
				enemyScript = transform.parent.GetComponent<EnemyStandard>();
		}
		
		if(transform.parent != null && transform.parent.GetComponent<BossEnemy>() != null)
		{
				bossScript = transform.parent.GetComponent<BossEnemy>();
		}
		
	}
	
	//Added to reset frames between 2 seperate texture files (spritesheets)
	public void ResetSize()
	{
		//calculate frame width an height
		frameWidth = (1.0f / colCount);
		frameHeight = (1.0f / rowCount);
		
		if(GetComponent<Renderer>() != null)
		{
			// Recomputes the cell size after colCount or rowCount change for a new sheet and
			// applies the scale at once. The offset stays until the next GoToFrame.
			renderer.material.mainTextureScale = new Vector2(frameWidth, frameHeight);
		}
		enemyScript = transform.parent.GetComponent<EnemyChameleon>();
	}
	
	/// <summary>
	/// Each unpaused frame adds Time.deltaTime to the timer. When the delay is reached the timer is
	/// set to zero rather than reduced by the delay, so leftover time is dropped and at most one
	/// sprite frame advances per Update.
	/// </summary>
	void Update()
	{	
		//if pause. don't do anything, just comeback next frame
		if(pause) 
			return;
		
		//cumulatively add time.
		animationTimer = animationTimer += Time.deltaTime;
		
		//if passed the delay between frames
		if(animationTimer >= m_delayBetweenFrames)
		{
			//If we are at the last frame, start over
			if(index > totalFrame)
			{
				// Once index passes totalFrame it wraps to minFrame. With playOnce set, the
				// animation pauses here instead, without showing minFrame, so the next Resume
				// starts from it.
				index = minFrame;
				
				if(playOnce)
				{
					pause = true;
					return;
				}
			}
			
			//reset timer.
			animationTimer = 0;			
			
			//move to next frame
			GoToFrame(index,renderer);
			
			//increment frame
			index++;
			
		}
	}
	
	public void GoToFrameAndStop(int frame)
	{	
			GoToFrame(frame,renderer);
			Pause();
	}
	
	public void GoToFrameAndStop_Bottom(int frame)
	{	
			// The _Bottom, _Middle and _Top variants target the part renderer at a fixed child
			// path, and they also pause the shared Update loop.
			GoToFrame(frame, transform.FindChild("parent_bottom/bottom").renderer);
			Pause();
	}
	
	public void GoToFrameAndStop_Middle(int frame)
	{	
			GoToFrame(frame, transform.FindChild("parent_middle/middle").renderer);
			Pause();
	}
	
	public void GoToFrameAndStop_Top(int frame)
	{	
			GoToFrame(frame, transform.FindChild("parent_top/top").renderer);
			Pause();
	}
	
	/// <summary>
	/// Frames are 1-based, left to right then top to bottom. With 4 columns and 3 rows, frame 6
	/// gives column 6 % 4 = 2 and row (6 - 2) / 4 = 1, so offsetX is 0.25. The row then flips to 3
	/// - 1 - 1 = 1, so offsetY is about 0.333. colCount must be nonzero, because the integer modulo
	/// throws on zero.
	/// </summary>
	void GoToFrame(int frame, Renderer child)
	{
		float colIndex = (frame) % colCount;
		float rowIndex = 0;
		
		//deal with edge cases
		if(colIndex == 0) colIndex = colCount;
		rowIndex = (frame - colIndex) / colCount;
		colIndex--;
		
		//offset in x direction
		offsetX = (colIndex*frameWidth);
		
		//for some reason, traversing uv uv space has the y axis start from the bottom and go up instead of the top down
		//like the x axis. therefore we must subtract 1 from the total rowCount and then subtract the rowIndex
		rowIndex =(rowCount - rowIndex)-1;
		
		//offset in y direction
		offsetY = (rowIndex * frameHeight);
		
		//apply uv modifications to this sprite's material
		child.material.mainTextureScale = new Vector2(frameWidth,frameHeight);
		child.material.mainTextureOffset = new Vector2(offsetX,offsetY);
	}
	
	/// <summary>
	/// Gives every direct child of Legs the legs mesh at feetID and pauses the frame animation as a
	/// side effect. A Legs child must exist, which ChangeMesh_Bottom checks before calling.
	/// </summary>
	public void Setup_Leg(int feetID)
	{
		foreach (Transform child in transform.FindChild("Legs")) 
		{
			MeshFilter myFilter = null;
			
			myFilter = child.GetComponent<MeshFilter>();
			myFilter.mesh = legs[feetID];
		}
		Pause();
	}
	
	/// <summary>
	/// A value of 1 pauses the iTween animations on the parent boss and shakes the camera, and 0
	/// resumes them; any other value does nothing.
	/// </summary>
	public void PauseBoss(int pause)
	{
		if (pause == 1)
		{
			iTween.Pause(bossScript.gameObject);
			bossScript.ShakeCameraOnFootStomping();
		}
		else if (pause == 0)
		{
			iTween.Resume(bossScript.gameObject);
		}
	}
	
	public void ChangeArmorMesh(Mesh i_mesh)
	{
		MeshFilter myFilter = null;
		
		// Does nothing when the chest plate child is missing; ChangeHeadMesh follows the same rule
		// for the head piece.
		if (transform.FindChild("Armor/Chest/ChestPlate") != null)
		{
			myFilter = transform.FindChild("Armor/Chest/ChestPlate").transform.GetComponent<MeshFilter>();
			
			myFilter.mesh = i_mesh;
		}
	}
	
	public void ChangeHeadMesh(Mesh i_mesh)
	{
		MeshFilter myFilter = null;
		
		if (transform.FindChild("Armor/Head/HeadPiece") != null)
		{
			myFilter = transform.FindChild("Armor/Head/HeadPiece").transform.GetComponent<MeshFilter>();
			
			myFilter.mesh = i_mesh;
		}
	}
	
	public void ChangeMesh_Top(animState state)
	{
		MeshFilter myFilter = null;

		myFilter = transform.FindChild("parent_top/top").transform.GetComponent<MeshFilter>();
			
		// meshes is read in blocks of 15 per visual. Entries 0-4 are the top meshes for Idle,
		// PreAttack, Shoot, Death and Run, 5-9 the middle and 10-14 the bottom. Each visual adds
		// its block start, so Toad Shoot top is 2 + 60 = 62.
		int meshPart=0;
		
		switch (state)
		{
			case animState.Idle:
				meshPart = 0;
				break;
			case animState.PreAttack:
				meshPart = 1;
				break;
			case animState.Shoot:
				meshPart = 2;
				break;
			case animState.Death:
				meshPart = 3;
				break;
			case animState.Run:
				meshPart = 4;
				break;
		}
		
		// Without an FX child the base index is used directly; with an FX child but no
		// enemyScript, no mesh is assigned.
		if(transform.FindChild("FX") != null)
		{
			if(enemyScript != null)
			{
				//Generate Colors for Randomize
				if(enemyScript.visual == enumVisual.Randomize)
				{
					// Randomize is replaced by a concrete visual that is written back to the
					// enemy, so later middle and bottom calls use the same choice.
					int color = Random.Range(0,4);
			
			
					switch (color)
					{
						case 0:
							enemyScript.visual = enumVisual.Lizard;
							break;
						case 1:
							enemyScript.visual = enumVisual.Riflezard;
							break;
						case 2:
							enemyScript.visual = enumVisual.Snakezard;
							break;
						case 3:
							enemyScript.visual = enumVisual.Toad;
							break;
						case 4:
							enemyScript.visual = enumVisual.Vulture;
							break;
					}
				}
			
				switch (enemyScript.visual)
				{
					case enumVisual.Lizard:
						meshPart = meshPart+ 0;
						break;
					case enumVisual.Snakezard:
						meshPart = meshPart+ 15;
						break;
					case enumVisual.Vulture:
						meshPart = meshPart+ 30;
						break;
					case enumVisual.Riflezard:
						meshPart = meshPart+ 45;
						break;
					case enumVisual.Toad:
						meshPart = meshPart+ 60;
						break;
					case enumVisual.Barrel:
						meshPart = meshPart+ 75;
						break;
					// Visuals not listed here share the Snakezard block.
					default:
						meshPart = meshPart+ 15;
						break;
				}
			
				myFilter.mesh = meshes[meshPart];
			}
		}
		else
		{
			myFilter.mesh = meshes[meshPart];
		}
		
	}
	
	public void ChangeMesh_Middle(animState state)
	{
		MeshFilter myFilter = null;
		

		myFilter = transform.FindChild("parent_middle/middle").transform.GetComponent<MeshFilter>();
		
		int meshPart=0;
		
		switch (state)
		{
			case animState.Idle:
				meshPart = 5;
				break;
			case animState.PreAttack:
				meshPart = 6;
				break;
			case animState.Shoot:
				meshPart = 7;
				break;
			case animState.Death:
				meshPart = 8;
				break;
			case animState.Run:
				meshPart = 9;
				break;
		}
		
		if(transform.FindChild("FX") != null)
		{
			if(enemyScript != null)
			{
				//Generate Colors for Randomize
				if(enemyScript.visual == enumVisual.Randomize)
				{
					int color = Random.Range(0,4);
			
			
					switch (color)
					{
						case 0:
							enemyScript.visual = enumVisual.Lizard;
							break;
						case 1:
							enemyScript.visual = enumVisual.Riflezard;
							break;
						case 2:
							enemyScript.visual = enumVisual.Snakezard;
							break;
						case 3:
							enemyScript.visual = enumVisual.Toad;
							break;
						case 4:
							enemyScript.visual = enumVisual.Vulture;
							break;
					}
				}
			
				switch (enemyScript.visual)
				{
					case enumVisual.Lizard:
						meshPart = meshPart+ 0;
						break;
					case enumVisual.Snakezard:
						meshPart = meshPart+ 15;
						break;
					case enumVisual.Vulture:
						meshPart = meshPart+ 30;
						break;
					case enumVisual.Riflezard:
						meshPart = meshPart+ 45;
						break;
					case enumVisual.Toad:
						meshPart = meshPart+ 60;
						break;
					case enumVisual.Barrel:
						meshPart = meshPart+ 75;
					break;
					default:
						meshPart = meshPart+ 15;
						break;
				}
			
				myFilter.mesh = meshes[meshPart];
			}
		}
		else
		{
			myFilter.mesh = meshes[meshPart];
		}
		
	}
	
	public void ChangeMesh_Bottom(animState state)
	{
		MeshFilter myFilter = null;

		myFilter = transform.FindChild("parent_bottom/bottom").transform.GetComponent<MeshFilter>();
		
		int meshPart=0;
		// feetPart picks the legs mesh for Setup_Leg; Lizard, Barrel and unlisted visuals use
		// legs[0].
		int feetPart=0;
		
		switch (state)
		{
			case animState.Idle:
				meshPart = 10;
				break;
			case animState.PreAttack:
				meshPart = 11;
				break;
			case animState.Shoot:
				meshPart = 12;
				break;
			case animState.Death:
				meshPart = 13;
				break;
			case animState.Run:
				meshPart = 14;
				break;
		}
		
		if(transform.FindChild("FX") != null)
		{
			if(enemyScript != null)
			{
				//Generate Colors for Randomize
				if(enemyScript.visual == enumVisual.Randomize)
				{
					int color = Random.Range(0,4);
			
			
					switch (color)
					{
						case 0:
							enemyScript.visual = enumVisual.Lizard;
							break;
						case 1:
							enemyScript.visual = enumVisual.Riflezard;
							break;
						case 2:
							enemyScript.visual = enumVisual.Snakezard;
							break;
						case 3:
							enemyScript.visual = enumVisual.Toad;
							break;
						case 4:
							enemyScript.visual = enumVisual.Vulture;
							break;
					}
				}
			
				switch (enemyScript.visual)
				{
					case enumVisual.Lizard:
						meshPart = meshPart+ 0;
						feetPart = 0;
						break;
					case enumVisual.Snakezard:
						meshPart = meshPart+ 15;
						feetPart = 1;
						break;
					case enumVisual.Vulture:
						meshPart = meshPart+ 30;
						feetPart = 2;
						break;
					case enumVisual.Riflezard:
						meshPart = meshPart+ 45;
						feetPart = 3;
						break;
					case enumVisual.Toad:
						meshPart = meshPart+ 60;
						feetPart = 4;
						break;
					case enumVisual.Barrel:
						meshPart = meshPart+ 75;
						feetPart = 0;
						break;
					default:
						meshPart = meshPart+ 15;
						break;
				}
				
				if (transform.FindChild("Legs") != null)
				{
					Setup_Leg(feetPart);
				}
			}
			else
			{
				// With an FX child but no enemyScript, the bottom states map to entries 0-4, so
				// Death uses meshes[3].
				meshPart = meshPart - 10;
			}
		}
		
			myFilter.mesh = meshes[meshPart];
	}
	
	public void ChangeMesh_Vulture(Mesh i_mesh)
	{
		MeshFilter myFilter = null;
		
		// Falls back to this object's own MeshFilter when there is no bottom part.
		if (transform.FindChild("parent_bottom/bottom") == null)
		{
			myFilter = transform.GetComponent<MeshFilter>();
			
			myFilter.mesh = i_mesh;
		}
		else
		{
			myFilter = transform.FindChild("parent_bottom/bottom").transform.GetComponent<MeshFilter>();
			
			myFilter.mesh = i_mesh;
		}
	}
	
	public void ChangeTexture_Vulture(int i_frame)
	{
		GoToFrameAndStop(i_frame);
	}
	
	public void ChangeTexture_FX(string i_frame)
	{
		// The argument packs a frame number and a child path separated by ';', so "5;SomeChild"
		// shows frame 5 on that child. Unlike GoToFrameAndStop, it leaves the pause state
		// unchanged. A non-numeric first part makes int.Parse throw.
		string[] splitedName = i_frame.Split(';');
		
		GoToFrame(int.Parse(splitedName[0]), transform.FindChild(splitedName[1]).renderer);
	}
	
	public void ShowObject(string childName)
	{
		// An empty name targets this object's own renderer; HideObject uses the same rule.
		if(childName == string.Empty)
		{
			renderer.enabled = true;
		}
		else
		{
			transform.FindChild(childName).renderer.enabled = true;
		}
	}
	
	public void HideObject(string childName)
	{
		if(childName == string.Empty)
		{
			renderer.enabled = false;
		}
		else
		{
			transform.FindChild(childName).renderer.enabled = false;
		}
	}
	
	public void Visible(int visible)
	{
		// Any positive value shows the renderer, and zero or negative hides it; VisibleAllChilds
		// applies this to direct children that have a renderer.
		renderer.enabled = visible > 0;
	}
	
	public void Activate(string child)
	{
		transform.FindChild(child).gameObject.SetActiveRecursively(true);
	}
	
	public void DesactivateTNT(string child)
	{
		transform.FindChild(child).gameObject.SetActiveRecursively(false);
	}
	
	public void ActivateBangFX()
	{
		if(transform.FindChild("FX") != null)
		{
			if(enemyScript != null)
			{
				// The effect child is named after the enemy's visual, such as FX/Toad; without an
				// enemyScript, FX/Boss is used.
				transform.FindChild("FX/" + enemyScript.visual.ToString()).gameObject.SetActiveRecursively(true);
			}
			else
			{
				transform.FindChild("FX/Boss").gameObject.SetActiveRecursively(true);
			}
		}
	}
	
	public void Desactivate(string child)
	{
		// An empty name deactivates this whole object. A named child is deactivated only when an
		// FX or splashStart child exists.
		if(child == string.Empty)
		{
			gameObject.SetActiveRecursively(false);	
		}
		else if(transform.FindChild("FX") != null || transform.FindChild("splashStart") != null)
		{
			transform.FindChild(child).gameObject.SetActiveRecursively(false);
		}			
	}
	
	public void DesactivateTransform()
	{
		gameObject.active = false;
	}
	
	public void VisibleAllChilds(int visible)
	{
		bool show = visible > 0;
		
		foreach (Transform child in transform) 
		{
			if (child.renderer != null)
			{
				child.renderer.enabled = show;
			}
		}
	}
	
	public void Fall(string name)
	{
		// Lets physics drop the Bang body under the named child. ReplaceBangFX undoes this for the
		// Bang_1A and Bang_1B bodies, making them kinematic and zeroing their local position and
		// rotation.
		transform.FindChild(name+"/Bang").rigidbody.useGravity = true;
		transform.FindChild(name+"/Bang").rigidbody.isKinematic = false;
	}
	
	public void UseGravity(string name)
	{
		GameObject childTobeFixed = transform.FindChild(name).gameObject;
		
		// Adds a Rigidbody and a BoxCollider only when missing, so repeated calls do not stack
		// components.
		if(childTobeFixed.GetComponent<Rigidbody>() == null)
		{
			childTobeFixed.AddComponent<Rigidbody>();
		}
		
		if(childTobeFixed.GetComponent<BoxCollider>() == null)
		{
			childTobeFixed.AddComponent<BoxCollider>();
		}
		
		childTobeFixed.rigidbody.useGravity = true;
		childTobeFixed.rigidbody.isKinematic = false;
	}
	
	public void ReplaceBangFX()
	{
		Transform bang = transform.FindChild("FX/Bang_1A/Bang").transform;
		Transform bangtwo = transform.FindChild("FX/Bang_1B/Bang").transform;
		
		bang.rigidbody.useGravity = false;
		bangtwo.rigidbody.useGravity = false;
		bang.rigidbody.isKinematic = true;
		bangtwo.rigidbody.isKinematic = true;
		
		bang.localPosition = Vector3.zero;
		bangtwo.localPosition = Vector3.zero;
		bang.localRotation = Quaternion.identity;
		bangtwo.localRotation = Quaternion.identity;
	}

	public void Pause()
	{
		pause = true;	
	}
	
	public void Resume()
	{
		pause = false;
	}
}
