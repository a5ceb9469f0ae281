/*
 * Shows and hides tutorial overlays that are described in the Inspector as GuideContainer entries.
 * Shown entries are kept on a stack, and its top is the current guide. Showing an entry activates
 * its guide items, lifts its highlighted sprites and labels above other widgets, moves its
 * highlighted buttons to the guide layer with a pulsing scale tween, and hides its HideItems.
 * Closing reverses this for the top entry and pops it. While a guide is shown, the NGUI camera
 * only takes events from GuideLayer; closing switches it back to MenuLayer. InitGuide runs in
 * Start and must run before ShowGuide, which uses the stack without a null check.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class GuideContainer {
	public GuideType type;
	public GameObject[] GuideItems;
	public GameObject[] ShowItems;
	public GameObject[] HideItems;
}

public class GuideShowController : MonoBehaviour {
	public GuideContainer[] Guides;
	public GameObject[] GuideChilds;
	
	private Stack<GuideContainer> GuideStack;
	public UICamera NGUICamera;
	public string GuideLayerName;
	public LayerMask GuideLayer;
	public GameObject GuideRoot;
	public string MenuLayerName;
	public LayerMask MenuLayer;
	public GameObject MenuRoot;
	
	public int BaseDepth = 100;
	
	void Start() {
		InitGuide();
	}
	
	void Update() {
		// Every frame, puts the top guide's highlighted buttons back on the guide layer, undoing
		// any layer change made elsewhere while the guide is up.
		if(GuideStack != null && GuideStack.Count > 0) {
			for(int i = 0; i < GuideStack.Peek().ShowItems.Length; i++) {
				if(GuideStack.Peek().ShowItems[i].GetComponent<UIButton>() != null && GuideStack.Peek().ShowItems[i].layer != LayerMask.NameToLayer(GuideLayerName)) {
					GuideStack.Peek().ShowItems[i].layer = LayerMask.NameToLayer(GuideLayerName);
				}
			}
		}
	}
	
	private void InitGuide() {
		GuideStack = new Stack<GuideContainer>();
		for(int i = 0; i < GuideChilds.Length; i++) {
			GuideChilds[i].SetActive(false);
		}
	}
	
	public void ShowGuide(GuideType type) {
		NGUICamera.eventReceiverMask = GuideLayer;
		// The event mask is switched even when the same type is already on top. In that case
		// nothing is pushed a second time.
		if(GuideStack.Count > 0 && GuideStack.Peek().type == type) {
			return;
		}
		// Each entry with a matching type is activated and pushed, so an unknown type pushes
		// nothing but still sets isShowDialog.
		for(int i = 0; i < Guides.Length; i++) {
			if(Guides[i].type == type) {
				SetGuideActivity(Guides[i], true);
				GuideStack.Push(Guides[i]);
			}
		}
		GameData.isShowDialog = true;
	}
	
	public void CloseGuide() {
		NGUICamera.eventReceiverMask = MenuLayer;
		// With an empty stack, only the event mask and isShowDialog are reset.
		if(GuideStack.Count > 0) {
			SetGuideActivity(GuideStack.Peek(), false);
			GuideStack.Pop();
		}
		GameData.isShowDialog = false;
	}
	
	public GuideType CurrentType() {
		if(GuideStack != null && GuideStack.Count > 0) {
			return GuideStack.Peek().type;
		}
		return GuideType.NONE;
	}

	private void SetGuideActivity(GuideContainer guide, bool isActive) {
		for(int i = 0; i < guide.GuideItems.Length; i++) {
			guide.GuideItems[i].SetActive(isActive);
		}
		// Stops running iTween animations, which ends the previous highlight's pulse. Buttons are
		// then reset to scale one before the new state is applied.
		iTween.Stop();
		for(int i = 0; i < guide.ShowItems.Length; i++) {
			if(guide.ShowItems[i].GetComponent<UISprite>() != null) {
				if(isActive) {
					// Depth is raised only when below BaseDepth, for example 5 becomes 105 with
					// BaseDepth 100. Hiding subtracts unconditionally, so 105 goes back to 5.
					if(guide.ShowItems[i].GetComponent<UISprite>().depth < BaseDepth) {
						guide.ShowItems[i].GetComponent<UISprite>().depth += BaseDepth;
					}
				} else {
					guide.ShowItems[i].GetComponent<UISprite>().depth -= BaseDepth;
				}
			}
			if(guide.ShowItems[i].GetComponent<UILabel>() != null) {
				if(isActive) {
					if(guide.ShowItems[i].GetComponent<UILabel>().depth < BaseDepth) {
						guide.ShowItems[i].GetComponent<UILabel>().depth += BaseDepth;
					}
				} else {
					guide.ShowItems[i].GetComponent<UILabel>().depth -= BaseDepth;
				}
			}
			if(guide.ShowItems[i].GetComponent<UIButton>() != null) {
				if(guide.ShowItems[i].gameObject.transform.localScale != Vector3.one) {
					guide.ShowItems[i].gameObject.transform.localScale = Vector3.one;
				}
				if(isActive) {
					NGUITools.SetLayer(guide.ShowItems[i], LayerMask.NameToLayer(GuideLayerName));
					iTween.ScaleTo(guide.ShowItems[i].gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "looptype",
						"pingPong", "time", 0.5f, "easetype", "linear", "ignoretimescale", true));
				} else {
					NGUITools.SetLayer(guide.ShowItems[i], LayerMask.NameToLayer(MenuLayerName));
				}
			}
		}
		for(int i = 0; i < guide.HideItems.Length; i++) {
			// CurrentType reads the stack top before the push or pop. On close, that top is the
			// guide being closed, so a closing FINISH keeps its HideItems hidden. Otherwise they
			// are hidden on show and restored on close.
			if(CurrentType() == GuideType.FINISH) {
				guide.HideItems[i].SetActive(false);
			} else {
				guide.HideItems[i].SetActive(!isActive);
			}
		}
	}
}
