/*
 * Builds the play-mode carousel: Init creates a card and a matching dot for each mode from
 * TopMenuLogic.MobilePlayModes, then waits until the end of the frame and centers the card at
 * TopMenuLogic.focusedCardIndex. UICenterOnChild reports each newly centered card to OnReposition,
 * which updates every card's dot focus and scale. A card's index is its position in entries, which
 * GetCardIndex looks up by mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class TopMenuPlayPanel : BasePanel {
	public UIDragScrollView scrollView;

	[Header("Prefabs")]
	public GameObject roomEntryPrefab;
	public GameObject roomEntryDotPrefab;

	[Header("Grids")]
	public UIGrid roomGrid;
	public UIGrid dotGrid;

	public List<TopMenuPlayEntry> entries = new List<TopMenuPlayEntry>();

	private int m_EntryIndex;
	private int m_ActiveEntryIndex;
	private UICenterOnChild centerOnChild;
	private TopMenuPlayEntryProperties[] buttonProperties;

	public void Init() {
		CreateCards();
		SetupGridDots();
		SetupCenterChild();
		StartCoroutine(SetCenterCard());
	}

	public ClickListener CreateClickListener() {
		var listener = new ClickListener();
		for (int i = 0; i < buttonProperties.Length; i++) {
			listener.Attach(buttonProperties[i].attachedObject);
		}
		return listener;
	}

	public int GetCardIndex(TopMenuPlayEntry.Mode mode) {
		// First throws if no created card has this mode.
		return entries.First(e => e.mode == mode).index;
	}

	private GameObject CreateOptionEntry(TopMenuPlayEntryProperties property) {
		GameObject entryObject = NGUITools.AddChild(roomGrid.gameObject, roomEntryPrefab);
		var entry = entryObject.GetComponent<TopMenuPlayEntry>();
		// The card whose position in entries equals focusedCardIndex starts at full scale.
		entry.Init(property, entries.Count, TopMenuLogic.focusedCardIndex == entries.Count);

		// adding dots
		GameObject entryDot = NGUITools.AddChild(dotGrid.gameObject, roomEntryDotPrefab);
		entryDot.name = "Dot_" + entry.name;
		entry.dotEntry = entryDot.GetComponent<RoomDotEntry>();

		entries.Add(entry);
		property.attachedObject = entryObject;
		return entryObject;
	}

	private void CreateCards() {
		buttonProperties = TopMenuLogic.MobilePlayModes();
		for (int i = 0; i < buttonProperties.Length; i++) {
			// Outside device mode every mode gets a card; in device mode only modes flagged
			// deviceEnabled do.
			if (buttonProperties[i].deviceEnabled || !SwingDeviceManager.IsDeviceMode) {
				buttonProperties[i].attachedObject = CreateOptionEntry(buttonProperties[i]);
			}
		}
	}

	private IEnumerator SetCenterCard() {
		roomGrid.Reposition();
		// Waiting until the end of the frame lets the positions set by Reposition take effect
		// before the target card's position is read.
		yield return new WaitForEndOfFrame();
		var targetTransform = entries[TopMenuLogic.focusedCardIndex].transform;
		// The focus index goes back to 0 once it has been used.
		TopMenuLogic.focusedCardIndex = 0;
		scrollView.transform.position = -targetTransform.position;
		centerOnChild.CenterOn(targetTransform);
	}

	private void SetupCenterChild() {
		centerOnChild = roomGrid.gameObject.GetComponent<UICenterOnChild>();
		centerOnChild.onCenter += new UICenterOnChild.OnCenterCallback(OnReposition);
	}

	private void SetupGridDots() {
		var pos = dotGrid.transform.localPosition;
		// With cellWidth 20 and m_ActiveEntryIndex 4, x becomes -40, half a cell left per index.
		pos.x = dotGrid.cellWidth * m_ActiveEntryIndex / -2f;
		dotGrid.transform.localPosition = pos;
	}

	private void OnReposition(GameObject go) {
		for (int i = 0; i < entries.Count; i++) {
			// Exactly one card matches the centered object, so it gets focus and the rest shrink.
			var focus = centerOnChild.centeredObject == entries[i].gameObject;
			entries[i].dotEntry.Focus(focus);
			entries[i].SetTween(focus);
		}
	}
}
