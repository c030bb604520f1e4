/*
 * Manages the 3D models shown behind the menus through three helpers: MainUI3d for the main
 * window, SpecCar for the car detail window and SpecCharacter for character selection.
 * OnUIWinChange unloads the helper of the window being left and loads the helper of the window
 * being entered. Each helper keeps its spawned object and reloads only when the wanted car or
 * character differs from the one it holds. On Low quality, some of these paths also call
 * Resources.UnloadUnusedAssets and GC.Collect. The static loaders spawn a prefab and return its
 * object and transform through ref parameters.
 */
using UnityEngine;

public class UI3dScene : MonoBehaviour {
	public enum CarPositon { MainUI = 0, SpecUI = 1 }
	
	MainUI3d mainUI;
	SpecCar specCar;
	SpecCharacter specChar;
	
	public static UI3dScene Instance {
		get;
		private set;
	}
	
	void Awake()
	{
		// A second copy logs an error and destroys itself, so Instance keeps the first one.
		if (Instance == null) {
			Instance = this;
		} else {
			Debug.LogError("Too many UI3dScene!");
			Destroy(gameObject);
			return;
		}
		if (mainUI == null) {
			mainUI = new MainUI3d();
		}
		// The main window's car and character are spawned here, before any window change happens.
		mainUI.Load();
	}
	
	private void Start()
	{
		AudioManager.Instance.LevelLoaded();
	}

	public void OnUIWinChange(WindowName pre, WindowName next)
	{
		// The previous window's models are removed before the next window's models are spawned.
		// Windows not listed in either switch leave the models untouched.
		switch (pre)
		{
		case WindowName.MainWin:
			if (mainUI != null)
				mainUI.UnLoad();
			break;
		case WindowName.CarData:
			if (specCar != null)
				specCar.UnLoad();
			break;
		case WindowName.SelectCharacterWin:
			if (specChar != null)
				specChar.UnLoad();
			break;
		}
		
		switch (next)
		{
		case WindowName.MainWin:
			if (mainUI == null) {
				mainUI = new MainUI3d();
			}
			mainUI.Load();
			break;
		case WindowName.CarData:
			if (specCar == null) {
				specCar = new SpecCar();
			}
			specCar.Load(PlayerData.Car);
			break;
		case WindowName.SelectCharacterWin:
			if (specChar == null) {
				specChar = new SpecCharacter();
			}
			specChar.Load(PlayerData.character);
			break;
		}
	}
	
	public CarName ShowRightCar()
	{
		// specCar exists only after CarData has been entered at least once, because it is created
		// in OnUIWinChange.
		MyDebug.Assert(specCar != null);
		return specCar.ShowRightCar();
	}
	
	public CarName ShowLeftCar()
	{
		MyDebug.Assert(specCar != null);
		return specCar.ShowLeftCar();
	}
	
	public void ChangeCarColor()
	{
		MyDebug.Assert(specCar != null);
		specCar.ChangeCarColor();
	}

	public CharacterName ShowRightChar()
	{
		// specChar likewise exists only after SelectCharacterWin has been entered at least once.
		MyDebug.Assert(specChar != null);
		return specChar.ShowRightChar();
	}
	
	public CharacterName ShowLeftChar()
	{
		MyDebug.Assert(specChar != null);
		return specChar.ShowLeftChar();
	}
	
	
	/// <summary>
	/// If the car has no CarSetUp, distOverGround keeps its incoming value and the car stays in its
	/// non-UI mode.
	/// </summary>
	public static void LoadPlayerCar(CarName carName, ref GameObject car, ref Transform carTrans, ref float distOverGround)
	{
		///////////////////// Load car ////////////////
		car = CarsManager.LoadCar(carName);
		carTrans = car.transform;
		CarSetUp carSetUp = car.GetComponent<CarSetUp>();
		if (carSetUp != null) {
			carSetUp.SetUIMode();
			distOverGround = carSetUp.distOverGround;
		} else {
			Debug.LogError("UI3dScene LoadPlayerCar Error!");
		}
	}
	
	public static void LoadPlayerCharacter(CharacterName cn, ref GameObject go, ref Transform charTrans)
	{
		///////////////////// Load Character ////////////////
		string resourceName = GameData.GetCharUIResourceName(cn);
		Object asset = Resources.Load(resourceName);
		if (asset == null) {
			Debug.LogError(cn + " charAsset resource not found!");
		}
		
		go = Instantiate(asset) as GameObject;
		charTrans = go.transform;
	}
	
	/// <summary>
	/// The object is held statically so that HideSaleShow can remove it from any caller.
	/// </summary>
	static GameObject saleObj = null;
	public static void LoadSaleShow()
	{
		Object asset = Resources.Load("Characters/SaleShow");
		saleObj = Instantiate(asset) as GameObject;
	}
	
	public static void HideSaleShow()
	{
		if (saleObj) {
			Destroy(saleObj);
		}
	}	
}


class MainUI3d
{
	CarName carName;
	GameObject car;
	Transform carTrans;
	float distOverGround;
	CharacterName charName;
	GameObject character;
	Transform charTrans;
	
	/// <summary>
	/// Placement in the main menu scene, applied as local position and Euler angles. The car's y is
	/// raised by its distOverGround.
	/// </summary>
	Vector3 carPosition = new Vector3(56.709f,10.462f,102.990f);
	Vector3 carRotation = new Vector3(0,326.692f,0);
	
