/*
 * Spawns a fog effect prefab at fixed counts along a player's domino chain. Play loads the prefab
 * once and sets break points 30, 60 and 90. It then walks the chain from the first pack, counts
 * sticks marked IsTouchDomino, and places smoke at the centre of the 30th, 60th and 90th. A second
 * path, subscribed through AddEvent, counts Perfect and Good judgements instead. When that count
 * hits a break point, it places smoke on the next touchable stick after the judged one.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameBrake_Fog : MonoBehaviour {

	GameObject res;

	List<int> mBrakePoint = new List<int>();
	public static GameBrake_Fog ins { get; private set; }

	PlayerType mOnwer;
	bool mActiveEvent;
	bool mIsPlaying;
	int mBrakeCount;


	public void Play(PlayerType playerType) {

		//initailized
		LoadResource();
		// Resources must load before spawning, because GenerateSmoke instantiates res.
		MakeBrakePoint();

		this.SetPlayerType(playerType);

		GenerateSmokeByBreakPoint();
	}

	void GenerateSmokeByBreakPoint() {

		DominoPack pack = PlayManager.GetInstance(this.mOnwer).pipeRoot.firstDominoPack;

		int count = 0;

		while (true) {

			// The walk advances before checking, so the first pack itself is never counted.
			pack = pack.NextPack;
			if (pack == null) break;

			if (pack.DominoStick_unSafe != null) {
				if (pack.DominoStick_unSafe.IsTouchDomino) {

					// Only touchable sticks raise the count, so non-touchable packs do not shift
					// the break points.
					count++;

					if(IsBrakePoint(count)) {
						GenerateSmoke(pack.DominoStick_unSafe.GetCenter());
					}
				}
			}

		}
	}

	bool IsBrakePoint(int count) {
		return mBrakePoint.Contains(count);
	}

	void LoadResource() {
		if (res == null) {
			res = Resources.Load<GameObject>("Effect/effect_brake_fog");
		}
	}

	void MakeBrakePoint() {
		// Break points are filled only once, so repeated Play calls do not add duplicates.
		if (mBrakePoint.Count == 0) {
			mBrakePoint.Add (30);
			mBrakePoint.Add (60);
			mBrakePoint.Add (90);
		}
	}

	void SetPlayerType(PlayerType playerType) {
		mOnwer = playerType;
	}

	public void Stop() {
	}

	void AddEvent() {

		if (!mActiveEvent) {
			mActiveEvent = true;
			PlayManager.GetInstance (mOnwer).onJudged += OnJudged;
		}
	}

	void RevEvent() {

		if (mActiveEvent) {

			mActiveEvent = false;

			var mgr = PlayManager.GetInstance (mOnwer);
			if (mgr != null) {
				mgr.onJudged -= OnJudged;
			}
		}
	}

	void OnJudged (HitJudgeType judge, DominoStick stick)
	{
		if (IsBrakeCountUp (judge)) {
			PlusBrakeCount (1, stick);
		}
	}

	void PlusBrakeCount(int v, DominoStick stick) {

		mBrakeCount += v;

		if (mBrakePoint.Contains (mBrakeCount)) {
			GenerateSmoke_NextTouchAble (stick);
		}
	}

	void GenerateSmoke_NextTouchAble(DominoStick stick) {

		// The search starts at the stick after the judged one and follows NextPack_Stick until a
		// touchable stick is found; if none is found, no smoke is made.
		var next_next = stick.DominoPack.NextPack_Stick;
		DominoStick last = null;

		while (next_next != null) {
			if (next_next.IsTouchDomino) {
				last = next_next;
				break;
			}
			next_next = next_next.DominoPack.NextPack_Stick;
		}

		if (last != null) {
			GenerateSmoke (last.GetCenter ());
		}
	}

	void GenerateSmoke(Vector3 pos){
		var smoke = Instantiate (res);
		smoke.transform.position = pos;
	}

	/// <summary>
	/// Only Perfect and Good advance the count; every other judgement, listed or not, returns
	/// false.
	/// </summary>
	bool IsBrakeCountUp(HitJudgeType judge) {
		
		switch (judge) {
		case HitJudgeType.Perfect:
		case HitJudgeType.Good:
			return true;
		case HitJudgeType.Null:
		case HitJudgeType.Bad:
		case HitJudgeType.Miss:
		case HitJudgeType.Dash:
			return false;
		}

		return false;
	}

	internal static GameBrake_Fog Get() {
		// Each call makes a new GameObject and component; ins is not set here.
		var go = new GameObject ("GameBrake_Fog");
		return go.AddComponent<GameBrake_Fog> ();
	}
}
