/*
 * Drives one level block's per-frame detail visibility, lights, lightmaps and random pits. Init
 * must run first: it caches the Transform, every child Renderer and each pit's colliders, which
 * all the other methods read. Update spends unpaused time on a timer and, roughly every two
 * seconds, shows or hides detail renderers by distance to playerTransform, but never touches
 * ENV_BASIC-tagged ones. EnablePits picks which pit meshes, water renderers and pit colliders are
 * on, using blockType to choose the layout. The remaining methods toggle lights or effect objects
 * and set lightmap indices on the cached renderers.
 */
using UnityEngine;

public class BlockHandler : MonoBehaviour {

	/// <summary>
	/// EnablePits compares this with StageHandler block constants; a value matching none of them
	/// leaves every pit untouched.
	/// </summary>
	public int blockType = -1;
	
	[HideInInspector]
	public int blockDir = -1;
	
	[HideInInspector]
	public bool recycle = false;
	
	[HideInInspector]
	public float distTimer = 2.0f;
	
	/// <summary>
	/// Filled by Init with every Renderer under the block, inactive ones and the block's own
	/// included; Update, EnableBlockDetails, EnableLightsFx and SetLightmapIndex iterate it.
	/// </summary>
	private Component[] objectsRendererList;
	
	/// <summary>
	/// Colliders under pitsRendererList[N-1] for list number N; Init fills a list only when
	/// pitsRendererList has that many entries, so higher lists stay null on smaller blocks.
	/// </summary>
	private Component[] pitsColliderList01;
	private Component[] pitsColliderList02;
	private Component[] pitsColliderList03;
	private Component[] pitsColliderList04;
	private Component[] pitsColliderList05;
	private Component[] pitsColliderList06;
	private Component[] pitsColliderList07;
	private Component[] pitsColliderList08;
	
	/// <summary>
	/// Set in the inspector, and order matters: slots 0 to 2 pair with water01 to water03, and the
	/// 01B/03B layout reads eight slots as two groups of four.
	/// </summary>
	public MeshRenderer[] pitsRendererList;
	
	public Renderer water01Renderer;
	public Renderer water02Renderer;
	public Renderer water03Renderer;
	
	public Transform blockTransform;
	public MeshRenderer blockRenderer;
	
	[HideInInspector]
	public Transform playerTransform;

	public void Init () {
		blockTransform = (Transform) GetComponent(typeof(Transform));
		// blockRenderer is replaced only when this GameObject has a Renderer; otherwise the
		// inspector value stays.
		if ((Renderer) GetComponent(typeof(Renderer)) != null) blockRenderer = (MeshRenderer) GetComponent(typeof(Renderer));
		// includeInactive is true, so renderers under disabled children are cached as well and can
		// be switched on later.
		objectsRendererList = blockTransform.GetComponentsInChildren(typeof(Renderer), true);
		// Each length guard keeps the index inside the array; collider search includes inactive
		// objects and the pit object itself.
		if (pitsRendererList.Length >= 1) pitsColliderList01 = pitsRendererList[0].GetComponentsInChildren(typeof(Collider), true);
		if (pitsRendererList.Length >= 2) pitsColliderList02 = pitsRendererList[1].GetComponentsInChildren(typeof(Collider), true);
		if (pitsRendererList.Length >= 3) pitsColliderList03 = pitsRendererList[2].GetComponentsInChildren(typeof(Collider), true);
		if (pitsRendererList.Length >= 4) pitsColliderList04 = pitsRendererList[3].GetComponentsInChildren(typeof(Collider), true);
		if (pitsRendererList.Length >= 5) pitsColliderList05 = pitsRendererList[4].GetComponentsInChildren(typeof(Collider), true);
		if (pitsRendererList.Length >= 6) pitsColliderList06 = pitsRendererList[5].GetComponentsInChildren(typeof(Collider), true);
		if (pitsRendererList.Length >= 7) pitsColliderList07 = pitsRendererList[6].GetComponentsInChildren(typeof(Collider), true);
		if (pitsRendererList.Length >= 8) pitsColliderList08 = pitsRendererList[7].GetComponentsInChildren(typeof(Collider), true);
	}

