/*
 * Runs one slot of a merge board. The slot shows the gun whose id is stored in
 * Global.gPlayerData.curItemGunId[index], pays that gun's earnings on a timer and handles touch
 * input on the slot. The constructor binds the pointer callbacks and subscribes Update to the
 * common update event, so income accrues on every tick while the slot holds a gun. Drags are
 * handed to GunItemDrag, and the target slot's OnDragEndHit or OnDragEndHit_Try methods then merge
 * two equal ids, swap two guns or move a gun into an empty slot. ActiveGuns and DestroyGun keep
 * the saved id array, the visible children and ishaveGuns in step. Guns from shop or free sources
 * first appear as a box that opens on tap or after a timer.
 */
using System;
using System.Collections;
using DG.Tweening;
using UFrame.Util.CoroutineUtil;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GunItem
{
	/// <summary>
	/// Gun id shown in this slot, or -1 when the slot is empty; ActiveGuns and DestroyGun copy it
	/// into curItemGunId[index].
	/// </summary>
	private int curgunid;

	public int index;

	private Transform transform;

	private GunItemDrag itemdrag;

	private Image bgImg;

	private Image gunIcon;

	private Text levelText;

	private GameObject levelBG;

	private bool isgrey;

	private bool ishaveGuns;

	private bool isDarging;

	/// <summary>
	/// Set by a merge and cleared by upgradeGuns; while it is set, GunId reports the id the gun
	/// will have after the level-up.
	/// </summary>
	private bool isInUpgardeTime;

	private bool isBoxState;

	/// <summary>
	/// Seconds between payouts, taken from the config circletime; curTime accumulates deltaTime
	/// against it in Update.
	/// </summary>
	private float period;

	private float curTime;

	private MoneyData earnings;

	private static Color greycolor = new Color(1f, 1f, 1f, 0.5f);

	private static Vector2 sizeRectOverlap = new Vector2(100f, 180f);

	private Vector2 CenterPos;

	private Vector2 size;

	private Vector2 gunIconFirstP;

	private Vector3 gunIconFirstScale;

	private Tween curBoxTw;

	private Tween scaleBoxTw;

	private RectTransform recTrans;

	private Vector3 orgPos;

	private bool isEnterMoved;

	private Tween lightTwen;

	public int GunId
	{
		get
		{
			// An empty slot reports 0. During a pending merge of two id-5 guns this reports 6
			// before upgradeGuns has run.
			return ishaveGuns ? (isInUpgardeTime ? (curgunid + 1) : curgunid) : 0;
		}
	}

	public bool isCanCreate
	{
		get
		{
			return !ishaveGuns;
		}
	}

	public GameObject gameObject
	{
		get
		{
			return transform.gameObject;
		}
	}

	public GameObject GunIconGameObject
	{
		get
		{
			return gunIcon.gameObject;
		}
	}

	public Vector2 CurGunCenterPos
	{
		get
		{
			return CenterPos;
		}
	}

	public Vector3 originLocalScale
	{
		get
		{
			return gunIconFirstScale;
		}
	}

	public bool IsBOXState
	{
		get
		{
			return isBoxState;
		}
	}

	public GunItem(Transform trans, GunItemDrag drag, int index)
	{
		transform = trans;
		this.index = index;
		itemdrag = drag;
		recTrans = transform as RectTransform;
		// CenterPos is read once here, and IsHitCurItem tests against it, so UpdateCenterPos must
		// be called if the slot moves.
		CenterPos = recTrans.anchoredPosition;
		bgImg = trans.GetComponent<Image>();
		GameObject gameObject = trans.gameObject;
		EventTriggerListener.Get(gameObject).onEnter = OnEnter;
		EventTriggerListener.Get(gameObject).onClick = boxClick;
		EventTriggerListener.Get(gameObject).onBeginDrag = OnBeginDrag;
		EventTriggerListener.Get(gameObject).onDrag = OnDrag;
		EventTriggerListener.Get(gameObject).onEndDrag = OnEndDrag;
		gunIcon = trans.Find("imgMan").GetComponent<Image>();
		gameObject = gunIcon.gameObject;
		orgPos = gameObject.transform.localPosition;
		gunIcon.raycastTarget = true;
		gunIconFirstP = gunIcon.rectTransform.anchoredPosition;
		gunIconFirstScale = gunIcon.rectTransform.localScale;
		gameObject.tag = "GunsItem";
		levelText = trans.Find("imgLvBg/lv_text").GetComponent<Text>();
		levelBG = trans.Find("imgLvBg").gameObject;
		levelText.raycastTarget = false;
		// Restores the saved gun. The random 0–3 s head start staggers the first payouts so
		// restored slots do not all pay on the same frame.
		if (Global.gPlayerData.curItemGunId[index] > 0)
		{
			ActiveGuns(Global.gPlayerData.curItemGunId[index]);
			curTime = Random.Range(0f, 3f);
		}
		else
		{
			// A non-positive saved id is rewritten as -1 and the slot's children are hidden.
			DestroyGun();
		}
		GameEvents.common.UpdateEvent += Update;
	}

	private Sprite loadGunSprite(Config.gunCell cell)
	{
		string firstIdWithValue = CSUtils.getFirstIdWithValue(Config.gunConfig.getInstace().AllData, cell);
		// The config key found for this cell is parsed as an int and padded to two digits, so key
		// "7" loads "UIAtlas/man/07".
		string spritePath = string.Format("{0:S}{1:D2}", "UIAtlas/man/", int.Parse(firstIdWithValue));
		return Game.ResourceMgr.LoadSprite(spritePath);
	}

	public void UpdateCenterPos()
	{
		CenterPos = recTrans.anchoredPosition;
	}

	private void OnEnter(GameObject go)
	{
		// The lift is skipped only when the slot is a box, the icon is already lifted and a drag
		// is in progress, all at once.
		if (!isBoxState || !isEnterMoved || !isDarging)
		{
			Vector3 localPosition = orgPos;
			// Raises the icon by 10 units as hover feedback. A greyed icon, which marks a drag
			// source, is put back at orgPos.
			localPosition.y += 10f;
			gunIcon.transform.localPosition = localPosition;
			if (isgrey)
			{
				gunIcon.transform.localPosition = orgPos;
			}
			isEnterMoved = true;
			RunCoroutine.Run(CoCheckEnter());
		}
	}

	private IEnumerator CoCheckEnter()
	{
		yield return RunCoroutine.WaitForEndOfFrame;
		// Reads touch 0 every frame while the finger is down; once it lifts the icon drops back.
		while (Input.touchCount > 0 && EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
		{
			yield return RunCoroutine.WaitForEndOfFrame;
		}
		// Puts the icon back at orgPos once touch 0 lifts or leaves the UI.
		if (isEnterMoved)
		{
			gunIcon.transform.localPosition = orgPos;
		}
	}

	private void boxClick(GameObject go)
	{
		// curBoxTw is cleared by the first open, so a tap during the shake does not open it again.
		if (!isBoxState || curBoxTw == null)
		{
			return;
		}
		if (curBoxTw != null)
		{
			curBoxTw.Kill();
			curBoxTw = null;
		}
		if (scaleBoxTw != null)
		{
			scaleBoxTw.Kill();
			gunIcon.rectTransform.localScale = gunIconFirstScale;
			gunIcon.rectTransform.anchoredPosition = gunIconFirstP;
		}
		// Runs after the shake finishes. It swaps the box sprite for the gun sprite, plays the
		// open effect, leaves box state, shows the level label again and pops the icon from 0.1 to
		// 1.05 scale.
		TweenCallback action = delegate
		{
			gunIcon.rectTransform.localEulerAngles = Vector3.zero;
			float scale = 0f;
			gunIcon.overrideSprite = loadGunSprite(Config.gunConfig.getInstace().getCell(curgunid));
			gunIcon.rectTransform.anchoredPosition = gunIconFirstP;
			gunIcon.rectTransform.localScale = Vector3.one * 0.1f;
			Game.PlayEffect.PlayGameEffect(ObjType.gun_baoxiang, new Vector3(0f, 50f, 0f), Vector3.forward, gameObject);
			isBoxState = false;
			levelText.gameObject.SetActive(value: true);
			levelBG.SetActive(value: true);
			DOTween.To(() => scale, delegate(float x)
			{
				scale = x;
			}, 1.05f, 0.2f).SetEase(Ease.InSine).OnUpdate(delegate
			{
				GunIconGameObject.transform.localScale = new Vector3(scale, scale, scale);
			})
				.OnComplete(delegate
				{
					DOTween.To(() => scale, delegate(float x)
					{
						scale = x;
					}, 1f, 0.2f).SetEase(Ease.InSine).OnUpdate(delegate
					{
						// The second tween snaps straight to the first scale instead of following
						// scale.
						GunIconGameObject.transform.localScale = gunIconFirstScale;
					});
				});
		};
		// The shake tweens the z angle from -10 to 10 over 0.15 s with two yoyo loops, so it
		// swings out and back. The open action then zeroes the rotation.
		float angle = -10f;
		Vector3 localEulerAngles = gunIcon.rectTransform.localEulerAngles;
		DOTween.To(() => angle, delegate(float x)
		{
			angle = x;
		}, 10f, 0.15f).OnUpdate(delegate
		{
			localEulerAngles.z = angle;
			gunIcon.rectTransform.localEulerAngles = localEulerAngles;
		}).SetLoops(2, LoopType.Yoyo)
			.OnComplete(action);
	}

	private void OnBeginDrag(PointerEventData eventData)
	{
		// Only a filled, unboxed slot that is not already greyed can start a drag. ChangeGrey then
		// marks this slot as the drag source.
		if (!isBoxState && ishaveGuns && !isgrey)
		{
			itemdrag.OnBeginDrag(this, gunIcon.rectTransform.position);
			isDarging = true;
			ChangeGrey();
			gunIcon.transform.localPosition = orgPos;
			GameEvents.uiEvent.EndMainGuide();
		}
	}

	private void OnDrag(PointerEventData eventData)
	{
		if (isDarging)
		{
			itemdrag.OnDrag(this, eventData);
		}
		// The guide is ended on every drag callback, even when this slot is not dragging.
		GameEvents.uiEvent.EndMainGuide();
	}

	private void OnEndDrag(PointerEventData eventData)
	{
		if (isDarging)
		{
			// Reaching here with GunId 0 means a drag ended from a slot that is now empty.
			if (this.GunId == 0)
			{
				Debug.LogError("this.GunId == 0");
			}
			itemdrag.OnEndDrag(this, eventData);
			isDarging = false;
			isgrey = false;
			gunIcon.color = Color.white;
		}
		GameEvents.uiEvent.EndMainGuide();
	}

	public DragEndState OnDragEndHit(GunItem dragItem)
	{
		// Equal ids below 40 merge. The source slot is emptied at once, and upgradeGuns is passed
		// to PlayLevelUpAni as its callback.
		if (ishaveGuns)
		{
			if (dragItem.GunId == curgunid && curgunid < 40)
			{
				dragItem.DestroyGun();
				isInUpgardeTime = true;
				gunIcon.transform.localPosition = orgPos;
				itemdrag.PlayLevelUpAni(this, curgunid, bgImg.rectTransform, upgradeGuns);
				return DragEndState.LevelUp;
			}
			gunIcon.transform.localPosition = orgPos;
			// Swap case. The old id is saved first because ActiveGuns overwrites curgunid. Equal
			// ids at 40 or above also land here.
			int iCurGunLev = curgunid;
			ActiveGuns(dragItem.GunId);
			dragItem.ActiveGuns(iCurGunLev);
			return DragEndState.SwitchPos;
		}
		// The target is filled before dragItem.DestroyGun runs, because the destroyed source would
		// report GunId 0.
		ActiveGuns(dragItem.GunId);
		dragItem.DestroyGun();
		return DragEndState.Delete;
	}

	public bool OnDragEndHit_TryLevelUp(GunItem dragItem)
	{
		if (ishaveGuns && dragItem.GunId == curgunid && curgunid < 40)
		{
			dragItem.DestroyGun();
			isInUpgardeTime = true;
			gunIcon.transform.localPosition = orgPos;
			itemdrag.PlayLevelUpAni(this, curgunid, bgImg.rectTransform, upgradeGuns);
			return true;
		}
		return false;
	}

	public bool OnDragEndHit_TrySwitchPos(GunItem dragItem)
	{
		// Unlike OnDragEndHit, equal ids return false here instead of swapping.
		if (ishaveGuns && dragItem.GunId != curgunid)
		{
			gunIcon.transform.localPosition = orgPos;
			int iCurGunLev = curgunid;
			ActiveGuns(dragItem.GunId);
			dragItem.ActiveGuns(iCurGunLev);
			return true;
		}
		return false;
	}

	public bool OnDragEndHit_TryDestroy(GunItem dragItem)
	{
		if (!ishaveGuns)
		{
			ActiveGuns(dragItem.GunId);
			dragItem.DestroyGun();
			return true;
		}
		return false;
	}

	public void DestroyGun()
	{
		// Clears the saved id and hides the children. The box state and curTime are left as they
		// are.
		Global.gPlayerData.curItemGunId[index] = -1;
		SetActive(isShow: false);
		curgunid = -1;
		ishaveGuns = false;
		isgrey = false;
		isDarging = false;
	}

	public void ChangeGrey()
	{
		isgrey = true;
		gunIcon.color = greycolor;
	}

	public void ChangeToShowy(bool isShowy)
	{
		if (isShowy)
		{
			// Pulses the background between scale 1 and 1.1, 0.5 s per leg, for 100 yoyo loops.
			// The false branch kills the pulse and resets the scale.
			float scale = 1f;
			lightTwen = DOTween.To(() => scale, delegate(float x)
			{
				scale = x;
			}, 1.1f, 0.5f).OnUpdate(delegate
			{
				bgImg.transform.localScale = scale * Vector3.one;
			}).SetLoops(100, LoopType.Yoyo);
		}
		else
		{
			if (lightTwen != null)
			{
				lightTwen.Kill();
			}
			bgImg.transform.localScale = Vector3.one;
		}
	}

	public void upgradeGuns(int n = 1)
	{
		// The pending flag is cleared first so GunId reports the real id again.
		isInUpgardeTime = false;
		if (curgunid < 40)
		{
			// A new highest id updates the unlocked maximum, fires the analytics event, unlocks
			// the gun and refreshes the buy button.
			if (curgunid + n > Global.gPlayerData.iMaxLockedGunId)
			{
				Global.gPlayerData.iMaxLockedGunId = curgunid + n;
				Logger.LogWarp.Log("upgradeGuns " + Global.gPlayerData.iMaxLockedGunId);
				ThirdPartEventTool.TD_TypeNumberEvent(ThirdPartEventType.getlevel, Global.gPlayerData.iMaxLockedGunId);
				GameEvents.uiEvent.unLockGuns(curgunid + n);
				GameEvents.uiEvent.RefreshBuyGunBtn(PowerUpMgr.getMostCostEffectiveGun());
			}
			// The merge experience comes from the pre-merge cell. DragCreateGun then receives the
			// new id, because ActiveGuns has already updated curgunid.
			Config.gunCell cell = Config.gunConfig.getInstace().getCell(curgunid);
			AddPlayerExp(cell.merge_exp);
			ActiveGuns(curgunid + n);
			GameEvents.uiEvent.DragCreateGun(curgunid);
		}
	}

	public void CreateGuns(int GunId, CreateGunType type)
	{
		// The shop variant shows box sprite typeBox_1, UFO gives typeBox_2 and free gives
		// typeBox_3; the gun id behind the box is set first.
		if (type == CreateGunType.NormalDragOut || type == CreateGunType.OneKeyBuy)
		{
			ActiveGuns(GunId);
		}
		else if (type == CreateGunType.ShopBuy)
		{
			ActiveGuns(GunId);
			changeToBox(1);
		}
		else if (type == CreateGunType.FreeGuns)
		{
			ActiveGuns(GunId);
			changeToBox(3);
		}
		else if (type == CreateGunType.UFOFreeGuns)
		{
			ActiveGuns(GunId);
			changeToBox(2);
		}
	}

	private void changeToBox(int state)
	{
		gunIcon.overrideSprite = Game.ResourceMgr.LoadSprite("UIAtlas/man/typeBox_" + state);
		isBoxState = true;
		levelText.gameObject.SetActive(value: false);
		levelBG.SetActive(value: false);
		// The 1000→0 tween is used only as a 10 s timer. Its completion calls boxClick, which
		// opens the box because curBoxTw is still set.
		float countdown = 1000f;
		curBoxTw = DOTween.To(() => countdown, delegate(float x)
		{
			countdown = x;
		}, 0f, 10f).OnComplete(delegate
		{
			boxClick(null);
		});
		RectTransform imgBox = gunIcon.rectTransform.parent.Find("imgBox") as RectTransform;
		// Moves the icon onto the imgBox position. State 1 stops here with no drop animation.
		Vector2 boxPos = (gunIcon.rectTransform.anchoredPosition = imgBox.anchoredPosition);
		if (state == 1)
		{
			return;
		}
		// Other box states drop in from y 500 in 0.1 s and squash once. After a 1.5 s delay they
		// breathe at 0.9 scale, and the tween restarts on completion until boxClick kills it.
		float dropY = 500f;
		DOTween.To(() => dropY, delegate(float x)
		{
			dropY = x;
		}, boxPos.y, 0.1f).OnUpdate(delegate
		{
			gunIcon.rectTransform.anchoredPosition = new Vector2(boxPos.x, dropY);
		}).SetEase(Ease.InQuad)
			.OnComplete(delegate
			{
				gunIcon.rectTransform.DOScale(new Vector3(1.1f, 0.9f, 1f), 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(delegate
				{
					scaleBoxTw = gunIcon.rectTransform.DOScale(new Vector3(0.9f, 0.9f, 1f), 0.3f).SetDelay(1.5f).SetLoops(4, LoopType.Yoyo)
						.OnComplete(delegate
						{
							scaleBoxTw.Restart();
						});
				});
			});
	}

	private void ActiveGuns(int gunid)
	{
		// Children are shown only when the slot changes from empty to filled.
		if (!ishaveGuns)
		{
			SetActive(isShow: true);
			ishaveGuns = true;
		}
		curgunid = gunid;
		Global.gPlayerData.curItemGunId[index] = gunid;
		Config.gunCell cell = Config.gunConfig.getInstace().getCell(gunid);
		// For a missing cell the id is still stored, but earnings, period and sprite keep their
		// previous values.
		if (cell == null)
		{
			Debug.LogError("Cell is null:" + gunid);
			return;
		}
		// The payout is earning × circletime × (1 + buff 2). For example, earning 10, circletime 2
		// and a buff of 0.5 give 10 × 2 × 1.5 = 30 per payout.
		earnings = PowerUpMgr.getMoneydata(cell.earning, cell.earningunit) * cell.circletime * (1f + Global.gPlayerData.GetTotalBuffValue(2));
		period = cell.circletime;
		levelText.text = gunid.ToString();
		gunIcon.overrideSprite = loadGunSprite(cell);
	}

	public void AddPlayerExp(int exp)
	{
		Global.gPlayerData.iPlayerExp += exp;
		// At most one level is gained per call, and surplus experience carries over. For example,
		// at level 3 needing 100 with 90 exp, adding 25 gives level 4 with 15 exp.
		Config.UserLevelDataCell cell = Config.UserLevelDataConfig.getInstace().getCell(Global.gPlayerData.iPlayerLv);
		if (Global.gPlayerData.iPlayerExp >= cell.level_up_exp)
		{
			// At the last table row, experience keeps growing, and the early return also skips
			// RefreshLvExp.
			if (Global.gPlayerData.iPlayerLv + 1 > Config.UserLevelDataConfig.getInstace().RowNum)
			{
				return;
			}
			Global.gPlayerData.iPlayerLv++;
			Global.gPlayerData.iPlayerExp -= cell.level_up_exp;
			// The level-up page appears only once guideStep reaches 10 and the display flag is on.
			if (Global.gPlayerData.guideStep >= 10 && GameDefine.DisplayPlayerLvUp)
			{
				PageMgr.ShowPage<UIPlayerLvUp>();
				GameEvents.uiEvent.RefreshGunList();
			}
			Config.UserLevelDataCell newLvCell = Config.UserLevelDataConfig.getInstace().getCell(Global.gPlayerData.iPlayerLv);
			if (GameDefine.DisplayPlayerLvUp)
			{
				MoneyData reward = PowerUpMgr.getMoneydata(newLvCell.level_up_reward, newLvCell.level_up_reward_units);
				MoneyData oldMoney = Global.gPlayerData.nOwnMoney;
				Global.gPlayerData.nOwnMoney += reward;
				GameEvents.uiEvent.RefreshOwnMoneyText(oldMoney, reward, true);
				int reward_diamond = newLvCell.reward_diamond;
				Global.gPlayerData.iOwnDiamond += reward_diamond;
				GameEvents.uiEvent.RefreshDiamondText(Global.gPlayerData.iOwnDiamond.ToString());
			}
		}
		GameEvents.uiEvent.RefreshLvExp();
	}

	private void SetActive(bool isShow)
	{
		if (isShow)
		{
			// Only the children are toggled, not the slot itself, so an empty slot still receives
			// pointer events as a drop target.
			for (int i = 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).gameObject.SetActive(value: true);
			}
			return;
		}
		for (int j = 0; j < transform.childCount; j++)
		{
			transform.GetChild(j).gameObject.SetActive(value: false);
		}
	}

	private void Update(float deltaTime)
	{
		if (ishaveGuns)
		{
			curTime += deltaTime;
			float rate = 0f;
			// Speed boosts add together. Both boosts give rate 7, so a 3.5 s period becomes 0.5 s;
			// with no boost the rate stays 0 and the period is unchanged.
			float interval = period;
			if (Global.gPlayerData.isSpeedUpTime)
			{
				rate += 2f;
			}
			if (Global.gPlayerData.isSpeedUpTime5)
			{
				rate += 5f;
			}
			if (rate > 0f)
			{
				interval /= rate;
			}
			if (curTime >= interval)
			{
				revenue();
				// Any time past the interval is dropped, because curTime restarts at 0.
				curTime = 0f;
			}
		}
	}

	private void revenue()
	{
		Global.gPlayerData.ChangeMoney2(earnings);
		if (GameEvents.uiEvent.PlayEarningsTextUp != null)
		{
			GameEvents.uiEvent.PlayEarningsTextUp(earnings.getShowLabel(), transform.localPosition);
		}
	}

	public bool IsHitCurItem(Vector2 point)
	{
		if (isBoxState)
		{
			return false;
		}
		// A hit needs the point within 64 units horizontally and 65 vertically of CenterPos. Boxed
		// slots are never hit.
		return Mathf.Abs(CenterPos.x - point.x) < 64f && Math.Abs(CenterPos.y - point.y) < 65f;
	}

	public bool IsHitCurItemRectOverlaps(RectTransform tarRecTrans)
	{
		// Both rects use the same fixed 100×180 size with localPosition as the corner, so they
		// overlap when the positions differ by under 100 in x and under 180 in y.
		Rect rect = new Rect(transform.localPosition, sizeRectOverlap);
		Rect rect2 = new Rect(tarRecTrans.localPosition, sizeRectOverlap);
		if (isBoxState)
		{
			return false;
		}
		return rect.Overlaps(rect2);
	}
}
