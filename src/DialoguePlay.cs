/*
 * Shows its dialogue object and pauses the game through TimeScale when SetPlayDialogue is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialoguePlay : MonoBehaviour 
{
	public RectTransform DialogueTF;
	public Text dialogueText;
	UiMgr.DialogueOfRole[] dialogueStr;
	
	void Start () 
	{
	
	
	}
	
	public void SetPlayDialogue(UiMgr.DialogueEnum diaEnum)
	{
		gameObject.SetActive (true);
		TimeScale.SetPause (true);
	}

	void Update () 
	{
	}
}