	public void Update () {
	
		// Returning before the timer advances means no time accrues and no check runs while
		// paused.
		if (LoopHandler.gameInPause == true) return;
		
		var dt = Time.deltaTime;
		// Caps one frame's contribution at 0.0625 s, so a 0.5 s hitch advances the timer by only
		// 0.0625 instead of triggering a check early.
		if (dt > 0.0625f) dt = 0.0625f;
		distTimer += dt;
		
		if (distTimer < 2.0f) return;
		// The timer is not reset here, so the check fires on the first frame after playerTransform
		// is assigned.
		if (playerTransform == null) return;
			
		distTimer = 0;
				
		var dist = Vector3.Distance(playerTransform.position, blockTransform.position);
	
		// Three bands: under 50 units layer-4 renderers may also appear, 50 to under 180 only
		// other layers are shown, and 180 or more hides everything but ENV_BASIC.
		if (dist < 180) {
			foreach (Renderer renderer in objectsRendererList) {
				// Layer 4 is Unity's built-in Water layer; those renderers are only enabled inside
				// the 50-unit band below.
				if (renderer.enabled == false && renderer.gameObject.layer != 4 && renderer.CompareTag(StageHandler.ENV_BASIC) == false) renderer.enabled = true; 
				if (dist < 50 && renderer.enabled == false && renderer.gameObject.layer == 4 && renderer.CompareTag(StageHandler.ENV_BASIC) == false) {
					// In STAGE_02 a lava-tagged renderer is shown only when its pit mesh is hidden
					// and its name matches that pit, e.g. pitsRendererList[1] disabled and name
					// LAVA_PRO_02; untagged layer-4 renderers are shown in any stage.
					if (StageHandler.actualEnv == StageHandler.STAGE_02_STATE && renderer.CompareTag(StageHandler.LAVA)) {
						if (pitsRendererList[0] != null && pitsRendererList[0].enabled == false && renderer.gameObject.name == StageHandler.LAVA_PRO_01) renderer.enabled = true;
						else if (pitsRendererList[1] != null && pitsRendererList[1].enabled == false && renderer.gameObject.name == StageHandler.LAVA_PRO_02) renderer.enabled = true;
						else if (pitsRendererList[2] != null && pitsRendererList[2].enabled == false && renderer.gameObject.name == StageHandler.LAVA_PRO_03) renderer.enabled = true;
					}
					else if (StageHandler.actualEnv == StageHandler.STAGE_02_STATE && renderer.CompareTag(StageHandler.LAVA) == false) renderer.enabled = true;
					else if (StageHandler.actualEnv != StageHandler.STAGE_02_STATE && renderer.CompareTag(StageHandler.LAVA) == false) renderer.enabled = true;
				}
			}
		} 
		else {
			// Layer-4 renderers are hidden here too, so they reappear only after the player comes
			// back within 50.
			foreach (Renderer renderer in objectsRendererList) {
				if (renderer.enabled == true && renderer.CompareTag(StageHandler.ENV_BASIC) == false) renderer.enabled = false;
			}
		}
	}

	/// <summary>
	/// Ignores distance, so the next timed Update check can undo what this sets.
	/// </summary>
	public void EnableBlockDetails (bool enable) {
		foreach (Renderer renderer in objectsRendererList) {
			if (renderer.CompareTag(StageHandler.ENV_BASIC) == false) renderer.enabled = enable;
		}
	}

	public void EnableLightSources (bool enable) {
		// Looked up on every call rather than cached; lights tagged LIGHT_FX_2 are left as they
		// are.
		var lights = blockTransform.GetComponentsInChildren(typeof(Light), true);
		foreach (Light light in lights) {
			if (light.CompareTag(StageHandler.LIGHT_FX_2) == false) light.enabled = enable;
		}
	}

