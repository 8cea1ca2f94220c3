/*
 * Shows tutorial panels one at a time, driven by the shared LoopHandler.howToTextsNeededList,
 * where 0, 1 and 2 are the values the code tests. Awake scales every panel to the screen's aspect
 * ratio and fills the first panel's text meshes. Init activates the first entry marked 1. Clear
 * marks that entry 2, saves it to PlayerPrefs and hides it, then reports whether any entry is
 * still 0 or 1, turning the how-to feature off when none is.
 */
using UnityEngine;

[System.Serializable]
public class HowToPlayManager : MonoBehaviour {
	
	[HideInInspector]
	public int	currentHowToID 	=	-1;
	
	public	Transform[] howToTransformList;
	public	MeshRenderer[] bgRendererList;
    public	MeshRenderer element01Renderer;
    public	MeshRenderer element02Renderer;
    public	MeshRenderer element03Renderer;
    public	MeshRenderer element04Renderer;
    public	MeshRenderer element05Renderer;
    public	MeshRenderer element06Renderer;
    public	MeshRenderer element07Renderer;
    public	MeshRenderer element08Renderer;
    public	MeshRenderer element09Renderer;
    public	MeshRenderer element10Renderer;
    public	MeshRenderer element11Renderer;
    public	MeshRenderer element12Renderer;
    public	MeshRenderer element13Renderer;
    public	MeshRenderer element14Renderer;
 
    public		void Awake ()
    {
		float arScale =  LoopHandler.yHeight / LoopHandler.xWidth;
		// A height/width ratio of 0.6666667 gives scale 1. For example, 0.75 gives 1.125, and the
		// SCREEN_AR_4_3 factor below turns that into 1.0125.
		float scale = arScale / 0.6666667f;
		
 		float widerHeightDiff = 1;
		
		// Any deviceScreenAR not listed keeps the factor 1.
		if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_3_2)
			widerHeightDiff = 1;
		else if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3)
			widerHeightDiff = 0.9f;
		else if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_10)
			widerHeightDiff = 0.97f;
		else if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3)
			widerHeightDiff = 0.95f;
		else if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3_B)
			widerHeightDiff = 0.945f;
		else if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_9)
			widerHeightDiff = 0.935f;
		
		scale	*=	widerHeightDiff;
 
		foreach (Transform currentHowToTransform in this.howToTransformList)
			currentHowToTransform.localScale = new Vector3(1*scale, 1*scale, 1*scale);
 
		Component[] childList = null;
		TextMesh textMesh = null;
		
		if (this.howToTransformList[0] != null)
		{
			// The true argument includes inactive descendants, and the result also contains the
			// panel's own Transform. Children are matched by exact GameObject name.
			childList = this.howToTransformList[0].GetComponentsInChildren(typeof(Transform), true);
			foreach (Transform child in childList)
			{
	
				if (child.gameObject.name == "Text_01")
				{
					textMesh = (TextMesh)child.GetComponent(typeof(TextMesh));
					textMesh.text = "Controls";
					// Text_01 gets 1.2 times its scene scale, on top of the panel scaling above.
					child.localScale = child.localScale*1.2f;
				}
				else if (child.gameObject.name == "Text_02")
				{
					textMesh = (TextMesh)child.GetComponent(typeof(TextMesh));
					textMesh.text = "";
				}
				else if (child.gameObject.name == "Text_03")
				{
					textMesh = (TextMesh)child.GetComponent(typeof(TextMesh));
					textMesh.text = "left-arrow: Move Left";
				}
				else if (child.gameObject.name == "Text_04")
				{
					textMesh = (TextMesh)child.GetComponent(typeof(TextMesh));
					textMesh.text = "right-arrow: Move Right";
				}
				else if (child.gameObject.name == "Text_05")
				{
					textMesh = (TextMesh)child.GetComponent(typeof(TextMesh));
					textMesh.text = "up-arrow: Jump";
				}
				else if (child.gameObject.name == "Text_06")
				{
					textMesh = (TextMesh)child.GetComponent(typeof(TextMesh));
					textMesh.text = "left-click: Attack";
				}
				else if (child.gameObject.name == "Text_07")
				{
					textMesh = (TextMesh)child.GetComponent(typeof(TextMesh));
					textMesh.text = "";
				}
				
			}			
		}
    }
	
	
	public	void LoadInGameAssets ()
    {
		int counter = 0;
		
		//Check if there's any How To Play needed to be shown
		bool needHowToes = false;
		for (counter=0;counter<LoopHandler.howToTextsNeededList.Length;counter++)
		{
			if (LoopHandler.howToTextsNeededList[counter] == 0)
			{
				needHowToes = true;
				break;
			}
		}
		if (LoopHandler.enableHowToPlay == 1)
		{
			if (needHowToes)
			{
				
			}
		}
	}
	
	
	public	void UnloadInGameAssets ()
    {
		if (LoopHandler.enableHowToPlay == 1)
		{
		}
	}
	
	
	public	void Init()
    {
		
		//Check the next How To Play needed to be shown
		for (int counter=0; counter<LoopHandler.howToTextsNeededList.Length; counter++)
		{
			// Entries are indexed in step with howToTransformList. If no entry is 1, nothing is
			// activated and currentHowToID keeps its value.
			if (LoopHandler.howToTextsNeededList[counter] == 1)
			{
				this.howToTransformList[counter].gameObject.SetActive(true);
				this.currentHowToID = counter;
				break;
			}
		}
	}
	
	public	bool Clear ()
    {
		
		//Check the current How To Play showing and deactivate it
		if (this.currentHowToID != -1 && LoopHandler.howToTextsNeededList[this.currentHowToID] == 1)
		{
			// 2 marks the panel as seen, so later Init calls skip it and the check below stops
			// counting it as pending.
			LoopHandler.howToTextsNeededList[this.currentHowToID] = 2;
			
			//Save the how to play info in the PlayerPrefs hash
			PlayerPrefs.SetInt("howTo" +this.currentHowToID+ "-show", LoopHandler.howToTextsNeededList[this.currentHowToID]);
			this.howToTransformList[this.currentHowToID].gameObject.SetActive(false);
			this.currentHowToID = -1;	
		}
		
		//Check if all how-to-play has been shown
		bool finish = true;
		for (int counter=0; counter<LoopHandler.howToTextsNeededList.Length; counter++)
		{
			// A 1 means another panel is due, so needHowToPlayPause is raised and the scan stops.
			// A 0 only blocks finishing, and the scan goes on. An empty list therefore finishes.
			if (LoopHandler.howToTextsNeededList[counter] == 1)
			{
				finish = false;
				LoopHandler.needHowToPlayPause = true;
				break;
			}
			else if (LoopHandler.howToTextsNeededList[counter] == 0)
				finish = false;
			
		}
		
		//If there's no pending how to shows disable the flag
		if (finish)
		{
			//How to texts turned off
			LoopHandler.enableHowToPlay = 0;
			
			//Save the how to play info in the PlayerPrefs hash
			PlayerPrefs.SetInt("howToOn", LoopHandler.enableHowToPlay);
		}

		return finish;
	}
	
}
