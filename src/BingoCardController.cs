/*
 * Builds a 5x5 grid of NGUI buttons under the child "Table", one per card number, and removes them
 * again. Each button's click asks bingoController whether its number is reached and toggles its
 * mark, then picks a sprite from those answers. Setup fills the table and CleanUp destroys its
 * children.
 */
using UnityEngine;

public class BingoCardController : MonoBehaviour {
	public BingoGameController bingoController;
	public GameObject buttonPrefab;

	public void Setup(int[,] numbers){
		UITable uiTable = transform.FindChild ("Table").GetComponent<UITable>();

		int width = GetComponent<UIWidget> ().width;
		int height = GetComponent<UIWidget> ().height;

		for (int x = 0; x < 5; x++){
			for (int y = 0; y < 5; y++){

				GameObject ballButton = NGUITools.AddChild(uiTable.gameObject,buttonPrefab);

				ballButton.transform.localPosition = Vector3.zero;
				ballButton.transform.localScale = Vector3.one;

				ballButton.GetComponent<UIWidget>().width = width/5;
				ballButton.GetComponent<UIWidget>().height = height/5;

				UIButton button = ballButton.GetComponent<UIButton>();
				UILabel label = button.transform.FindChild("Label").GetComponent<UILabel>();
				// The outer loop is x and the cell is numbers[y,x], so buttons are added one
				// column at a time.
				label.text = numbers[y,x].ToString();

				// The size set above, for example 500/5 = 100, is captured so the click handler
				// can write it back after changing the sprite.
				int wButton = button.GetComponent<UIWidget>().width;
				int hButton = button.GetComponent<UIWidget>().height;

				// The centre cell (2,2) shows "*", is disabled and gets no click handler.
				if (x==2 && y==2){
					label.text = "*";
					button.isEnabled = false;
					button.normalSprite = "aa2";
				}
				else{
					button.onClick.Add (new EventDelegate(()=>{
						if (SoundManager.Instance != null){
							SoundManager.Instance.PlayClickSound();
						}

						// CheckNumber runs before ToggleNumber. A reached number disables the
						// button. Otherwise the sprite follows the toggled mark.
						bool isNumberReached = bingoController.CheckNumber(int.Parse (label.text));
						bool wasMarked = bingoController.ToggleNumber(int.Parse (label.text));
						if (isNumberReached){
							button.isEnabled = false;
							button.normalSprite = "aa2";

						}
						else if (wasMarked){
							button.normalSprite = "aa1";

						}
						else{
							button.normalSprite = "aa2";
						}

						button.GetComponent<UIWidget>().width = wButton;
						button.GetComponent<UIWidget>().height = hButton;
					}));
				}
			}
		}

		uiTable.Reposition ();

	}



	public void CleanUp(){

		UITable uiTable = transform.FindChild ("Table").GetComponent<UITable>();
		uiTable.GetChildList ().Clear ();

		// The children are collected into a list first and then destroyed.
		System.Collections.Generic.List<GameObject> uiTableChildren = new System.Collections.Generic.List<GameObject>();
		foreach (Transform uiTableChild in uiTable.transform) {
			uiTableChildren.Add (uiTableChild.gameObject);
		}
		
		uiTableChildren.ForEach (c => Destroy (c));
	}
}
