/*
 * Runs one spinner round and its fever mode. Swipes arriving through onSwipeEnd add speed up to
 * GLOBAL.fMaxSpeed plus a per-spinner bonus; Update spends that speed each frame as degrees,
 * counting full laps. When speed reaches zero, GameEnd turns laps into score, coins and
 * experience, saves, and opens the result popup. SetFever raises the cap and overlays a fever
 * prefab, and EndFever ends it after a timer or leaves bStopFever for Update when a spin is
 * running. Awake must build the spinner and run Init before bInit admits swipes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using ELNOVO.util;
using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.Platform;
using SP.Popup;
using SP.UI;

namespace SP.Game
{
    public class GameController : MonoBehaviour {
		// 스피너 프리팹
		public GameObject gSpinnerContainer;
		private GameObject gSpinner;
		/// <summary>
		/// Fever overlay parented to the current spinner's base; null outside fever.
		/// </summary>
		private GameObject gSpinnerFever;
		
		// UI 컨트롤러
		public UiController uicontroller;
		
		public GameObject gSwipe;
		public GameObject gEndSpin;
		
		/// <summary>
		/// False until Awake's first Init has finished; onSwipeEnd ignores swipes and Init skips
		/// showing the fever button while it is false.
		/// </summary>
		private bool bInit;
		private bool bSpin;
		/// <summary>
		/// Degrees added to the angle each frame, not scaled by frame time; Update lowers it by
		/// fReductionSpeed per frame.
		/// </summary>
		private float fSpeed;
		private float fSpeedVal;
		private float fSpin;
		private int iSpinCnt;
		private float fReductionSpeed;
		private int iRemainCnt;
		private int iDir;
		private float fLevelSpeed;
		
		
		// 피버 버튼
		public GameObject gFever;
		public GameObject gFeverBG;
		public GameObject gFeverUI;
		/// <summary>
		/// True when fever may end as soon as a spin stops; SetFever clears it and EndFever sets
		/// it.
		/// </summary>
		private bool bStopFever;
		private int iFeverMoveCnt;
		private int iFeverMoveX;
		
		
		// Awake
		void Awake()
		{
			// 스피너 설정
			SetSpinner();
			// 코인 설정
			uicontroller.SetCoin();
			
			// 초기화
			Init();
			// Set only after the first Init, which therefore passed false to SetLevel and did not
			// slide the fever button in.
			bInit = true;
			
			// 피버
			GLOBAL.bFever = false;
			bStopFever = true;
			
			// 방치 보상 팝업이 없을 때 || 만일 피버 버튼 게임에 처음 들어가서 피버 버튼 클릭 시 일일 보상을 쓸 수 있도록
			if (!GLOBAL.bShowRewardPopup && GLOBAL.bDailyRewardShow)
			{
				PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_DAILY);
			}
		}
		
		// On Enable
		void OnEnable()
		{
			// Reward time is loaded on every enable and saved again on every disable.
			DataMgr.Inst.LoadRewardTime();
			if (GLOBAL.bShowRewardPopup){
				PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_LOGIN);
				if (GLOBAL.bDailyRewardShow)
				{
					PopupMgr.Inst.AddWaitPopup(DEFINE.POPUP.POPUP_DAILY);
				}
			}
		}

		// On Disable
		void OnDisable()
		{
			DataMgr.Inst.SaveRewardTime();
		}

		// 피버 버튼 이동
		void FeverBtnMove(bool _bShow)
		{
			if(_bShow){
				// The coroutine subtracts this step each tick, so -12 moves right toward x = 0 and
				// 12 moves left toward -120: from -120, ten ticks show the button.
				iFeverMoveX = -12;
				gFever.SetActive(true);
			}
			else{
				iFeverMoveX = 12;
			}
			// Stopping and starting both use the string name, so a move in progress is cancelled
			// before the opposite move begins.
			StopCoroutine("moveFeverBtn");
			StartCoroutine("moveFeverBtn", _bShow);
		}
		
		// 피버 버튼 이동
		IEnumerator moveFeverBtn(bool _bShow)
		{
			yield return new WaitForSeconds(DEFINE.SLIDE_OUT_TIME/ 10);
			
			gFever.GetComponent<RectTransform>().anchoredPosition = new Vector2(gFever.GetComponent<RectTransform>().anchoredPosition.x - iFeverMoveX, 334);
			if(_bShow){
				if(gFever.GetComponent<RectTransform>().anchoredPosition.x < 0){
					// Each tick starts the next as a new coroutine until the target is passed;
					// hiding ends by deactivating the button.
					StartCoroutine("moveFeverBtn", _bShow);
				}
			}
			else{
				if(gFever.GetComponent<RectTransform>().anchoredPosition.x > -120){
					StartCoroutine("moveFeverBtn", _bShow);
				}
				else{
					gFever.SetActive(false);
				}
			}
		}
		
		// 피버 시작
		public void SetFever()
		{
			FeverBtnMove(false);
			gFeverBG.SetActive(true);
			gFeverUI.SetActive(true);
			uicontroller.SetFeverGuage(true);
			GLOBAL.bFever = true;
			bStopFever = false;
			// Multiplies the current cap; EndFeverSet rebuilds it from the speed level instead of
			// dividing back.
			GLOBAL.fMaxSpeed *= 1.5f;
			uicontroller.SetMultiplier();
			
			if(GLOBAL.bSpecialSpinner){
				string name = "Spinner/Fever_Sp_" + Utils.formatNumber4(GLOBAL.iSelectSpecialSpinnerIdx);
				gSpinnerFever = Utils.LoadPrefab(gSpinner.GetComponent<Spinner>().GetBase(), name, new Vector3(0,0,0));
				gSpinnerFever.transform.localRotation = new Quaternion(0,0,0,0);
			}
			else{
				// Regular spinners share one fever overlay per group of five indices: index 12
				// loads "Spinner/Fever_02".
				string name = "Spinner/Fever_" + Utils.formatNumber4(GLOBAL.iSelectSpinnerIdx / 5);
				gSpinnerFever = Utils.LoadPrefab(gSpinner.GetComponent<Spinner>().GetBase(), name, new Vector3(0,0,0));
				gSpinnerFever.transform.localRotation = new Quaternion(0,0,0,0);
			}
			
			CoinEffMgr.Inst.StartFeverEff();
			StartCoroutine("EndFever");
		}
		
		// 피버 종료
		private IEnumerator EndFever()
		{
			yield return new WaitForSeconds(DEFINE.FEVER_TIME + 1);
			
			// During a spin only the flag is set, and Update ends fever once the spin stops.
			if(bSpin){
				bStopFever = true;
			}
			else{
				bStopFever = true;
				EndFeverSet();
			}
		}
		
		// 피버 종료 설정
		void EndFeverSet()
		{
			GLOBAL.bFever = false;
			// Recomputed from 36.5 plus iSpeedLevel times DEFINE.SPEED_AMOUND, which also drops
			// the 1.5 fever factor.
			GLOBAL.fMaxSpeed = 36.5f + GLOBAL.iSpeedLevel * DEFINE.SPEED_AMOUND;
			GLOBAL.iMultiplier = GLOBAL.iLevel;
			uicontroller.EndFeverColor();
			uicontroller.SetMultiplier();
			
			Destroy(gSpinnerFever);
			gSpinnerFever = null;
			
			gFeverBG.SetActive(false);
			gFeverUI.SetActive(false);
		}
		
		// 스피너 설정
		public void SetSpinner()
		{
			// Destroy takes effect at the end of the frame; the field is cleared at once so the
			// new instance can be assigned.
			if(gSpinner != null){
				Destroy(gSpinner);
				gSpinner = null;
			}
			
			if(GLOBAL.bSpecialSpinner){
				// Special spinners get a bonus of index plus 15; regular ones get index / 3, so
				// index 7 gives about 2.33.
				fLevelSpeed = GLOBAL.iSelectSpecialSpinnerIdx + 15;
				string name = "Spinner/Spinner_Sp_" + Utils.formatNumber4(GLOBAL.iSelectSpecialSpinnerIdx);
				gSpinner = Utils.LoadPrefab(gSpinnerContainer, name, new Vector3(0,0,0));
				
				if(GLOBAL.bFever){
					Destroy(gSpinnerFever);
					gSpinnerFever = null;
					
					string fever_name = "Spinner/Fever_Sp_" + Utils.formatNumber4(GLOBAL.iSelectSpecialSpinnerIdx);
					gSpinnerFever = Utils.LoadPrefab(gSpinner.GetComponent<Spinner>().GetBase(), fever_name, new Vector3(0,0,0));
					gSpinnerFever.transform.localRotation = new Quaternion(0,0,0,0);
				}
			}
			else{
				fLevelSpeed = GLOBAL.iSelectSpinnerIdx / 3f;
				// Index 7 yields "Spinner/Spinner01_02": group index / 5 and variant index % 5,
				// each padded to two digits.
				string name = "Spinner/Spinner" + Utils.formatNumber4(GLOBAL.iSelectSpinnerIdx / 5) + "_" + Utils.formatNumber4(GLOBAL.iSelectSpinnerIdx % 5);
				gSpinner = Utils.LoadPrefab(gSpinnerContainer, name, new Vector3(0,0,0));
				
				if(GLOBAL.bFever){
					Destroy(gSpinnerFever);
					gSpinnerFever = null;
					
					string fever_name = "Spinner/Fever_" + Utils.formatNumber4(GLOBAL.iSelectSpinnerIdx / 5);
					gSpinnerFever = Utils.LoadPrefab(gSpinner.GetComponent<Spinner>().GetBase(), fever_name, new Vector3(0,0,0));
					gSpinnerFever.transform.localRotation = new Quaternion(0,0,0,0);
				}
			}
		}
		
		// 초기화
		public void Init()
		{
			bSpin = false;
			fSpeed = 0;
			fSpin = 0;
			iSpinCnt = 0;
			fReductionSpeed = 0.06f;
			iRemainCnt = GLOBAL.iMaxSwipe;
			if(GLOBAL.bSpecialSpinner){
				fLevelSpeed = GLOBAL.iSelectSpecialSpinnerIdx + 15;
			}
			else{
				fLevelSpeed = GLOBAL.iSelectSpinnerIdx / 3f;
			}
			
			gEndSpin.SetActive(false);
			gSwipe.SetActive(true);
			uicontroller.SetSpeed(0);
			uicontroller.SetTotalCnt(0);
			uicontroller.SetRemainCnt(iRemainCnt);
			uicontroller.SetLevel(bInit);
			uicontroller.SetBest(false);
			
			// The fever button slides in only after the first Init, outside fever, and when it is
			// not already showing.
			if(bInit && !GLOBAL.bFever && !gFever.activeSelf){
				FeverBtnMove(true);
			}
			
			// 레벨 정보 재계산
			LevelMgr.Inst.CalculateAll();
			
		}
		
		// 횟수 추가
		public void AddRemainCnt(int _cnt)
		{
			iRemainCnt += _cnt;
			uicontroller.SetRemainCnt(iRemainCnt);
		}
		
		// 스윕 결과 처리
		public void onSwipeEnd(float _fSpeedVal, int _iDir)
		{
			// 보상 팝업 떠있을 시 무시
			if( GLOBAL.bPopupShow || GLOBAL.bSlideShow ){
				return;
			}
			
			// 가속도 감소
			fSpeedVal = _fSpeedVal * 0.9f;
			
			// 초기화되지 않았을 때 무시
			if(bInit == false)
				return;
			
			if(!GLOBAL.bFever && gFever.activeSelf)
				FeverBtnMove(false);
			
			// 첫 게임 시작
			if(GLOBAL.bFirst){
				Analytics.Inst.onFirstGameStart();
			}
			
			// 방향 계산. 현재는 무조건 1로 스핀 횟수가 늘어나도록 함
			_iDir = 1;
			
			// 횟수 남아있을 경우만 처리 
			if(iRemainCnt != 0){
				// 현재 남은 횟수 감소
				iRemainCnt--;
				bSpin = true;
				// Worked: fMaxSpeed 36.5, fLevelSpeed 2 and a swipe value of 0.5 (0.45 after the
				// 0.9 factor) add 17.325; a third such swipe would reach 51.975 and be clamped to
				// 38.5.
				fSpeed += _iDir * (GLOBAL.fMaxSpeed + fLevelSpeed) * fSpeedVal;
				if(fSpeed > GLOBAL.fMaxSpeed + fLevelSpeed){
					fSpeed = GLOBAL.fMaxSpeed + fLevelSpeed ;
				}
				if(fSpeed < -(GLOBAL.fMaxSpeed + fLevelSpeed)){
					fSpeed = -(GLOBAL.fMaxSpeed + fLevelSpeed);
				}
				
				// Spending the last swipe swaps the swipe panel for the end-spin button, and later
				// swipes are ignored while the count is zero.
				if(iRemainCnt == 0){
					gSwipe.SetActive(false);
					gEndSpin.SetActive(true);
				}
				
				uicontroller.SetRemainCnt(iRemainCnt);
			}
		}
		
		// 스핀 상태 갱신
		void Update () {
			if(bSpin){
				// 스핀 속도 감소
				fSpeed -= fReductionSpeed;
				
				// 회전 각도 누적
				fSpin += fSpeed;
				// Every full lap of the frame is counted, also at a speed over 360 per frame.
				while(fSpin >= 360){
					fSpin -= 360;
					
					// 스핀 횟수 증가 및 전광판 반영
					iSpinCnt ++;
					uicontroller.SetTotalCnt(iSpinCnt);
					
					// 스핀 사운드
					SoundMgr.Inst.PlaySpin(fSpeed);
					
					// 베스트 갱신 시 텍스트 표시 처리
					if(iSpinCnt > GLOBAL.iBestScore && iRemainCnt == 0){
						// The best marker appears only once no swipes remain.
						uicontroller.SetBest(true);
					}
					
					CoinEffMgr.Inst.SetSpinEff(fSpeed);
					uicontroller.SetBG(fSpeed, false);
				}
				
				// 스핀 속도 반영
				if(fSpeed <= 0){
					// Stopping ends the round even with swipes left; those are dropped by zeroing
					// iRemainCnt.
					fSpeed = 0;
					bSpin = false;
					iRemainCnt = 0;
					// GameEnd runs before EndFeverSet, so it still sees GLOBAL.bFever and the
					// fever multiplier when it pays coins.
					GameEnd();
					
					if(GLOBAL.bFever && bStopFever){
						EndFeverSet();
					}
				}
				else{
					gSpinner.GetComponent<Spinner>().Spin(fSpeed);
				}
				
				// 속도 표시 전광판
				uicontroller.SetSpeed((int)(fSpeed * 10));
				
			}
		}
		
		// 게임 종료
		void GameEnd()
		{
			GLOBAL.iScore = iSpinCnt;
			
			// 최고 스코어 갱신
			if(GLOBAL.iScore > GLOBAL.iBestScore){
				GLOBAL.iBestScore = GLOBAL.iScore;
				GLOBAL.iBestSpinnerIdx = GLOBAL.iSelectSpinnerIdx;
			}
			
			// 최종 코인 계산
			if(GLOBAL.bFever){
				// Coins are laps times multiplier, doubled in fever: 120 laps at multiplier 3 in
				// fever give 720.
				GLOBAL.biEarnedCoin = new T_BigInteger(GLOBAL.iScore * GLOBAL.iMultiplier * 2);
			}
			else{
				GLOBAL.biEarnedCoin = new T_BigInteger(GLOBAL.iScore * GLOBAL.iMultiplier);
			}
			
			// 코인에 계산된 코인 더해주기
			GLOBAL.biCoin += GLOBAL.biEarnedCoin;
			
			// 경험치 갱신
			GLOBAL.fExp += GLOBAL.iScore;
			
			// Data is saved before the result popup opens, and any open popup is hidden first.
			DataMgr.Inst.SaveData();
			
			if(GLOBAL.bPopupShow){
				PopupMgr.Inst.HidePopup();
			}
			
			PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_RESULT);
		}
		
		public void EndSpin()
		{
			if(bSpin){
				Debug.Log("11111");
				// Sets speed to 2 whether the spin is faster or slower, which leaves about 32 more
				// degrees before the stop, so at most one more lap.
				fSpeed = 2;
				gEndSpin.SetActive(false);
				
				CoinEffMgr.Inst.SetSpinEff(fSpeed);
				uicontroller.SetBG(fSpeed, false);
			}
		}
    }
}
