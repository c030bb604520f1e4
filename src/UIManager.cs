/*
 * Keeps one instance of each UI window, indexed by WindowName and created on first use from the
 * Resources prefab UI/<name> as a child of this object. One main window is current, and two popup
 * slots sit above it; cameras[1] and cameras[2] are on while their popup is open, and each popup
 * is moved to its layer so that camera draws it. Escape goes to the topmost open window. At Low
 * quality, closed popups and replaced UI-scene windows are destroyed and unused assets are
 * unloaded. The tutorial helpers put single objects on the tutorial layer until they are clicked.
 */
using UnityEngine;
using System.Collections;

public class UIManager : MonoBehaviour  {
	public static UIManager Instance {
		get;
		private set;
	}

	public WindowName defalutWin = WindowName.PlayWin;
	WindowName preWinName = WindowName.NULL;
	public WindowBase[] windows;
	public Camera[] cameras;

	public WindowBase currentWin;

	WindowBase popup1Win;
	WindowBase popup2Win;

	/// <summary>
	/// Static, so it survives scene loads: only the first Start in the process takes the delayed
	/// PlayWin path.
	/// </summary>
	static bool JustEnter = true;

	UICameraController _cameraController;
	UICameraController cameraController {
		get{
			if(!_cameraController){
				_cameraController = (UICameraController)FindObjectOfType(typeof(UICameraController));
			}
			return _cameraController;
		}
	}


	/// <summary>
	/// A duplicate destroys its own game object, but Destroy is deferred, so the camera and shader
	/// setup below still runs for it.
	/// </summary>
	void Awake () {
		if (Instance == null) {
			Instance = this;
			// Sized to hold every WindowName value as an index.
			windows = new WindowBase[(int)WindowName.WindowCount];
		} else {
			Debug.LogError ("Too many UIManager!");
			Destroy(gameObject);
		}

		// Every camera after cameras[0] starts off; the popup and dialog methods switch them on.
		for(int i = 1; i < cameras.Length; i ++){
			cameras[i].gameObject.active = false;
		}

		// High quality gives a maximum of 301, so subshaders at LOD 300 and below stay usable.
		Shader.globalMaximumLOD = GetShaderLOD()+1;
	}

	int GetShaderLOD(){
		switch(QualityManager.CurrentQuality){
		case Quality.High:
			return 300;
		case Quality.Medium:
			return 200;
		case Quality.Low:
			return 100;
		}
		return 100;
	}
	
	void Start () {
		if(JustEnter){
			// On the first entry, PlayWin appears only after a three-second delay, through
			// LoadPlay, which also hides the Android loading screen.
			Invoke("LoadPlay", 3);

		}else{
			LoadUI();
		}

	}

	void LoadPlay()
	{
		JustEnter = false;
		JumpToNextWin(WindowName.PlayWin);
		AndroidController.HideLoading();
	}

	void LoadUI()
	{
		if(SceneManager.isUIScene && GlobalData.startWindowName != WindowName.NULL){
			JumpToNextWin(GlobalData.startWindowName);
		}

		PreLoad();
	}

	/// <summary>
	/// Skipped at Low quality. The loaded prefabs are discarded here; the calls only load the next
	/// likely windows before LoadWindow needs them.
	/// </summary>
	void PreLoad()
	{
		if(QualityManager.CurrentQuality == Quality.Low)
			return;

		if(SceneManager.isUIScene){
			Resources.Load("UI/"+WindowName.MainWin);
			Resources.Load("UI/"+WindowName.SelectLevelWin);
		}else{
			Resources.Load("UI/"+WindowName.RewardWin);
		}
	}

