using UnityEngine;

public class DialogGestion : MonoBehaviour {

	public GameObject dialogGreen1;
	public GameObject dialogGreen2;
	public GameObject dialogGreen3;

	public GameObject dialogRed1;
	public GameObject dialogRed2;
	public GameObject dialogRed3;

	public GameObject dialogBikini;

	private GameObject currentDialog;

	private bool isDelete = false;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (!this.isDelete) {
			if (this.currentDialog != null) {
				SpriteRenderer renderer = this.currentDialog.GetComponent<SpriteRenderer>();
				Color color = renderer.color;
				// Unity colour alpha runs from 0 to 1: it rises by 0.01 a frame and stops at 1, so a
				// full fade-in takes about 100 frames.
				if(color.a < 1) {
					color.a = Mathf.Min(color.a + 0.01f, 1);
				}
				renderer.color = color;
			}
		}


		if (this.isDelete) {
			if (this.currentDialog != null) {
				SpriteRenderer renderer = this.currentDialog.GetComponent<SpriteRenderer>();
				Color color = renderer.color;
				Debug.Log("durrentdialog = "+color.a);
				// Fading out takes 0.015 a frame, about 67 frames from full alpha; when alpha
				// reaches zero the dialog is dropped and fading-in becomes the default again.
				if(color.a > 0) {
					color.a -= 0.015f;
				} else {
					this.currentDialog = null;
					this.isDelete = false;
				}
				renderer.color = color;
			}
		}
	}

	/// <summary>
	/// Any number from 1 to 7 is accepted, green, red and bikini dialogs alike.
	/// Switching to a different dialog hides the old one at once, and the new one fades in even
	/// when a fade-out was asked for; asking for the same one does nothing.
	/// </summary>
	public void setDialog(int number) {
		if (this.currentDialog != null) {
			GameObject newDialog = getDialog(number);
			if(newDialog.name != this.currentDialog.name) {
				SpriteRenderer renderer = this.currentDialog.GetComponent<SpriteRenderer>();
				Color color = renderer.color;
				color.a = 0;
				renderer.color = color;
				this.currentDialog = newDialog;
				this.isDelete = false;
			}
		} else {
			this.currentDialog = getDialog(number);
			this.isDelete = false;
		}

	}

	/// <summary>
	/// The number is ignored; whatever dialog is current gets faded out.
	/// </summary>
	public void deleteDialog(int number) {
		this.isDelete = true;
	}

	/// <summary>
	/// Maps 1-3 to green dialogs, 4-6 to red and 7 to the bikini one; any other number gives null.
	/// </summary>
	private GameObject getDialog(int number) {
		GameObject dialog = null;
		switch (number) {
		case 1:
			dialog = this.dialogGreen1;
			break;
		case 2:
			dialog = this.dialogGreen2;
			break;
		case 3:
			dialog = this.dialogGreen3;
			break;
		case 4:
			dialog = this.dialogRed1;
			break;
		case 5:
			dialog = this.dialogRed2;
			break;
		case 6:
			dialog = this.dialogRed3;
			break;
		case 7: 
			dialog = this.dialogBikini;
			break;
		}
		return dialog;
	}
}
