/*
 * Drives one card in the play-mode carousel. Init records the card's position and fills its labels
 * and solo or multiplayer icon from the properties. It also starts loading the card's picture. The
 * panel calls SetTween each time the centered card changes, animating this card between full and
 * reduced scale.
 */
using System;
using UnityEngine;

public class TopMenuPlayEntry : MonoBehaviour {
	public enum Mode {
		None = 0,
		HeadToHead,
		Tournaments,
		Courses,
		PlayFriends,
		PlayJalleVia,
		CountryClubs,
		SwingTraining,
		TORRIFENPuttPractice,
		CTTH,
		SpecialEvent,
		Shootout,
	}

	public Mode mode;
	public int index;

	[Header("Labels")]
	public UILabel panelName;
	public UILabel description;
	public UILabel type;

	[Header("Texture")]
	public UITexture roomTexture1;

	[Header("Sections")]
	public GameObject soloIcon;
	public GameObject multiIcon;

	[Header("Tweens")]
	public TweenScale tweenScale;

	[HideInInspector]
	public RoomDotEntry dotEntry;
	public Vector3 notInFocusScale = new Vector3(0.8f, 0.8f, 0.8f);


	/// <summary>
	/// index is the card's position in the panel's entries list; an inactive card starts at
	/// notInFocusScale so only the focused card begins at full size.
	/// </summary>
	public void Init(TopMenuPlayEntryProperties properties, int index, bool activeCard) {
		this.index = index;
		if (!activeCard)
			transform.localScale = notInFocusScale;
		SetProperties(properties);
		SetMode(properties);
		LoadImage();
	}

	public void SetTween(bool focused) {
		// Starting from the current scale lets a new tween take over mid-animation; when the
		// target already matches, nothing is replayed.
		tweenScale.from = transform.localScale;
		tweenScale.to = focused ? Vector3.one : notInFocusScale;
		if (tweenScale.to == transform.localScale)
			return;
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
	}

	private void SetProperties(TopMenuPlayEntryProperties properties) {
		mode = properties.mode;
		panelName.text = properties.name;
		description.text = properties.description;
		type.text = StringTable.GetExpandedString(properties.isMultiplayer ? "Multiplayer.Multiplayer" : "Generic.Solo");
	}

	private void SetMode(TopMenuPlayEntryProperties properties) {
		bool isMultiPlayer = properties.isMultiplayer;
		multiIcon.SetActive(isMultiPlayer);
		soloIcon.SetActive(!isMultiPlayer);
	}

	private void LoadImage() {
		string graphicURL = MenuGraphicURL();
		ImageLoader.instance.Load(this, graphicURL, roomTexture1, ImageLoader.Flags.None);
	}

	private string MenuGraphicURL() {
		// The enum name picks the bundle, so mode Courses gives HomeMenu_Game_Courses.unity3d.
		string bundlePath = string.Format("Home/HomeMenuGameSelections/HomeMenu_Game_{0}.unity3d", mode.ToString());
		return MediaProvider.GetTabletMediaBundleUrl(bundlePath);
	}

	/// <summary>
	/// Passes this entry to ImageLoader.Remove, the same owner object it gave to Load.
	/// </summary>
	void OnDestroy() {
		ImageLoader.instance.Remove(this);
	}
}
