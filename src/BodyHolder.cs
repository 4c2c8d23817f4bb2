/*
 * Sets up and tints the skeleton animations that draw one player. Start is a coroutine that waits
 * frame by frame until the controller's mother is assigned, then records the starting local
 * position and, in DeathBall skin mode, turns on the helmet. The setters loop over allAnims and
 * change slots by name, so every skeleton in the list gets the same colours, hair and number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;

public class BodyHolder : MonoBehaviour
{
	public ObjectController controller;
	Vector3 initialLocalPos;
	
	public List<SkeletonAnimation> allAnims;
	public List<ObjectBodyManager> allBodyManagers;

	IEnumerator Start() {
		
		// Start can run before the controller's mother reference is set, so it waits until it is.
		while(controller.mother == null) {
			yield return null;
		}
		
		initialLocalPos = transform.localPosition;
		
		if (controller.mother.skinMgr.ourSkinMode == SkinMode.DeathBall) {
			foreach(var anim in allAnims) {
				// On track 10, the helmet animation plays alongside animations set on lower tracks
				// instead of replacing them.
				anim.state.SetAnimation(10, "SetDBHelmet", true);
			}
		}
	}
	
	void Update () {
	
	}
	
	public void SetColours(Color jersey, Color skin, Color hair) {
		foreach(var holder in allAnims) {
			SetSlotCol(holder, "png/torso", jersey);
			SetSlotCol(holder, "Sleeve1", jersey);
			SetSlotCol(holder, "Sleeve2", jersey);
			
			SetSlotCol(holder, "png/head", skin);
			SetSlotCol(holder, "png/arm", skin);
			SetSlotCol(holder, "png/arm2", skin);
			SetSlotCol(holder, "png/leg", skin);
			SetSlotCol(holder, "png/leg2", skin);
			
			SetSlotCol(holder, "Hairs/HairFront_1", hair);
		}
	}
	
	void SetSlotCol(SkeletonAnimation holder, string slot, Color c) {
		Slot s = holder.skeleton.FindSlot(slot);
		s.SetColor(c);
	}
	
	public void SetHairType(string HairType) {
		
		// Only "none" has an effect, hiding the front hair by zeroing its alpha. Any other value
		// leaves the slot as it is.
		if (HairType == "none") {
			foreach (var holder in allAnims) {
				holder.skeleton.FindSlot("Hairs/HairFront_1").A = 0f;
			}
		}
	}
	
	public void SetNumber(int number) {
		foreach(var holder in allAnims) {
			// The attachment name is built from the value, so 7 gives "number_7".
			var attname = "number_" + number;
			holder.skeleton.SetAttachment("number", attname);
		}
	}
	
	public void HideNumber() {
		foreach(var holder in allAnims) {
			Slot s = holder.skeleton.FindSlot("number");
			// The number is hidden by zeroing the slot's alpha while its attachment stays set.
			s.a = 0f;
		}
	}
}