	Vector3 characterPositon = new Vector3(58.389f,10.551f,103.498f);
	Vector3 characterRotation = new Vector3(0,336,0);
	
	public void Load()
	{
		///////////////////// Load car ////////////////
		if (car == null || carName != PlayerData.Car) {
			if (car) {
				GameObject.Destroy(car);
			}
			carName = PlayerData.Car;
			UI3dScene.LoadPlayerCar(carName, ref car, ref carTrans, ref distOverGround);
			SetCarPositon();
		}
		MyDebug.Assert(car && carTrans);
		
		///////////////////// Load Character ////////////////
		if (character == null || charName != PlayerData.character) {
			if (character) {
				GameObject.Destroy(character);
			}
			charName = PlayerData.character;
			UI3dScene.LoadPlayerCharacter(charName, ref character, ref charTrans);
			SetCharacterPosition();
		}
		MyDebug.Assert(character && charTrans);
	}
	
	void SetCarPositon()
	{
		Vector3 cp = carPosition;
		// For example, a distOverGround of 0.5 puts the car at y 10.962.
		cp.y += distOverGround;
		carTrans.localPosition = cp;
		carTrans.localEulerAngles = carRotation;
	}
	
	void SetCharacterPosition()
	{
		charTrans.localPosition = characterPositon;
		charTrans.localEulerAngles = characterRotation;
	}
	
	public void UnLoad()
	{
		if (car)
			GameObject.Destroy(car);
		car = null;
		
		if (character)
			GameObject.Destroy(character);
		character = null;
		
		// On Low quality, unused assets are released and a garbage collection is forced after both
		// models are destroyed.
		if (QualityManager.CurrentQuality == Quality.Low) {
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}
}


/// <summary>
/// The car shown in the car detail window. carName is the car currently displayed, and the arrow
/// methods step it through the CarName values.
/// </summary>
class SpecCar
{
	int colorIndex = 0;
	CarName carName;
	GameObject car;
	float distOverGround;
	Transform carTrans;
	
	CarSetUp carSetUp = null;
	
	Vector3 carPosition = new Vector3(126.793f,10.9f,30.627f);
	Vector3 carRotation = new Vector3(0,188.774f,0);
	
	public void Load(CarName cn)
	{
		if (car == null || carName != cn) {
			if (car) {
				GameObject.Destroy(car);
				if (QualityManager.CurrentQuality == Quality.Low) {
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
				}
			}
			carName = cn;
			UI3dScene.LoadPlayerCar(carName, ref car, ref carTrans, ref distOverGround);
			SetCarPositon();
			// carSetUp is cleared so that ChangeCarColor looks up the component again on the new
			// car.
			carSetUp = null;
		}
		MyDebug.Assert(car && carTrans);
	}
	
	void SetCarPositon()
	{
		Vector3 cp = carPosition;
		cp.y += distOverGround;
		carTrans.localPosition = cp;
		carTrans.localEulerAngles = carRotation;
	}
	
	public CarName ShowRightCar()
	{
		// Cycles through the 6 cars. Adding the count before subtracting keeps the left step
		// non-negative: car 0 goes left to 5.
		CarName next = (CarName)(((int)carName + 1) % (int)CarName.Count);
		Load(next);
		return next;
	}
	
	public CarName ShowLeftCar()
	{
		CarName next = (CarName)(((int)carName + (int)CarName.Count - 1) % (int)CarName.Count);
		Load(next);
		return next;
	}
	
	public void UnLoad()
	{
		if (car)
			GameObject.Destroy(car);
		car = null;
	}
	
	public void ChangeCarColor()
	{
		// The component is looked up on first use and kept until Load replaces the car.
		if (carSetUp == null) {
			carSetUp = car.GetComponent<CarSetUp>();
		}
		carSetUp.ChangeCarColor();
	}
}


/// <summary>
/// The character shown in the selection window. Unlike SpecCar, it runs the Low quality cleanup on
/// every reload, even when no model was loaded before.
/// </summary>
class SpecCharacter
{
	CharacterName charName;
	GameObject character;
	Transform charTrans;
	
	Vector3 characterPositon = new Vector3(125.433f,10.795f,29.362f);
	Vector3 characterRotation = new Vector3(0,224.384f,0);
	
	public void Load(CharacterName cn)
	{
		///////////////////// Load Character ////////////////
		if (character == null || charName != cn) {
			if (character) {
				GameObject.Destroy(character);
			}
			if (QualityManager.CurrentQuality == Quality.Low) {
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
			}
			charName = cn;
			UI3dScene.LoadPlayerCharacter(charName, ref character, ref charTrans);
			SetCharacterPosition();
		}
		MyDebug.Assert(character && charTrans);
	}

	void SetCharacterPosition()
	{
		charTrans.localPosition = characterPositon;
		charTrans.localEulerAngles = characterRotation;
	}
	
	public CharacterName ShowRightChar()
	{
		// Wraps the same way as the cars: the last value steps right to 0, and 0 steps left to
		// Count-1.
		CharacterName next = (CharacterName)(((int)charName + 1) % (int)CharacterName.Count);
		Load(next);
		return next;
	}
	
	public CharacterName ShowLeftChar()
	{
		CharacterName next = (CharacterName)(((int)charName + (int)CharacterName.Count - 1) % (int)CharacterName.Count);
		Load(next);
		return next;
	}
	
	public void UnLoad()
	{
		if (character)
			GameObject.Destroy(character);
		character = null;
	}
}