	/// <summary>
	/// Switches whole GameObjects of LIGHT_FX renderers, not just the renderer, so their children
	/// follow.
	/// </summary>
	public void EnableLightsFx (bool enable) {
		foreach (Renderer renderer in objectsRendererList) {
			if (renderer.CompareTag(StageHandler.LIGHT_FX) == true) {
				if (enable == true) {
					// Quality 2 or more activates all of them; quality 1 activates each with a
					// 1-in-2 chance, since integer Random.Range(0, 2) yields 0 or 1; lower quality
					// activates none, while disabling always deactivates all.
					if (LoopHandler.gameGfxQuality >= 2) renderer.gameObject.SetActive(enable);
					else if (LoopHandler.gameGfxQuality == 1 && Random.Range(0, 2) == 1) renderer.gameObject.SetActive(enable);
				}
				else renderer.gameObject.SetActive(enable);
			} 
		}
	}
	public void EnablePits () {
		Collider pitCollider = null;
		int roll;
		// These types decide each pit independently; 01B/03B choose exactly one pit per group of
		// four.
		if (blockType == StageHandler.STAGE_BLOCK_01A || blockType == StageHandler.STAGE_BLOCK_03A || blockType == StageHandler.STAGE_BLOCK_02) {
			foreach (MeshRenderer pitRenderer in pitsRendererList) {
				// Integer Random.Range excludes the maximum, so roll is 0 to 100; 0 never opens a
				// pit, giving PIT_PROB out of 101, e.g. 30 gives 30/101, about 29.7%.
				roll = Random.Range(0, 101);
				if (roll > 0 && roll <= LevelsConfigurator.PIT_PROB) {
					// Opening a pit hides its mesh and turns on its water renderer and both
					// colliders; only slots 0 to 2 have water and colliders, others just toggle
					// the mesh.
					pitRenderer.enabled = false;
					// The toggles need exactly two colliders under the pit; any other count leaves
					// water and colliders as they were.
					if (pitRenderer == pitsRendererList[0] && pitsColliderList01.Length == 2) {
						if (water01Renderer != null) water01Renderer.enabled = true;
						pitCollider = (Collider) pitsColliderList01[0];
						pitCollider.enabled = true;
						pitCollider = (Collider) pitsColliderList01[1];
						pitCollider.enabled = true;
					}
					else if (pitRenderer == pitsRendererList[1] && pitsColliderList02.Length == 2) {
						if (water02Renderer != null) water02Renderer.enabled = true;
						pitCollider = (Collider) pitsColliderList02[0];
						pitCollider.enabled = true;
						pitCollider = (Collider) pitsColliderList02[1];
						pitCollider.enabled = true;
					}
					else if (pitRenderer == pitsRendererList[2] && pitsColliderList03.Length == 2) {
						if (water03Renderer != null) water03Renderer.enabled = true;
						pitCollider = (Collider) pitsColliderList03[0];
						pitCollider.enabled = true;
						pitCollider = (Collider) pitsColliderList03[1];
						pitCollider.enabled = true;
					}
				}
				else {
					// A closed pit restores the mesh and turns its water and colliders off,
					// undoing an earlier open result when called again.
					pitRenderer.enabled = true;
					if (pitRenderer == pitsRendererList[0] && pitsColliderList01.Length == 2) {
						if (water01Renderer != null) water01Renderer.enabled = false;
						pitCollider = (Collider) pitsColliderList01[0];
						pitCollider.enabled = false;
						pitCollider = (Collider) pitsColliderList01[1];
						pitCollider.enabled = false;
					}
					else if (pitRenderer == pitsRendererList[1] && pitsColliderList02.Length == 2) {
						if (water02Renderer != null) water02Renderer.enabled = false;
						pitCollider = (Collider) pitsColliderList02[0];
						pitCollider.enabled = false;
						pitCollider = (Collider) pitsColliderList02[1];
						pitCollider.enabled = false;
					}
					else if (pitRenderer == pitsRendererList[2] && pitsColliderList03.Length == 2) {
						if (water03Renderer != null) water03Renderer.enabled = false;
						pitCollider = (Collider) pitsColliderList03[0];
						pitCollider.enabled = false;
						pitCollider = (Collider) pitsColliderList03[1];
						pitCollider.enabled = false;
					}
				}
			}
		}
		else if (blockType == StageHandler.STAGE_BLOCK_01B || blockType == StageHandler.STAGE_BLOCK_03B) {	
			// Gives 1 to 100, split into four bands of 25 that each pick one of slots 0 to 3.
			roll = Random.Range(1, 101);
			// For levels up to 9 the roll becomes 25 or 100, so only slot 0 or slot 3 is chosen,
			// each with a 1-in-2 chance.
			if (StageHandler.currentLevel <= 9) {
				if (Random.Range(0, 2) == 0) roll = 25; else roll = 100;
			}
			
			// The chosen slot's mesh and colliders are enabled and the other three slots' are
			// disabled; slot 0 needs four colliders, slots 1 to 3 at least two.
			if (roll <= 25) {				
				pitsRendererList[0].enabled = true;
				pitsRendererList[1].enabled = false;
				pitsRendererList[2].enabled = false;
				pitsRendererList[3].enabled = false;
				pitCollider = (Collider) pitsColliderList01[0];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList01[1];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList01[2];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList01[3];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList02[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList02[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList03[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList03[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList04[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList04[1];
				pitCollider.enabled = false;
			}
			else if (roll > 25 && roll <= 50) {				
				pitsRendererList[0].enabled = false;
				pitsRendererList[1].enabled = true;
				pitsRendererList[2].enabled = false;
				pitsRendererList[3].enabled = false;
				pitCollider = (Collider) pitsColliderList01[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList01[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList01[2];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList01[3];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList02[0];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList02[1];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList03[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList03[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList04[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList04[1];
				pitCollider.enabled = false;
			}
			else if (roll > 50 && roll <= 75) {				
				pitsRendererList[0].enabled = false;
				pitsRendererList[1].enabled = false;
				pitsRendererList[2].enabled = true;
				pitsRendererList[3].enabled = false;
				pitCollider = (Collider) pitsColliderList01[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList01[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList01[2];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList01[3];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList02[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList02[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList03[0];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList03[1];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList04[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList04[1];
				pitCollider.enabled = false;
			}
			else if (roll > 75 && roll <= 100) {				
				pitsRendererList[0].enabled = false;
				pitsRendererList[1].enabled = false;
				pitsRendererList[2].enabled = false;
				pitsRendererList[3].enabled = true;
				pitCollider = (Collider) pitsColliderList01[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList01[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList01[2];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList01[3];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList02[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList02[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList03[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList03[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList04[0];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList04[1];
				pitCollider.enabled = true;
			}
			
			// A second independent roll does the same for slots 4 to 7, with slot 4 needing four
			// colliders.
			roll = Random.Range(1, 101);
			if (StageHandler.currentLevel <= 9) {
				if (Random.Range(0, 2) == 0) roll = 25; else roll = 100;
			}
			
			if (roll <= 25) {				
				pitsRendererList[4].enabled = true;
				pitsRendererList[5].enabled = false;
				pitsRendererList[6].enabled = false;
				pitsRendererList[7].enabled = false;
				pitCollider = (Collider) pitsColliderList05[0];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList05[1];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList05[2];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList05[3];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList06[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList06[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList07[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList07[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList08[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList08[1];
				pitCollider.enabled = false;
			}
			else if (roll > 25 && roll <= 50) {				
				pitsRendererList[4].enabled = false;
				pitsRendererList[5].enabled = true;
				pitsRendererList[6].enabled = false;
				pitsRendererList[7].enabled = false;
				pitCollider = (Collider) pitsColliderList05[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList05[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList05[2];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList05[3];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList06[0];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList06[1];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList07[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList07[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList08[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList08[1];
				pitCollider.enabled = false;
			}
			else if (roll > 50 && roll <= 75) {				
				pitsRendererList[4].enabled = false;
				pitsRendererList[5].enabled = false;
				pitsRendererList[6].enabled = true;
				pitsRendererList[7].enabled = false;
				pitCollider = (Collider) pitsColliderList05[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList05[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList05[2];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList05[3];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList06[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList06[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList07[0];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList07[1];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList08[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList08[1];
				pitCollider.enabled = false;
			}
			else if (roll > 75 && roll <= 100) {				
				pitsRendererList[4].enabled = false;
				pitsRendererList[5].enabled = false;
				pitsRendererList[6].enabled = false;
				pitsRendererList[7].enabled = true;
				pitCollider = (Collider) pitsColliderList05[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList05[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList05[2];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList05[3];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList06[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList06[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList07[0];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList07[1];
				pitCollider.enabled = false;
				pitCollider = (Collider) pitsColliderList08[0];
				pitCollider.enabled = true;
				pitCollider = (Collider) pitsColliderList08[1];
				pitCollider.enabled = true;
			}
		}
	}

	public void SetLightmapIndex (int index) {
		// Applies to every cached renderer, hidden ones included, through the first Renderer on
		// each renderer's GameObject.
		foreach (Renderer child in objectsRendererList) ((Renderer) child.GetComponent(typeof(Renderer))).lightmapIndex = index;
	}

	public void SetLightmapIndexByName (string name, int index) {
	 	// Matches names exactly across all descendants and the block itself; every duplicate match
	 	// and all renderers beneath it get the index, and no match changes nothing.
	 	var childsList = blockTransform.GetComponentsInChildren(typeof(Transform), true);
		foreach (Transform child in childsList) {
			if (child.gameObject.name == name) {
				var renderersList =	child.GetComponentsInChildren(typeof(Renderer), true);
				foreach (Renderer renderer in renderersList) ((Renderer) renderer.GetComponent(typeof(Renderer))).lightmapIndex = index;
			}
		}
	}
}
