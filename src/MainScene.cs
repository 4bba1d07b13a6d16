/*
 * Drives the main menu scene. Start runs a one-time setup, then opens a start menu, and every
 * later menu switch goes through the state machine in mFsm. Each menu coroutine follows the same
 * order: raise the super blind, tell the bottom menu the new state, hide the menu being left
 * (mFsm.preState), initialize and bring in the new panels, wait, drop the blind, then run any
 * follow-up such as a reward check. Static fields keep their values across scene loads, so other
 * code can choose the menu shown on the next entry. Starting a game and logging out leave by
 * loading another scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using Stopwatch = System.Diagnostics.Stopwatch;

public class MainScene : MonoBehaviour
{
	public static MainScene ins { get; private set; }
	// 다음 시작 메뉴 // 기본 State.NULL
	static State m_menu_startWith;	
	/// <summary>
	/// Holds the current and previous menu state; every In_Menu_* method compares against
	/// currentState, so selecting the menu already open does nothing.
	/// </summary>
	FSM mFsm = new FSM();	

	public AudioClip clipBGM;

	public GameObject backgroundObject;

	/// <summary>
	/// Static, so once set it stays set for the rest of the process, across scene loads.
	/// </summary>
	static bool m_firstRunMainScene;


	void Awake()
	{
		Application.targetFrameRate = 60;
		GameInfo.CurrentScene = SceneName.Main;
        ins = this;
	}

	void OnDestroy()
	{
		// Clears the static reference only if it still points at this instance, so a newer
		// instance's reference is not wiped.
		if(ins == this)
		{
			ins = null;
		}
	}

	void Start()
	{
		In_Initlize();
	}

	void Start_Editor()
	{
		// When Purchaser.ins is null, readies the language chart and purchaser, then logs in with
		// the saved account and fetches data before initializing; otherwise initializes at once.
		if (Purchaser.ins == null)
		{
			Chart_Lng.Ready();
			Purchaser.Ready();
			Purchaser.ins.Initlize((result) =>
			{

			});

			In_EditorLogin();
		}
		else
		{
			In_Initlize();
		}
	}

	public void MenuChange(State _next)
	{
		// Only shop, gacha, option and ranking are switched here; dogam, notice, stage select and
		// any other state leave the current menu unchanged.
		switch (_next)
		{
			case State.MainScene_Shop:
				In_Menu_Shop();
				break;

			case State.MainScene_Gacha:
				In_Menu_Gacha();
				break;

			case State.MainScene_Option:
				In_Menu_Option();
				break;
			case State.MainScene_Ranking:
				In_Menu_Ranking();
				break;
			case State.MainScene_Dogam:
			case State.MainScene_Notice:
			case State.MainScene_StageSelect:
				break;
		}
	}

	void In_Menu_Option()
	{
		if(mFsm.currentState != State.MainScene_Option)
		{
			// StopAllCoroutines is handed to ChangeState with the new state, and the menu
			// coroutine is started only after that call returns.
			mFsm.ChangeState(State.MainScene_Option, StopAllCoroutines);
			StartCoroutine(Co_Menu_Option());
		}
	}


	void In_Menu_Ranking()
	{
		if(mFsm.currentState != State.MainScene_Ranking)
		{
			mFsm.ChangeState(State.MainScene_Ranking, StopAllCoroutines);
			StartCoroutine(Co_Menu_Ranking());
		}
	}

	// 메뉴 진입 완료 후 처리
	void MenuBringInAfter(State _menu)
	{
		// Called as the last step of each menu coroutine; only ranking and stage select have
		// follow-up work, and other menus return at once.
		switch (_menu)
		{	// 무료 보상은 따로 팝업 띄워야 하니까 define
			case State.MainScene_Ranking:
				MenuBringInAfter_Rank();
				break;
			case State.MainScene_StageSelect:
				StartCoroutine(MenuBringInAfter_Mode());
				break;
		}
	}



	/// <summary>
	/// Declared as a coroutine but does all its work on the first step. If today's daily reward is
	/// not taken, it raises both blinds and sends the check; the reply hides them whether or not it
	/// succeeded, and opens the reward popup only on success.
	/// </summary>
	IEnumerator MenuBringInAfter_Mode()
	{
		if (DailyReward.IsGainedToday_Daily() == false)
		{
			PUiSuperBlind.ins.BringIn(this.gameObject);
			UiNetConnecting.ins.BringIn(this);

			NetManager.Get().DailyReward_Check_Send((result) =>
			{
				PUiSuperBlind.ins.DissMiss(gameObject);
				UiNetConnecting.ins.DissMiss(this);

				if (result.isSuccess)
				{
					UiDailyReward.ins.In_BringIn();
				}
			});
		}
		yield return null;
	}


	/// <summary>
	/// Same flow as the daily check, but for the stage-mode rank reward. The popup decision reads
	/// the cached NetManager.last_rdata_rank_reward_check rather than result.isSuccess.
	/// </summary>
	void MenuBringInAfter_Rank()
	{
		if (DailyReward.IsGainedToday_Rank() == false)
		{
			PUiSuperBlind.ins.BringIn(this.gameObject);
			UiNetConnecting.ins.BringIn(this);

			NetManager.Get().Rank_Reward_Check_Send(Const.MODE_STAGE, (result) =>
			{
				PUiSuperBlind.ins.DissMiss(gameObject);
				UiNetConnecting.ins.DissMiss(this);

				if (NetManager.last_rdata_rank_reward_check.HasReward())
				{
					UiRankReward.ins.In_BringIn();
				}
			});
		}
	}
 
	/// <summary>
	/// Stores which menu Menu_Call should open the next time this scene initializes; only NULL,
	/// StageSelect and Shop are acted on there.
	/// </summary>
	public static void Set_Menu_StartWith(State _target)
	{
		m_menu_startWith = _target;
	}
	public static void Clear_Menu_StartWith()
	{
		m_menu_startWith = State.NULL;
	}

	public void LogOut()
	{
		// Raises the super blind, clears the network session, local player, payment info, saved
		// login and Google sign-in, then loads the Title scene.
		PUiSuperBlind.ins.BringIn(gameObject);

		NetManager.SetLogOut();
		LocalPlayer.ins.LogOut();
		MPay.ins.ClearInfo();

		BackupLoginInfo.Clear();
		PGoogleSigIn.ins.In_LogOut();

		SceneManager.LoadScene("Title");
	}

	IEnumerator MenuDissMiss(State _menu)
	{
		// Waits in unscaled time after hiding: 0.5 s, or 0.3 s for mode select. NULL, and any
		// state without a case such as INITLIZE, hides nothing and returns without waiting.
		if (_menu == State.NULL)
			yield break;

		switch (_menu)
		{
			case State.MainScene_StageSelect:
				yield return MenuDissMiss_Stage();
				break;
			case State.MainScene_Option:
				yield return MenuDissMiss_Option();
				break;
			case State.MainScene_Shop:
				yield return MenuDissMiss_Shop();
				break;
			case State.MainScene_Ranking:
				yield return MenuDissMiss_Rank();
				break;
			case State.MainScene_Gacha:
				yield return MenuDissMiss_Gacha();
				break;
			case State.MainScene_ModeSelect:
				yield return MenuDissMiss_ModeSelect();
				break;
		}
	}

	IEnumerator MenuDissMiss_Option()
	{
		UiOption.ins.In_DissMiss();		
		UiCategoryGuide.ins.In_DissMiss();
		yield return new WaitForSecondsRealtime(0.5f);
	}
	IEnumerator MenuDissMiss_Shop()
	{
		UiShop.ins.In_DissMiss();
		UiCategoryGuide.ins.In_DissMiss();
		UiTopMoney.ins.In_DissMiss();
		yield return new WaitForSecondsRealtime(0.5f);
	}
	IEnumerator MenuDissMiss_Rank()
	{
		UiRank.ins.In_DissMiss();
		UiCategoryGuide.ins.In_DissMiss();
		UiTopMoney.ins.In_DissMiss();

		yield return new WaitForSecondsRealtime(0.5f);
	}
	IEnumerator MenuDissMiss_Gacha()
	{
		UiGacha.ins.In_DissMiss();
		UiCategoryGuide.ins.In_DissMiss();
		UiTopMoney.ins.In_DissMiss();
		yield return new WaitForSecondsRealtime(0.5f);
	}
	IEnumerator MenuDissMiss_ModeSelect()
	{
		UiStageInfo.ins.In_DissMiss();
		UiCategoryGuide.ins.In_DissMiss();
		UiTopMoney.ins.In_DissMiss();
		UiGameMode.ins.In_DissMiss();
		yield return new WaitForSecondsRealtime(0.3f);
	}
	IEnumerator MenuDissMiss_Stage()
	{
		UiStageInfo.ins.In_DissMiss();
		UiGameStagePack.ins.In_DissMiss();
		UiStageArrow.ins.In_DissMiss();
		UiCharacterSelect.ins.In_DissMiss();
		UiCategoryGuide.ins.In_DissMiss();
		UiTopMoney.ins.In_DissMiss();
		yield return new WaitForSecondsRealtime(0.5f);
	}

	///____________________________________________________________________________//
	// 에디터 계정 정보 ( 계정 DB에 연동된 계정으로 로그인 완료 처리)
	///____________________________________________________________________________//
	void In_EditorLogin()
	{
		// Each request in this chain starts only from the previous one's success callback: login,
		// chapter info, character list, item list, then In_Initlize. A failure at any step ends
		// the chain with no retry.
		LocalPlayer.Ready();

		var sData_Login = new SData_Login();
		BackupLoginInfo.LoadFromLocal();
		// Fills the login request with the user code, SNS kind and key loaded from the local
		// backup, so the editor reuses the last saved account.
		sData_Login.SetInfo(BackupLoginInfo.userCode, BackupLoginInfo.snsKind, BackupLoginInfo.snsKey);

		NetManager.Get().Login_Send(sData_Login, (result) =>
		{
			if (result.isSuccess)
			{
				In_Editor_GetStageInfo();
			}
		});
	}
	void In_Editor_GetStageInfo()
	{
		NetManager.Get().GetChapterInfo_Send((_r) =>
		{
			if (_r.isSuccess)
			{
				In_Editor_GetCharacterList();
			}
		});
	}
	void In_Editor_GetCharacterList()
	{
		NetManager.Get().GetCharacterList_Send((_r) =>
		{
			if (_r.isSuccess)
			{
				In_Editor_ItemList();
			}
		});
	}
	void In_Editor_ItemList()
	{
		NetManager.Get().ItemList_Send((_r) =>
		{
			if (_r.isSuccess)
			{
				In_Initlize();
			}
		});
	}

	///____________________________________________________________________________//
	// 초기화 로직들
	///____________________________________________________________________________//
	void In_Initlize()
	{
		// Runs only from the NULL state, so setup happens once per scene instance; any later call
		// is ignored.
		if (mFsm.currentState == State.NULL)
		{
			mFsm.ChangeState(State.INITLIZE, StopAllCoroutines);
			StartCoroutine(Co_Initlize());
		}
	}


	IEnumerator Co_Initlize()
	{
		// Every shared manager and UI singleton is readied before anything uses its ins.
		PGameCam.Ins.Initlize();

		Chart_Manager.IntilizeCommon();

		BuyManager.Ready();
		LocalPlayer.Ready();
		PSoundManager.Ready();
		PUnityAds.Ready();
		PUi.Ready();
		PBackKey.Ready();
		MPay.Ready();

		PUiSuperBlind.Ready();
		UiNetConnecting.Ready();
		UiSceneBlind.Ready();
		UiSequence.Ready();
		UiGameBlind.Ready();
		UiExit.Ready();
		UiAsk.Ready();
		UiGetItem.Ready();
		UiBackBlind.Ready();

		// Both blinds cover the screen during setup.
		PUiSuperBlind.ins.BringIn(gameObject);
		UiSceneBlind.ins.In_BringIn(true, null);

		backgroundObject.SetActive(true);

		// Scaled time here, unlike the unscaled waits in the menu coroutines.
		yield return new WaitForSeconds(0.1f);

		if (GamePlayerInfo.localPlayer == null)
		{
			GamePlayerInfo.MakeLocalPlayer();
		}

		Resources.UnloadUnusedAssets();

		yield return null;

		UiBottomMene.ins.Initlize();
		UiSelectLangue.ins.Initlize();

		// The back key's quit action now opens the exit confirmation through OnTryExit.
		PBackKey.Ins.SetOnQuit(OnTryExit);

		PSoundManager.ins.BGM_FadeIn(clipBGM);

		// The blinds are lifted, auto-refresh switched on and the start menu opened only in this
		// dismiss callback, so no menu appears while the screen is still covered.
		UiSceneBlind.ins.DissMiss(() =>
		{
			PUiSuperBlind.ins.DissMiss(this.gameObject);
			MPay.ins.SetAutoRefresh(true);
			Menu_Call();
		});
	}
	void Menu_Call()
	{
		// Read and cleared before switching, so a start menu applies to one entry only. NULL
		// reaches stage select through In_Menu_Mode; a state without a case, such as Gacha, opens
		// no menu.
		State startMenu = m_menu_startWith;
		Clear_Menu_StartWith();

		switch (startMenu)
		{
			case State.NULL:
				In_Menu_Mode();
				break;
			case State.MainScene_StageSelect:
				In_Menu_Stage();
				break;
			case State.MainScene_Shop:
				In_Menu_Shop();
				break;
		}
	}

	///____________________________________________________________________________//
	// 메뉴 정보 
	///____________________________________________________________________________//

	void In_Menu_Shop()
	{
		if(mFsm.currentState != State.MainScene_Shop)
		{
			mFsm.ChangeState(State.MainScene_Shop, StopAllCoroutines);
			StartCoroutine(Co_Menu_Shop());
		}
		
	}

	void In_Menu_Gacha()
	{
		if(mFsm.currentState != State.MainScene_Gacha)
		{
			mFsm.ChangeState(State.MainScene_Gacha, StopAllCoroutines);
			StartCoroutine(Co_Menu_Gacha());
		}
	}

	public void In_Menu_Stage()
	{
		if(mFsm.currentState != State.MainScene_StageSelect)
		{
			mFsm.ChangeState(State.MainScene_StageSelect, StopAllCoroutines);
			// Records Stage as the last mode so In_Menu_ModeOrStage returns here.
			m_lastSelected_mode = eModeList.Stage;
			StartCoroutine(Co_Menu_Mode_StageSelect());			
		}
	}

	public void In_Menu_ModeOrStage()
	{
		// Every value, including Mode and the default branch, ends in In_Menu_Stage, since
		// In_Menu_Mode forwards there.
		switch(m_lastSelected_mode)
		{
			case eModeList.Mode:
				In_Menu_Mode();
				break;
			case eModeList.Stage:
				In_Menu_Stage();
				break;
			default:
				In_Menu_Mode();
				break;
		}
	}
	public void In_Menu_Mode()
	{
		In_Menu_Stage();
	}

	IEnumerator Co_Menu_Shop()
	{
		PUiSuperBlind.ins.BringIn(gameObject);

		UiBottomMene.ins.ChangeMenu(mFsm.currentState);
		// The previous menu's panels hide before the shop's panels are built.
		yield return MenuDissMiss(mFsm.preState);


		UiTopMoney.ins.In_Initlize();
		UiShop.ins.Initlize();

		yield return null;

		// The money bar is given the shop's currently selected menu.
		UiTopMoney.ins.In_BringIn(UiShop.ins.selectedMenu);
		UiShop.ins.In_BringIn();
		
		UiCategoryGuide.ins.In_BringIn(State.MainScene_Shop);
		
		yield return new WaitForSecondsRealtime(0.5f);
		PUiSuperBlind.ins.DissMiss(gameObject);
		MenuBringInAfter(mFsm.currentState);
	}

	IEnumerator Co_Menu_Ranking()
	{
		PUiSuperBlind.ins.BringIn(gameObject);

		UiBottomMene.ins.ChangeMenu(mFsm.currentState);
		yield return MenuDissMiss(mFsm.preState);
		UiRank.ins.Initlize();

		yield return null;

		UiRank.ins.In_BringIn();
		UiCategoryGuide.ins.In_BringIn(State.MainScene_Ranking);

		yield return new WaitForSecondsRealtime(0.5f);

		PUiSuperBlind.ins.DissMiss(gameObject);
		MenuBringInAfter(mFsm.currentState);
	}
	
	IEnumerator Co_Menu_Option()
	{
		PUiSuperBlind.ins.BringIn(gameObject);

		UiBottomMene.ins.ChangeMenu(mFsm.currentState);
		yield return MenuDissMiss(mFsm.preState);
		UiOption.ins.Initlize();

		yield return null;

		UiOption.ins.In_BringIn();
		UiCategoryGuide.ins.In_BringIn(State.MainScene_Option);

		yield return new WaitForSecondsRealtime(0.5f);
		PUiSuperBlind.ins.DissMiss(gameObject);
		MenuBringInAfter(mFsm.currentState);
	}

	IEnumerator Co_Menu_Gacha()
	{
		PUiSuperBlind.ins.BringIn(gameObject);

		UiBottomMene.ins.ChangeMenu(mFsm.currentState);
		yield return MenuDissMiss(mFsm.preState);
		UiGacha.ins.Initlize();

		yield return null;

		UiGacha.ins.In_BringIn();
		UiCategoryGuide.ins.In_BringIn(State.MainScene_Gacha);
		// Gacha passes CharacterJem to the money bar, while stage and mode select pass Jem.
		UiTopMoney.ins.In_BringIn(eShopMenu.CharacterJem);

		yield return new WaitForSecondsRealtime(0.5f);
		PUiSuperBlind.ins.DissMiss(gameObject);
		MenuBringInAfter(mFsm.currentState);
	}

	IEnumerator Co_Menu_Mode_StageSelect()
	{
		PUiSuperBlind.ins.BringIn(gameObject);

		UiBottomMene.ins.ChangeMenu(mFsm.currentState);
		yield return MenuDissMiss(mFsm.preState);

		UiTopMoney.ins.In_Initlize();
		UiGameStagePack.ins.IntilizeStageItems();
		UiCharacterSelect.ins.Initlize();
		UiCharacterSelect.ins.UpdateNickName();

		yield return null;

		UiCategoryGuide.ins.In_BringIn(mFsm.currentState);
		UiStageInfo.ins.In_BringIn();
		UiTopMoney.ins.In_BringIn(eShopMenu.Jem);
		UiGameStagePack.ins.In_BringIn();
		UiCharacterSelect.ins.In_BringIn();
		UiDeviceStaus.ins.In_BringIn();

		// The waits are split 0.3 s before the stage arrow appears and 0.2 s after, 0.5 s in all
		// like the other menus.
		yield return new WaitForSecondsRealtime(0.3f);
		UiStageArrow.ins.In_BringIn();
		yield return new WaitForSecondsRealtime(0.2f);

		PUiSuperBlind.ins.DissMiss(gameObject);
		MenuBringInAfter(mFsm.currentState);
	}

	IEnumerator Co_Menu_Mode_Select()
	{
		PUiSuperBlind.ins.BringIn(gameObject);

		UiBottomMene.ins.ChangeMenu(mFsm.currentState);
		yield return MenuDissMiss(mFsm.preState);

		UiTopMoney.ins.In_Initlize();
		UiGameMode.ins.Initlize();
		yield return null;

		UiCategoryGuide.ins.In_BringIn(State.MainScene_ModeSelect);
		UiTopMoney.ins.In_BringIn(eShopMenu.Jem);
		UiDeviceStaus.ins.In_BringIn();
		UiGameMode.ins.In_BringIn();

		yield return new WaitForSecondsRealtime(0.5f);
		PUiSuperBlind.ins.DissMiss(gameObject);
		MenuBringInAfter(mFsm.currentState);
	}

	private void ShowNaverNotice()
	{
		// Calls the GLink home only while the static flag is unset, then sets it, so this runs at
		// most once per process.
		if (DidFirstRunMainStage())
		{
			MainStagePassed();
			GLink.sharedInstance().setWidgetStartPosition(false, 60);
			GLink.sharedInstance().executeHome();
		}
	}
	private void MainStagePassed()
	{
		m_firstRunMainScene = true;
	}

	private bool DidFirstRunMainStage()
	{

		// Returns true only while m_firstRunMainScene is still false.
		return !m_firstRunMainScene;
	}

	void OnTryExit()
	{
		PUi.ins.PlayAudioClick();

		UiExit.Ins.In_BringIn((result) =>
		{
			// Quits only when the exit dialog reports Ok; any other result leaves the scene as it
			// is.
			if (result == AskResult.Ok)
			{
				Application.Quit();
			}
		});
	}

	/// <summary>
	/// Set only by In_Menu_Stage; until then it holds the enum's default value.
	/// </summary>
	eModeList m_lastSelected_mode;
	public void In_StartGame()
	{
		// A game can start only from stage select; in every other state this does nothing.
		switch (mFsm.currentState)
		{
			// 튜토리얼 있어서
			case State.MainScene_StageSelect:
				mFsm.ChangeState(State.MAIN_PLAY_GAME, StopAllCoroutines);
				StartCoroutine(Co_StartGame());
				break;
		}
	}




	// 튜토리얼
	IEnumerator Co_StartGame()
	{
		// 튜토리얼 패스
		if(LocalPlayer.ins.localDisk.HasFalg(Const.FLAG_TUTORIAL_WATCHED) == false)
		{
			// The tutorial is shown under the game blind only when the watched flag is missing,
			// and the coroutine waits until the tutorial stops being visible.
			UiGameBlind.ins.In_BringIn(this);

			UiTutorial.Ready();
			yield return null;
			UiTutorial.ins.In_BringIn();
			yield return new WaitWhile(() => UiTutorial.ins.isVisible);

			UiGameBlind.ins.In_DissMiss(this);
		}

		PUiSuperBlind.ins.BringIn(gameObject);

		// The character chosen in the menu is copied to the game-side player before the scene is
		// left.
		GamePlayerInfo.localPlayer.playCharacterId = LocalPlayer.ins.selectedCharacter;

		PSoundManager.ins.BGM_FadeOut();
		// Auto-refresh is switched off and the Game scene loaded only once the scene blind has
		// fully come in.
		UiSceneBlind.ins.In_BringIn(false, () => {
			MPay.ins.SetAutoRefresh(false);
			SceneManager.LoadScene("Game");
		});
	}
}