	/// <summary>
	/// Escape reaches only the topmost window: popup 2, else popup 1, else the current window.
	/// </summary>
	public void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(popup2Win){
				popup2Win.OnEscape();
			}else if(popup1Win){
				popup1Win.OnEscape();
			}else if(currentWin){
				currentWin.OnEscape();
			}
		}
	}

	public WindowBase ShowWindow(WindowName name)
	{
		WindowBase win = LoadWindow(name);
		win.Show();
		return win;
	}

	public void HideWindow(WindowName name)
	{
		WindowBase win = GetWindow(name);
		if(win == null)
			return;
		win.Hide();
	}

	/// <summary>
	/// Returns null with a warning for a window that was never loaded; HideWindow relies on that
	/// and does nothing.
	/// </summary>
	public WindowBase GetWindow(WindowName name)
	{
		WindowBase win = windows[(int)name];
		if(win == null){
			Debug.LogWarning("GetWindow is null!");
		}

		return win;
	}

	WindowBase LoadWindow(WindowName name)
	{
		// A window destroyed at Low quality compares equal to null under Unity's object equality,
		// so it is instantiated again here.
		if( windows [(int)name] == null ) {
			GameObject  prefab = Resources.Load("UI/"+name) as GameObject;

			GameObject winGo = NGUITools.AddChild(gameObject, prefab);
			windows [(int)name] = winGo.GetComponent<WindowBase> ();
		}

		return windows [(int)name];
	}

	public void ShowPopup1(WindowName next)
	{
		// Opening the first popup switches on its camera. Replacing an open popup only hides the
		// old one, which stays in the windows array for reuse.
		if (popup1Win == null) {
						cameras [1].gameObject.active = true;
				} else {
			popup1Win.Hide();
		}

		popup1Win = ShowWindow (next);

		NGUITools.SetLayer(popup1Win.gameObject, LayerMask.NameToLayer(LayerName.Popup1Layer));
	}

	public void ShowPopup2(WindowName next)
	{
		if (popup2Win == null) {
			cameras [2].gameObject.active = true;
		} else {
			popup2Win.Hide ();
		}

		popup2Win = ShowWindow (next);
		
		NGUITools.SetLayer(popup2Win.gameObject, LayerMask.NameToLayer(LayerName.Popup2Layer));
	}

	public void ClosePopup1()
	{
		// Expects an open popup. After it closes, the current window is sent a Refresh message.
		MyDebug.Assert(popup1Win != null);

		popup1Win.Hide ();

		cameras [1].gameObject.active = false;

		if(QualityManager.CurrentQuality == Quality.Low){
			Destroy(popup1Win.gameObject);
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}

		popup1Win = null;

		if(currentWin){
			currentWin.SendMessage("Refresh");
		}
	}

	public void ClosePopup2()
	{
		MyDebug.Assert(popup2Win != null);
		
		popup2Win.Hide ();
		
		cameras [2].gameObject.active = false;
		
		if(QualityManager.CurrentQuality == Quality.Low){
			Destroy(popup2Win.gameObject);
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}

		popup2Win = null;
	}

	public void JumpToNextWin(WindowName next)
	{

		// Only popup 1 is closed here; popup 2 stays open across the jump.
		if(popup1Win){
			ClosePopup1();
		}

		if(currentWin){
			// Jumping to the window that is already current skips hiding and leaves preWinName
			// unchanged, then shows the window again.
			if(currentWin.winName != next){
				
				if(SceneManager.isUIScene && UI3dScene.Instance){
					UI3dScene.Instance.OnUIWinChange(currentWin.winName, next);
				}

				preWinName = currentWin.winName;
				currentWin.Hide();

				// Low quality destroys the old window only in the UI scene; in game scenes it
				// stays loaded but hidden.
				if(QualityManager.CurrentQuality == Quality.Low && SceneManager.isUIScene){
					Destroy(currentWin.gameObject);
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
				}
			}
		}

		currentWin = ShowWindow (next);

		MyDebug.Log("[UI] jump to "+ next);

		// Only these windows move the UI camera; any other window leaves it where it was.
		switch (next)
		{
			case WindowName.PlayWin:
			cameraController.SetCamera(UICameraController.PositionType.Play, false);
			break;
			case WindowName.MainWin:
			cameraController.SetCamera(UICameraController.PositionType.Main, false);
			break;
			case WindowName.SelectLevelWin:
			cameraController.SetCamera(UICameraController.PositionType.Level, false);
			break;

			case WindowName.CarData:
			case WindowName.SelectCharacterWin:
			cameraController.SetCamera(UICameraController.PositionType.ShowCar, false);
			break;
		}
	}

	public void JumpToPreWin()
	{
		// Returns to the window left by the last jump that changed windows. Going back records the
		// window just left, so two calls switch back and forth between a pair.
		JumpToNextWin (preWinName);
	}

	public void AddScene()
	{
	}

	/* Tutorial */

	public void ShowDialog()
	{
		// The dialog sits on the tutorial layer, and cameras[3] is switched on only when that
		// entry is set.
		if(cameras[3]){
			cameras[3].gameObject.active = true;
		}
		WindowBase w = ShowWindow (WindowName.DialogWin);
		NGUITools.SetLayer(w.gameObject, LayerMask.NameToLayer(LayerName.TutorialLayer));
	}

	GameObject dialogPeople;
	public void ShowDialogPeople(CharacterName cn)
	{
		// The character is loaded once at a fixed local pose on the tutorial layer; later calls
		// only reactivate it and ignore cn.
		if(dialogPeople == null){
			Transform t = null;
			UI3dScene.LoadPlayerCharacter(cn, ref dialogPeople, ref t);

			t.localPosition = new Vector3(0.617f, -1.8f, -2.518f);
			t.localEulerAngles = new Vector3(0,180,0);
			t.localScale = new Vector3(1.65f,1.65f,1.65f);

			NGUITools.SetLayer(dialogPeople, LayerMask.NameToLayer(LayerName.TutorialLayer));

		}else{
			dialogPeople.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// Always destroys the current character and loads a new one with the same pose and layer as
	/// ShowDialogPeople.
	/// </summary>
	public void ChangeDialogPeople(CharacterName cn)
	{
		if(dialogPeople){
			Destroy(dialogPeople);
		}

		Transform t = null;
		UI3dScene.LoadPlayerCharacter(cn, ref dialogPeople, ref t);
		
		
		t.localPosition = new Vector3(0.617f,-1.8f,-2.518f);
		t.localEulerAngles = new Vector3(0,180,0);
		t.localScale = new Vector3(1.65f,1.65f,1.65f);
		
		NGUITools.SetLayer(dialogPeople, LayerMask.NameToLayer(LayerName.TutorialLayer));
	}
	
	public void HideDialogPeople()
	{
		// Needs an earlier ShowDialogPeople or ChangeDialogPeople; otherwise dialogPeople is null.
		dialogPeople.SetActiveRecursively(false);
	}

	public void HideDialog()
	{
		if(cameras[3]){
			cameras[3].gameObject.active = false;
		}
		HideWindow (WindowName.DialogWin);
	}

	public void TutorialShowCar()
	{
		GameObject car = GameObject.Find("car");
		SetObjectTutorialLayer(car);
		UIEventListener.Get(car).onClick += TutorialOnClick;
	}

	public void TutorialShowCarUpdate()
	{
		CarData carData = GetWindow(WindowName.CarData).GetComponent<CarData>();
		GameObject info = carData.items[1].GetComponent<CarUpateItem>().info;

		SetObjectTutorialLayer(info);
		UIEventListener.Get(info).onClick += TutorialOnClick;


	}

	public void TutorialAddDrop()
	{
		StartCoroutine ("AddDrop");
	}

	/// <summary>
	/// Waits one second before calling SetFull, then half a second more before opening the dialog.
	/// </summary>
	IEnumerator AddDrop()
	{
		CarUpdate carUpdate = GetWindow(WindowName.CarUpdate).GetComponent<CarUpdate>();
		yield return new WaitForSeconds(1f);

		carUpdate.SetFull();

		yield return new WaitForSeconds(0.5f);
		
		Instance.ShowDialog();


	}

	/// <summary>
	/// Each highlight works for one click only: that click restores the parent's layer, removes the
	/// added UIPanel and unsubscribes the handler.
	/// </summary>
	void TutorialOnClick(GameObject go)
	{
		SetBackObjectLayer(go, go.transform.parent.gameObject.layer);
		UIEventListener.Get(go).onClick -= TutorialOnClick;
	}

	/// <summary>
	/// Gives the object its own UIPanel on the tutorial layer; switching it off and on runs its
	/// disable and enable handlers again under the new panel and layer.
	/// </summary>
	void SetObjectTutorialLayer(GameObject go)
	{
		go.AddComponent<UIPanel>();
		go.layer = LayerMask.NameToLayer(LayerName.TutorialLayer);
		go.SetActiveRecursively(false);
		go.SetActiveRecursively(true);

	}
	
	void SetBackObjectLayer(GameObject go, int oldLayer)
	{
		Destroy(go.GetComponent<UIPanel>());
		go.layer = oldLayer;
		go.SetActiveRecursively(false);
		go.SetActiveRecursively(true);
	}


	public void TutorialShowBrake()
	{
		GameUIWin ui = GetWindow(WindowName.GameUI).GetComponent<GameUIWin>();

		ui.ShowArrow();

		SetObjectTutorialLayer(ui.RightBrake);
		UIEventListener.Get(ui.RightBrake).onClick += TutorialBrakeOnClick;
	}

	void TutorialBrakeOnClick(GameObject go)
	{
		GameUIWin ui = GetWindow(WindowName.GameUI).GetComponent<GameUIWin>();
		ui.HideArrow();

		SetBackObjectLayer(ui.RightBrake, ui.gameObject.layer);
		UIEventListener.Get(ui.RightBrake).onClick -= TutorialBrakeOnClick;

		ShowDialog();
	}

	public void TutorialShowLevelUp()
	{
		GameObject go = GameObject.Find("LevelUp");
		SetObjectTutorialLayer(go);
		UIEventListener.Get(go).onClick += TutorialOnClickLevelUp;
	}

	void TutorialOnClickLevelUp(GameObject go)
	{
		SetBackObjectLayer(go, go.transform.parent.gameObject.layer);
		UIEventListener.Get(go).onClick -= TutorialOnClickLevelUp;
		
		ShowDialog();
	}

	public void TutorialShowStartProp()
	{
		GameUIWin ui = GetWindow(WindowName.GameUI).GetComponent<GameUIWin>();
		ui.ShowStartProps();

		SetObjectTutorialLayer(ui.startProps.gameObject);
		// The whole start-props group is highlighted, but each prop gets its own click handler; a
		// click on any one unsubscribes them all and restores the group.
		foreach(StartProp sp in ui.startProps.props){
			UIEventListener.Get(sp.gameObject).onClick += TutorialStartPropClick;
		}
	}

	void TutorialStartPropClick(GameObject go)
	{
		GameUIWin ui = GetWindow(WindowName.GameUI).GetComponent<GameUIWin>();
		SetBackObjectLayer(ui.startProps.gameObject, ui.gameObject.layer);
		foreach(StartProp sp in ui.startProps.props){
			UIEventListener.Get(sp.gameObject).onClick -= TutorialStartPropClick;
		}
		ui.HideStartProps();

		ShowDialog();
	}


	public void AdClose(string type)
	{
		// Reports tutorial step 1001 as passed only when the current window is PlayWin and its
		// isFirst flag is set.
		if(Instance.currentWin && Instance.currentWin.winName == WindowName.PlayWin){
			PlayWin p = (PlayWin)Instance.currentWin;
			if( p.isFirst ){
				FlurryManager.TutorialPass(1001);
			}
		}
	}
}
