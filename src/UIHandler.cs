/*
 * Drives the game's screens through one UIHandler instance: menu, character selection, gameplay
 * HUD, a timed revive offer and the level-fail page. Every button press arrives through
 * OnButtonClick. It dispatches on the button name together with StaticVariables.mGameState, so a
 * press does nothing until an opening page has handed the matching state to PopUpAnimation's entry
 * coroutine. Each page sets the state to None while it opens. Ads, purchases, sharing and Play
 * Games requests go to ExternalInterfaceHandler, and their results come back through
 * OnReturnFromAdSetup. Scoring, best-score tracking, the environment color cycle and a full-screen
 * fade overlay are also run here, mostly through iTween callbacks named by string.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIHandler : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake; if several UIHandlers exist, the last one to wake is kept.
	/// </summary>
	public static UIHandler Instance;

	[Header ("PAGES:")]
	public GameObject obj_Menu;
	public GameObject obj_LF;

	public GameObject obj_Resume;
	public GameObject obj_Characters;


	public GameObject obj_UnlockCharacters;

	public GameObject obj_CharactersUnlocked;
	public GameObject obj_InGame;
	public GameObject obj_Rate;
	public GameObject obj_Share;
	public Text str_SignIn;

	[Header ("REVIVE")]
	public Image img_ResumeTimer;
	public Text txt_ResumeTimer;
	bool isStartResumeTimer;
	/// <summary>
	/// Length of the revive countdown in seconds; _fResumeTimer counts down from it and the ring
	/// fill is their ratio.
	/// </summary>
	float _fResumeTimerRef = 5.0f;
	float _fResumeTimer;
	/// <summary>
	/// Allows one revive offer per run: CheckForResumePopUp clears it when the offer is shown, and
	/// OnPlayClick sets it again.
	/// </summary>
	bool isShowResume = true;


	[Header ("Level Fail:")]
	public Text txt_LFscoreVal;
	public Text txt_LFBestScore;
	public Text txt_Rate;
	public Text txt_Share;

	[Header ("MENU:")]
	public GameObject obj_UnlockBtn;
	public GameObject obj_FBShare;
	public GameObject obj_NoAds;
	public Image img_SelectedCharacter;
	public Image img_Sound;
	public Sprite[] spr_Sounds;
	public GameObject obj_NewCharacterIndication;
	public Text txt_BestScoreMenu;
	public Image img_CharactersUnlocked;
	[HideInInspector]
	public bool isShowUnlockedCharacter;
	[HideInInspector]
	public int iLastUnlockedCharacter;

	[Header ("Charcter Selection:")]
	public CanvasGroup[] _AllCharacters;
	public string[] str_UnlockConditions;
	public Sprite[] spr_Character2D;
	public Text txt_UnlockCondition;
	public Image img_UnlockCharacterImg;

	[Header ("Scoring Part:")]
	public Text txt_Score;
	public Text txt_ScoreFade;
	public Text txt_Apprecation;
	public string[] string_apprecation;
	public GameObject obj_Instruction;
	/// <summary>
	/// Lets the NEW BEST notice fire at most once per run; ShowMenuPage and OnRetryClick reset it.
	/// </summary>
	bool isBest = false;

	[Header ("COLOR CHANGING:")]
	public Color[] _ColorsInenvi_Light;
	public Color[] _ColorsInenvi_Normal;
	/// <summary>
	/// Shared index into both color arrays; changeColor advances it before use, so with two or more
	/// colors the first applied is index 1.
	/// </summary>
	int iColor = 0;
	public Material[] mat_toChangeColor;
	public GameObject[] obj_Colorchange;
	public GameObject camObj;

	[Header ("FADE VALUES:")]
	public CanvasGroup fadeAlpha;


	void Awake() {
		
		// State None means no button responds until a page finishes opening; OnFadeOut starts the
		// overlay opaque and clears it over 0.2 s.
		Instance = this;

		StaticVariables.mGameState = e_GAME_STATE.None;
		OnFadeOut();
	}

	void Start () {
		
		StartCoroutine(ShowMenuPage(0.1f));
		SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.Menu);
		ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.Menu);

		// The sign-in label is set 0.25 s after start from the current Play Games sign-in state.
		Invoke("CheckForSignIn",0.25f);
	}
	
	// Update is called once per frame
	void Update () {
		UpdateOnRevive();
	}

	public void OnButtonClick(string _btnName) {
		
		// The click sound plays even when the name matches nothing in the current state.
		SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
		switch(StaticVariables.mGameState) { 
		case e_GAME_STATE.Resume:
			if(_btnName == "Yes") {
				// The result returns later through OnReturnFromAdSetup while the countdown keeps
				// running; if it expires first, OnCancelResume sets state None and
				// OnResumeVideoSuccess then returns early.
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ResumeVideoAds,OnReturnFromAdSetup);
			}
			else if (_btnName == "No" ) { 
				OnCancelResume();
			}
			break;

		case e_GAME_STATE.LevelFailed:
			if(_btnName == "Menu") {
				// Score is zeroed here, before leaving the page, so the HUD shows 0 on the next
				// run.
				StaticVariables.i_ScoreVal = 0;
				txt_Score.text = "" + StaticVariables.i_ScoreVal;
				OnMenuClick();
			}
			if(_btnName == "Retry") {
				StaticVariables.i_ScoreVal = 0;
				txt_Score.text = "" + StaticVariables.i_ScoreVal;
				OnRetryClick();
			}
			if(_btnName == "Rate") {
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate,null);
				// The rate popup closes itself 0.5 s after the request is sent.
				Invoke("CloseRate",0.5f);
			}
			if(_btnName == "Share") {
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare,null);
				Invoke("CloseShare",0.5f);
			}
			if(_btnName == "CloseRate"){
				CloseRate();
			}
			if(_btnName == "CloseShare") {
				CloseShare();
			}

			break;

		case e_GAME_STATE.Menu:
			if (_btnName == "Play") {
				OnPlayClick();
			}
			else if (_btnName == "Characters") {
				obj_Menu.SetActive(false);
				// State stays None while the selection page animates in; its entry coroutine is
				// given Characters.
				StaticVariables.mGameState = e_GAME_STATE.None;
				StartCoroutine(ShowCharacterSelection());
			}
			else if(_btnName == "UnlockAll") {
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades,OnReturnFromAdSetup);
			}
			else if(_btnName == "Share") {
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FB_Share_NEWSDK,null);
			}
			else if(_btnName == "NoAds") {
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.NoAds,OnReturnFromAdSetup);
			}
			else if(_btnName == "MoreGames") {
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames,null);
			}
			else if(_btnName == "Sounds") {
				SoundsHandler.Instance.ChangeSoundState();
				SetSoundState();
			}
			else if(_btnName == "OK") {
				CloseCharactersUnlocked();
			}
			else if(_btnName == "SignIn") {
				ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SignIn,0);
			}
			else if(_btnName == "Leaderboard") {
				ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.ShowLeaderboard,0);
			}
			else if(_btnName == "Achievements") {
				ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.ShowAchievement,0);
			}
			break;

		case e_GAME_STATE.Characters:
			// Names "1" to "12" are 1-based character numbers.
			if(_btnName == "1") {
				CheckForUnlocks(1);
			}
			else if(_btnName == "2") {
				CheckForUnlocks(2);
			}
			else if(_btnName == "3") {
				CheckForUnlocks(3);
			}
			else if(_btnName == "4") {
				CheckForUnlocks(4);
			}
			else if(_btnName == "5") {
				CheckForUnlocks(5);
			}
			else if(_btnName == "6") {
				CheckForUnlocks(6);
			}
			else if(_btnName == "7") {
				CheckForUnlocks(7);
			}
			else if(_btnName == "8") {
				CheckForUnlocks(8);
			}
			else if(_btnName == "9") {
				CheckForUnlocks(9);
			}
			else if(_btnName == "10") {
				CheckForUnlocks(10);
			}
			else if(_btnName == "11") {
				CheckForUnlocks(11);
			}
			else if(_btnName == "12") {
				CheckForUnlocks(12);
			}
			else if(_btnName == "Back") {
				// Also reached from CheckForUnlocks after a character is picked.
				obj_Characters.SetActive(false);
				StaticVariables.mGameState = e_GAME_STATE.None;
				StartCoroutine(ShowMenuPage());
			}
			else if(_btnName == "MoreGames") {
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames,null);
			}
			else if(_btnName == "OK") {
				CloseUnlockCharacters();
			}
			break;

		}

	}
	/// <summary>
	/// Callback from ExternalInterfaceHandler; unlocking all writes one '1' per character for all
	/// twelve, then hides buttons that no longer apply.
	/// </summary>
	public void OnReturnFromAdSetup(eBUTTON_CALL_STATE mState){
		if(mState == eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades) {
			StaticVariables.str_CharacterUnlockedState = "111111111111";
			CheckForButtonVisibility();
		}
		else if(mState == eBUTTON_CALL_STATE.NoAds) {
			CheckForButtonVisibility();
		}
		else if(mState == eBUTTON_CALL_STATE.FBShare) {
			CheckForButtonVisibility();
		}
		else if (mState == eBUTTON_CALL_STATE.ResumeVideoAds) {
			OnResumeVideoSuccess();
		}
	}

	void CheckForSignIn(){
		if(PlayGameServicesHandler.Instance.IsSignedIn()) {
			SignedInResponse();
		}
		else 
			SignedOutResponse();
	}
	public void SignedInResponse(){
		str_SignIn.text = "Sign Out";
	}
	public void SignedOutResponse(){
		str_SignIn.text = "Sign In";
	}





	/// <summary>
	/// Called when a run ends. The first end in a run opens the revive offer with a full ring and
	/// label "5" (ceiling of 5.0); a second end goes straight to the level-fail page.
	/// </summary>
	public void CheckForResumePopUp() { 
		HideIns();
		if (isShowResume) {
			
			isShowResume = false;
			isStartResumeTimer = true;
			_fResumeTimer = _fResumeTimerRef;
			img_ResumeTimer.fillAmount = 1.0f;
			txt_ResumeTimer.text =""+Mathf.CeilToInt(_fResumeTimer);
			StaticVariables.mGameState = e_GAME_STATE.None;
			obj_Resume.SetActive(true);
			StartCoroutine(obj_Resume.GetComponent<PopUpAnimation>().OnEntryAnimation(e_GAME_STATE.Resume,0)); 
		}else { 
			ShowLevelFail();
		}
	}

	void OnResumeVideoSuccess() {
		// Ignores a late ad result once the offer is closed, for example after the timer ran out.
		if(StaticVariables.mGameState != e_GAME_STATE.Resume) {
			return;
		}
		isStartResumeTimer = false;
		StaticVariables.mGameState = e_GAME_STATE.GamePlay;
		obj_Resume.SetActive(false);
		PlayerController.Instance.ResetAfterResumeVideo();
	}

	void OnCancelResume() {
		isStartResumeTimer = false;
		StaticVariables.mGameState = e_GAME_STATE.None;
		obj_Resume.SetActive(false);
		ShowLevelFail();
	}

	/// <summary>
	/// Per-frame countdown: with 2.5 s left the fill is 2.5/5 = 0.5 and the label shows 3; at zero
	/// or below the offer is cancelled, which also stops the timer.
	/// </summary>
	void UpdateOnRevive () {
		if (isStartResumeTimer) {
			_fResumeTimer -= Time.deltaTime;
			img_ResumeTimer.fillAmount = _fResumeTimer/_fResumeTimerRef;
			txt_ResumeTimer.text =""+Mathf.CeilToInt(_fResumeTimer);

			if(_fResumeTimer <= 0) {
				OnCancelResume();
			}
		}
	}
	void ShowLevelFail(){
		
		// Best score is raised before it is submitted-adjacent work and before the best label is
		// written below.
		if(StaticVariables.i_ScoreVal > StaticVariables.iBestScore) {
			StaticVariables.iBestScore = StaticVariables.i_ScoreVal;
		}
		ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitScore,StaticVariables.i_ScoreVal);
		obj_InGame.SetActive(false);
		obj_LF.SetActive (true);
		StaticVariables.mGameState = e_GAME_STATE.None;
		SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.LevelFail);
		StartCoroutine(obj_LF.GetComponent<PopUpAnimation>().OnEntryAnimation(e_GAME_STATE.LevelFailed,0)); 
		ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelComplete);
		changeScoreVal(0);
		// The score label counts up from 0 to the final score over 1 s, iTween calling
		// changeScoreVal each step.
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",StaticVariables.i_ScoreVal,"onupdate","changeScoreVal","onupdatetarget",gameObject,"time",1,"easetype",iTween.EaseType.linear));
		txt_LFBestScore.text = ""+StaticVariables.iBestScore;
		Invoke("CheckForRateShare",0.5f);
	}
	void CheckForRateShare(){
		// Each prompt shows only if not yet done and the games-played total is listed in
		// AdsManager; both can open together.
		if((AdsManager.Instance.IsRated == false) && (AdsManager.Instance.rateLevels.Contains(StaticVariables.iTotalGamesPlayed))){
			ShowRate();
		}
		if((AdsManager.Instance.IsShared ==false) &&  (AdsManager.Instance.shareLevels.Contains(StaticVariables.iTotalGamesPlayed))){
			ShowShare();
		}
	}
	void ShowRate () {
		txt_Rate.text = ""+AdsManager.Instance.rateMessage;
		obj_Rate.SetActive(true);
		StartCoroutine(obj_Rate.GetComponent<PopUpAnimation>().OnEntryAnimation(e_GAME_STATE.LevelFailed,0)); 
	}
	void CloseRate () {
		obj_Rate.SetActive(false);
	}
	void ShowShare () {
		txt_Share.text = ""+AdsManager.Instance.shareMessage;
		obj_Share.SetActive(true);
		StartCoroutine(obj_Share.GetComponent<PopUpAnimation>().OnEntryAnimation(e_GAME_STATE.LevelFailed,0)); 
	}
	void CloseShare () {
		obj_Share.SetActive(false);
	}
	/// <summary>
	/// Public because iTween reaches it by name; it sends the tweened value as a float.
	/// </summary>
	public void changeScoreVal(float val){
		// The cast drops the fraction, so a tweened 12.7 shows as 12.
		txt_LFscoreVal.text = ""+(int)val;
	}
	void CloseLevelFail(){
			StaticVariables.mGameState = e_GAME_STATE.None;
			obj_LF.SetActive(false); 
	}

	void OnMenuClick() {
		CloseLevelFail();
		PlayerController.Instance.ResetAfterMenuClick();
		PathManager.Instance.ResetAllDatasOnMenuPage();
		StartCoroutine(ShowMenuPage(0.1f));

	}

	/// <summary>
	/// OnPlayClick and CloseLevelFail both run 0.1 s later; the score was already zeroed by
	/// OnButtonClick's Retry branch.
	/// </summary>
	void OnRetryClick () {
		isBest = false;
		PlayerController.Instance.ResetAfterMenuClick();
		PathManager.Instance.ResetAllDatasOnMenuPage();
		Invoke("OnPlayClick",0.1f);
		Invoke("CloseLevelFail",0.1f);
	}

	void SetSoundState () {
		// iSoundStatus is used directly as an index, so it must be within spr_Sounds.
		img_Sound.sprite = spr_Sounds[StaticVariables.iSoundStatus];
	}


	/// <summary>
	/// Page contents are filled before the delay; the state becomes None only after it, and the
	/// entry coroutine gets Menu. The camera follow is disabled 0.25 s after the page appears, and
	/// OnPlayClick enables it again.
	/// </summary>
	IEnumerator ShowMenuPage (float delay = 0) {
		isBest = false;
		SetSoundState();
		txt_BestScoreMenu.text = ""+StaticVariables.iBestScore;
		// iSelectedCharacter is 1-based, hence the -1.
		img_SelectedCharacter.sprite = spr_Character2D[StaticVariables.iSelectedCharacter-1];	
		CheckForButtonVisibility();
		changeColor();

		yield return new WaitForSeconds(delay);
		StaticVariables.mGameState = e_GAME_STATE.None;
		obj_Menu.SetActive(true); 
		StartCoroutine(obj_Menu.GetComponent<PopUpAnimation>().OnEntryAnimation(e_GAME_STATE.Menu,0));
		yield return new WaitForSeconds(0.1f);
		if(isShowUnlockedCharacter) {
			showCharactersUnlocked();
			obj_NewCharacterIndication.SetActive(true);
		}
		else {
			obj_NewCharacterIndication.SetActive(false);
		}	
		yield return new WaitForSeconds(0.15f);		    
	    camObj.GetComponent<PlayerCamera2D>().enabled =false;
	}
 
	void OnPlayClick () {
		// A new run gets one revive offer again.
		isShowResume = true;
	    camObj.GetComponent<PlayerCamera2D>().enabled =true;
		StaticVariables.mGameState = e_GAME_STATE.None;
		obj_Menu.SetActive(false);
		changeColor();
		// State stays None for 0.15 s before gameplay state is set.
		Invoke("SetGamePlayState",0.15f);
		obj_InGame.SetActive(true);
		// This count feeds the rate/share checks and the games-played unlock texts.
		StaticVariables.iTotalGamesPlayed = StaticVariables.iTotalGamesPlayed + 1;
		SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.Theme1);
		ShowIns();
		ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.GamePlay);

	}

	void SetGamePlayState () {
		StaticVariables.mGameState = e_GAME_STATE.GamePlay;
	}


	/// <summary>
	/// Only hides buttons, never shows them: the unlock button when all twelve are unlocked, and No
	/// Ads once the PlayerPrefs key reads "success".
	/// </summary>
	void CheckForButtonVisibility() { 
		if(StaticVariables.str_CharacterUnlockedState == "111111111111") {
			obj_UnlockBtn.SetActive(false);
		}
		if(PlayerPrefs.GetString("NoAdsRequired") == "success") {
			obj_NoAds.SetActive(false);
		}


	}

	void showCharactersUnlocked () {
		// Cleared first so the popup appears once per unlock.
		isShowUnlockedCharacter = false;
		StaticVariables.mGameState = e_GAME_STATE.None;
		obj_CharactersUnlocked.SetActive(true);
		img_CharactersUnlocked.sprite = spr_Character2D[iLastUnlockedCharacter-1];
		StartCoroutine(obj_CharactersUnlocked.GetComponent<PopUpAnimation>().OnEntryAnimation(e_GAME_STATE.Menu,0));
	}
	void CloseCharactersUnlocked () {
		obj_CharactersUnlocked.SetActive(false);
	}
	IEnumerator ShowCharacterSelection (float delay = 0) {
		// Unlocked characters show at full alpha and locked ones at 0.3; the unlock string needs
		// at least _AllCharacters.Length characters.
		for ( int i = 0; i < _AllCharacters.Length; i++) {
			if(StaticVariables.str_CharacterUnlockedState.Substring(i,1) == "1"){
				_AllCharacters[i].alpha = 1;
			}else {
				_AllCharacters[i].alpha = 0.3f;
			}
		}
		yield return new WaitForSeconds(delay);
		StaticVariables.mGameState = e_GAME_STATE.None;
		obj_Characters.SetActive(true);
		StartCoroutine(obj_Characters.GetComponent<PopUpAnimation>().OnEntryAnimation(e_GAME_STATE.Characters,0));
	}
	void CheckForUnlocks (int no) {
		// An unlocked pick is stored and the page closed via OnButtonClick("Back"), which works
		// because the state is Characters here.
		if(StaticVariables.str_CharacterUnlockedState.Substring(no-1,1) == "1"){
			StaticVariables.iSelectedCharacter = no;
			OnButtonClick("Back");
			PlayerController.Instance.SetSelectedCharacter();
		}
		else {
			txt_UnlockCondition.text = ""+str_UnlockConditions[no-1];
			img_UnlockCharacterImg.sprite = spr_Character2D[no-1];
			showUnlockCharacters();
			// For characters 3, 5, 7, 9 and 11 the stored condition is replaced with progress,
			// e.g. 7 games played and no = 3 gives "Play 7/10 games".
			if(no == 3) {
				txt_UnlockCondition.text = "Play "+StaticVariables.iTotalGamesPlayed+"/10 games";	
			}
			if(no == 5) {
				txt_UnlockCondition.text = "Play "+StaticVariables.iTotalGamesPlayed+"/35 games";
			}
			if(no == 7) {
				txt_UnlockCondition.text = "Play "+StaticVariables.iTotalGamesPlayed+"/50 games";		
			}
			if(no == 9) {
				txt_UnlockCondition.text = "Play "+StaticVariables.iTotalGamesPlayed+"/100 games";		
			}
			if(no == 11) {
				txt_UnlockCondition.text = "Play "+StaticVariables.iTotalGamesPlayed+"/500 games";		
			}
		}
	}

	void showUnlockCharacters() {
		StaticVariables.mGameState = e_GAME_STATE.None;
		obj_UnlockCharacters.SetActive(true);
		StartCoroutine(obj_UnlockCharacters.GetComponent<PopUpAnimation>().OnEntryAnimation(e_GAME_STATE.Characters,0));
	}
	void CloseUnlockCharacters() {
		obj_UnlockCharacters.SetActive(false);
	}
	void ShowIns() {
		obj_Instruction.SetActive(true);
		// Hidden after 5 s, or earlier by CheckForResumePopUp.
		Invoke("HideIns",5);
	}
	void HideIns() {
		obj_Instruction.SetActive(false);
	}
	/// <summary>
	/// Adds val to the run score and refreshes the HUD. Gains above 1 also float a "+val" label;
	/// any running iTweens on it are destroyed first so a new gain restarts the move and fade from
	/// scratch.
	/// </summary>
	public void UpdateScore(int val,bool isShowText){
		StaticVariables.i_ScoreVal = StaticVariables.i_ScoreVal + val ;
		txt_Score.text = ""+StaticVariables.i_ScoreVal;
		if(val > 1) {
			if(txt_ScoreFade.GetComponent<iTween>() != null) {
				iTween[] oldAnim = txt_ScoreFade.gameObject.GetComponents<iTween>();	
				foreach (iTween anim in oldAnim) {
					Destroy(anim);
				}
			}
			txt_ScoreFade.text = "+"+val;
			txt_ScoreFade.GetComponent<CanvasGroup>().alpha = 1;
			txt_ScoreFade.GetComponent<RectTransform>().anchoredPosition = new Vector2(50,0);
			// Rises to local y 300 over 1 s while the fade below runs from 1 to 0 over 0.6 s after
			// a 0.45 s delay.
			iTween.MoveTo(txt_ScoreFade.gameObject,iTween.Hash("y",300,"easetype",iTween.EaseType.linear,"time",1f,"islocal",true));
			iTween.ValueTo(txt_ScoreFade.gameObject,iTween.Hash("from",1.0f,"to",0f,"easetype",iTween.EaseType.linear,"time",0.6f,"delay",0.45f,"onupdate","ChangeFade","onupdatetarget",gameObject));
		}
		if(isShowText) {
			txt_Apprecation.text = ""+string_apprecation[Random.Range(0,string_apprecation.Length)];
			txt_Apprecation.gameObject.SetActive(true);
			iTween.ShakePosition(txt_Apprecation.gameObject,iTween.Hash("amount",Vector3.one*0.25f,"time",1f,"oncomplete","DisableTextAfterDelay","oncompletetarget",gameObject));
		}
		// The first time in a run the score passes the stored best sets isBest; the notice needs a
		// score above 2, so with best 0 a score of 1 sets isBest silently and no notice shows that
		// run.
		if(isBest == false ) {
			if(StaticVariables.i_ScoreVal > StaticVariables.iBestScore) { 
				isBest = true;
				if(StaticVariables.i_ScoreVal > 2) {
					SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.HighScore);
					txt_Apprecation.text = "NEW BEST";
					txt_Apprecation.gameObject.SetActive(true);
					iTween.ShakePosition(txt_Apprecation.gameObject,iTween.Hash("amount",Vector3.one*0.25f,"time",1f,"oncomplete","DisableTextAfterDelay","oncompletetarget",gameObject));
				}

			}
		}

	}
	/// <summary>
	/// Called by name from iTween.
	/// </summary>
	public void ChangeFade(float val){
		txt_ScoreFade.GetComponent<CanvasGroup>().alpha = val;
	}
	/// <summary>
	/// Called by name when the appreciation shake completes.
	/// </summary>
	void DisableTextAfterDelay() {
		txt_Apprecation.gameObject.SetActive(false);
	}

	/// <summary>
	/// Cycles iColor with wraparound, e.g. three colors go 0, 1, 2, 0; the colors go on
	/// sharedMaterial, so every object using those materials changes too.
	/// </summary>
	public void changeColor() {
		iColor = iColor + 1;
		if(iColor >= _ColorsInenvi_Light.Length) {
			iColor = 0;
		}
		obj_Colorchange[0].GetComponent<Renderer>().sharedMaterial.color = _ColorsInenvi_Normal[iColor];
		obj_Colorchange[1].GetComponent<Renderer>().sharedMaterial.color = _ColorsInenvi_Light[iColor];		
		// Each color change also flashes the overlay.
		StartCoroutine(FadeInOut(0.05f));
	}

	void OnFadeIn() {
		changeinAlpha(0.0f);
		iTween.ValueTo(gameObject,iTween.Hash("from",0.0f,"to",1.0f,"time",0.2f,"easetype",iTween.EaseType.linear,"onupdate","changeinAlpha","onupdatetarget",gameObject));
	}
	void OnFadeOut() {
		changeinAlpha(1.0f); 
		iTween.ValueTo(gameObject,iTween.Hash("from",1.0f,"to",0.0f,"time",0.2f,"easetype",iTween.EaseType.linear,"onupdate","changeinAlpha","onupdatetarget",gameObject));
	}
	/// <summary>
	/// With delay 0.05 the overlay rises to 0.7 over 0.045 s, then 0.05 s after the start falls
	/// back to 0 over 0.045 s.
	/// </summary>
	IEnumerator FadeInOut (float delay) {
		changeinAlpha(0.0f);
		iTween.ValueTo(this.gameObject,iTween.Hash("from",0.0f,"to",0.7f,"time",delay*0.9f,"easetype",iTween.EaseType.linear,"onupdate","changeinAlpha","onupdatetarget",this.gameObject));
		yield return new WaitForSeconds(delay);
		iTween.ValueTo(this.gameObject,iTween.Hash("from",0.7f,"to",0.0f,"time",delay*0.9f,"easetype",iTween.EaseType.linear,"onupdate","changeinAlpha","onupdatetarget",this.gameObject));
	}

	/// <summary>
	/// Called by name from iTween for every overlay fade.
	/// </summary>
	public void changeinAlpha (float val) {
		fadeAlpha.alpha = val;
	}
	

}
