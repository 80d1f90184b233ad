/*
 * Shows a letter icon only while a new letter exists. On click it opens the first new letter in
 * letterOpen order, then refreshes the icon.
 */
using UnityEngine;

using DG.Tweening;

public class insideViewObserver : UniqueObject<insideViewObserver> {
	
	public UnityEngine.UI.Button refLetterIcon;
	public UnityEngine.UI.Image refLetterIconImage;
	
	protected override void OnAwake(){
		
	}
	// Use this for initialization
	void Start () {
		refLetterIconImage.gameObject.AddComponent<smoothScale> ();
		refLetterIcon.GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (OnClick);
		ShowOrHide ();
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void ShowLetterIcon(){
		for (int i = 0; i < bookManager.LETTERMAX; i++) {
			if (bookManager.instance.isNew [bookManager.instance.CategoryIndexToBookIndex (bookManager.CATEGORY.LETTER, i)] == true) {
				refLetterIcon.gameObject.SetActive (true);
				return;
			}
		}
	}
	public void HideLetterIcon(){
		refLetterIcon.gameObject.SetActive (false);
	}
	private void OnClick(){
		for (int i = 0; i < bookManager.LETTERMAX; i++) {
            // letterOpen IDs are one-based, hence the -1 to get the letter index.
            if (bookManager.instance.isNew[bookManager.instance.CategoryIndexToBookIndex(bookManager.CATEGORY.LETTER, bookManager.instance.letterOpen.param[i].ID - 1)] == true) {
				bookManager.instance.OpenBookProfile(bookManager.CATEGORY.LETTER, bookManager.instance.letterOpen.param[i].ID - 1, false);
				SoundManager.instance.PlaySE (SoundData.SE.BUTTON_OK);
				ShowOrHide ();
				break;
			}
		}
	}
	/// <summary>
	/// Hides first, so the icon stays hidden unless a new letter is found.
	/// </summary>
	public void ShowOrHide(){
		HideLetterIcon ();
		if(bookManager.instance.hasNewLetter()) {
			ShowLetterIcon();
		}
	}
}
