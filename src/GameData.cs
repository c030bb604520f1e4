/*
 * Persistent singleton holding the game's configuration tables for props, cars, drops, characters,
 * upgrades and levels, which are filled in the inspector, plus static name and color tables. Most
 * per-level getters read GlobalData.SelectedLevel instead of taking an index, so callers set it
 * before asking for the current level's type, laps, cars, path or scene. Car and character lookups
 * index arrays by the enum's integer value, so each array's order must follow CarName or
 * CharacterName. Car stats combine carInitData for level 0 with carLevelupData for higher levels.
 */
using UnityEngine;

public class GameData : Singleton<GameData>
{
    public PropData[] propData;

	public CarInitData[] carInitData;

    public DropData[] dropData;
    
    public CharacterData[] characterData;

    public CarLevelupData[]  carLevelupData;

    //存放所有关卡信息
    public LevelData[] levelDatas;//need init in inspector

	public static int MaxLevelNum = 59;

    /// <summary>
    /// Marks the object to survive scene loads and seeds Random from the current millisecond
    /// (0-999), so draws differ between runs.
    /// </summary>
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);

        // Seed the random number generator
        UnityEngine.Random.seed = System.DateTime.Now.Millisecond;
    }

    // =================================================//

    public LevelData GetLevelData(int idx)
    {
        MyDebug.Assert(idx < levelDatas.Length, "GetLevelData index error!");

        return levelDatas[idx];
    }

    // Return value: level num
    public int GetLevelNum()
    {
        return levelDatas.Length;
    }

	// Return value: scene index
	public int GetLevelScene(int lv)
	{
		// On screens 320 pixels wide or narrower, scenes 4-9 fold onto 1-3 in pairs: 4/5 to 1, 6/7
		// to 2, 8/9 to 3, so scene 7 returns 2. Other scenes and wider screens return the stored
		// scene.
		if (Screen.width <= 320)
		{
			int scene = levelDatas[lv].scene;
			switch (scene)
			{
			case 4:
			case 5:
				return 1;
			case 6:
			case 7:
				return 2;
			case 8:
			case 9:
				return 3;
			}
		}
		return levelDatas[lv].scene;
	}	

    // Return value: star
    public int GetLevelNeedStars(int lv)
    {
        return levelDatas[lv].star;
    }

    // Return value: game type
    public GameType GetGameType()
    {
        int idx = GlobalData.SelectedLevel;

        // The log is the only range check here; the lookup below runs either way, as in the other
        // SelectedLevel getters.
        if (idx >= levelDatas.Length)
            Debug.LogError("Level too big");

        return levelDatas[idx].gameType;
    }

    // Return value: car number, add player's number
    public int GetCarNums()
    {
        int idx = GlobalData.SelectedLevel;

        if (idx >= levelDatas.Length)
            Debug.LogError("Level too big");

        // cars lists only the AI entries, so one is added for the player: three AI cars give 4.
        return levelDatas[idx].cars.Length+1;
    }

    // Return value: the lap num to finish the game
    public int GetLaps()
    {
        int idx = GlobalData.SelectedLevel;

        if (idx >= levelDatas.Length)
            Debug.LogError("Level too big");

        return levelDatas[idx].lap;
    }

    // Return value: AI cars' index array
    public int[] GetCurrentAICars()
    {
        int idx = GlobalData.SelectedLevel;

        if (idx >= levelDatas.Length)
            Debug.LogError("Level too big");

        return levelDatas[idx].cars;
    }



    // Return value: characters' index array
    public int[] GetCurrentCharacters()
    {
        int idx = GlobalData.SelectedLevel;

        if (idx >= levelDatas.Length)
            Debug.LogError("Level too big");

        return levelDatas[idx].characters;
    }



    // Return value: path index
    public int GetCurrentPath()
    {
        int idx = GlobalData.SelectedLevel;

        if (idx >= levelDatas.Length)
            Debug.LogError("Level too big");

        return levelDatas[idx].path;
    }

    // Return value: scene index
    public int GetCurrentScene()
    {
        int idx = GlobalData.SelectedLevel;

        if (idx >= levelDatas.Length)
            Debug.LogError("Level too big");

        return levelDatas[idx].scene;
    }

    // Return value: item num
    public int GetLevelReward(int starNum)
    {
        // One to three stars select reward1 to reward3 of the selected level; any other count,
        // including 0, gives 0.
        if (starNum == 1)
            return levelDatas[GlobalData.SelectedLevel].reward1;
        else if (starNum == 2)
            return levelDatas[GlobalData.SelectedLevel].reward2;
        else if (starNum == 3)
            return levelDatas[GlobalData.SelectedLevel].reward3;

        return 0;

    }

	// =================================================//
	
	public string GetCarName(CarName car)
	{
		// Asserts that carInitData is stored in CarName order, since the enum value is used as the
		// index.
		MyDebug.Assert(car == carInitData[(int)car].carName);
		
		return carInitData[(int)car].name;
	}

    /// <summary>
    /// Default paint for each car index; dividing by 255 turns 0-255 channels into Unity's 0-1
    /// range.
    /// </summary>
    public static Vector3[] CarDefaultColors = {
                                                   new Vector3(11,112,255)/255,
                                                   new Vector3(255,155,0)/255,
                                                   new Vector3(36,36,36)/255,
                                                   new Vector3(240,55,168)/255,
                                                   new Vector3(162,0,255)/255,
	                                               new Vector3(255,23,23)/255
                                               };

	/// <summary>
	/// Shared palette whose slot 0 is overwritten by GetCarColors; slots 1-6 keep these values.
	/// </summary>
	static Vector3[] CarColors = {
	                                 new Vector3(0,0,255)/255,            //blue
	                                 new Vector3(255,23,23)/255,          //red
	                                 new Vector3(255,27,194)/255,         //pink
	                                 new Vector3(255,213,27)/255,         //yellow
	                                 new Vector3(124,32,249)/255,         //purple
	                                 new Vector3(0,219,81)/255,           //green
	                                 new Vector3(255,149,27)/255          //orange
	                             };

    public static Vector3[] GetCarColors(CarName car)
    {
		// Writes the car's default color into the shared static array and returns that same array,
		// so a later call for another car changes what earlier callers hold.
		CarColors[0] = CarDefaultColors[(int)car];

        return CarColors;
    }
    
    public static Color GetCarColor(CarName car, int index)
    {
		MyDebug.Assert(index >= 0 && index < CarColors.Length);

		Vector3 tmpColor;

		// Index 0 reads the default table directly instead of CarColors, so the result does not
		// depend on the last GetCarColors call.
		if (index == 0)
		{
			tmpColor = CarDefaultColors[(int)car];
		}
		else
		{
			tmpColor = CarColors[index];
		}
		
		return new Color(tmpColor.x, tmpColor.y, tmpColor.z, 1f);
    }


    //---------------part1-------------------------------------------{
	static string[] dropSpriteName = new string[]{ string.Empty, 
        										"car01", "car02", "car03", 
												"car04", "car05", "car06",
												"screw", "flower", "crown",
												"cowboy", "guitar", "truncheon"};



	/// <summary>
	/// Indexed by PropType value; slot 0 is empty to match the 0 value that GetProp documents as
	/// NULL.
	/// </summary>
	static string[] propIconName = new string[] {string.Empty, 
                                                "speedUp", "vSpeedUp", "ufo", 
                                                "light", "seekMissile", "sheild",
                                                "missile", "charm", "invisible",
                                                "boom", "ink", "balloon",
                                                "banana", "roadBlock", "robber"};

	/// <summary>
	/// Prefab names under Resources Cars/, indexed by CarName value.
	/// </summary>
	static string[] carResourceName = new string[] {"car01", "car02", "car03", "car04", "car05", "car06"};

	public static string GetDropSpriteName(int dropIndex)
	{
		return dropSpriteName[dropIndex];
	}

	public static string GetCarResourceName(CarName name)
	{
		return "Cars/" + carResourceName[(int)name];
	}
    
	/// <summary>
	/// Indexed by CharacterName value; the UI and ragdoll paths append suffixes to the same base
	/// name.
	/// </summary>
	static string[] charResourceName = new string[] {"boy", "racegirl", "princess", "cowboy", "blacksister", "business"};

	public static string GetCharResourceName(CharacterName cn)
	{
		return "Characters/" + charResourceName[(int)cn];
	}

	public static string GetCharUIResourceName(CharacterName cn)
	{
		return "Characters/" + charResourceName[(int)cn] + "_UI";
	}
	
	public static string GetRogdollResourceName(CharacterName cn)
	{
		return "Characters/" + charResourceName[(int)cn] + "_ragdoll";
	}


	public int GetCarPriceCoin(CarName carName)
	{
		return carInitData[(int)carName].gold;
	}

	public int GetCarPriceGem(CarName carName)
	{
		return carInitData[(int)carName].gem;
	}

	public int GetCharacterCoin(CharacterName cn)
	{
		return characterData[(int)cn].price;
	}

	public int GetCharacterGift(CharacterName cn)
	{
		return characterData[(int)cn].gift;
	}

	public string GetCharacterGiftName(CharacterName cn)
	{
		// Character gift sprites start at drop index 7 in character order, so character 0 maps to
		// "screw" and character 2 maps to "crown".
		return dropSpriteName[(int)cn+7];
	}

	public int GetCharacterGiftNum(CharacterName cn)
	{
		return characterData[(int)cn].number;
	}

	public PropType GetCharacterProp(CharacterName cn)
	{
		// Reads through Singleton<GameData>.Instance instead of this, and casts the stored int to
		// PropType.
		return (PropType)Singleton<GameData>.Instance.characterData[(int)cn].item;
	}

    public static string GetPropSpriteName(PropType prop)
    {
        int tmpProp = (int)prop;
        // Values past the end of the icon table fall back to index 1.
        tmpProp = tmpProp < propIconName.Length ? tmpProp : 1;

        return propIconName[tmpProp];
    }

    //----------------part1---------------------------------------------}

    // >=1: prop
    // 0: NULL
    public PropType GetProp()
    {
		//如果是计时赛，就只有加速道具
		if (GlobalData.gameType == GameType.Timing || GlobalData.gameType == GameType.RacingSpeed)
		{
			// Timing and RacingSpeed games both hand out the speed-up item with no random draw.
			return PropType.SpeedUpItem;
		}

        float value = UnityEngine.Random.value;

        // Treats probabilitySum as a running threshold over a draw in [0,1], and the first entry
        // whose sum reaches the draw wins. With sums 0.3, 0.7 and 1.0, a draw of 0.5 picks the
        // second entry; if no sum reaches the draw, NULL is returned.
        for (int i = 0; i < propData.Length; ++i)
        {
            if (propData[i].probabilitySum >= value)
                return (PropType)(propData[i].id);
        }

        return PropType.NULL;
    }

    // ================================ //

    private string GetSceneTextureName(int lv)
    {
        // Uses the screen-adjusted scene, so on a narrow screen scene 7 becomes 2 and maps to
        // texture "1".
        int scene = GetLevelScene(lv);

        // Scenes pair onto five map textures: 1-2, 3, 4-5, 6-7 and 8-9; any other value falls back
        // to "1".
        switch (scene)
        {
            case 1:
		case 2:
		{
			return "1";
		}
		case 3:
		{
			return "2";
		}
		case 4:
		case 5:
		{
			return "3";
		}
		case 6:
		case 7:
		{
			return "4";
		}
		case 8:
		case 9:
		{
			return "5";
		}
		default:
		{
			return "1";
		}
        }
    }
    public Texture GetSceneTexture(int lv)
    {
        // Resources.Load gives null when nothing is at the path, and the as cast gives null for an
        // asset that is not a Texture, so callers can receive null.
        Object texObj = Resources.Load("UI/Map/" + GetSceneTextureName(lv));

        return texObj as Texture;
    }



        /// <summary>
        /// Price arrays are indexed by lv directly, unlike GetCarLvData, which reads lv-1; an
        /// unlisted upgrade type logs an error and costs 0.
        /// </summary>
        public int GetCarItemGold(CarName cn, CarUpadeteType type, int lv)
        {

            switch (type)
            {
            
           
            case CarUpadeteType.Acceleration:
                {
                    return Singleton<GameData>.Instance.carLevelupData[(int)cn].aPrice[lv];
                }
            case CarUpadeteType.MaxSpeed:
                {
                    return Singleton<GameData>.Instance.carLevelupData[(int)cn].sPrice[lv];
                }

            case CarUpadeteType.Handling:
                {
                    return Singleton<GameData>.Instance.carLevelupData[(int)cn].cPrice[lv];
                }
                 
                              

             case  CarUpadeteType.N2o:
                {
                    return Singleton<GameData>.Instance.carLevelupData[(int)cn].nPrice[lv];
                }

            case CarUpadeteType.Weight:
                {
                    return Singleton<GameData>.Instance.carLevelupData[(int)cn].wPrice[lv];
                }
             
            }

            Debug.LogError("GetCarItemGold Error!!!");
            return 0;
        }


      /// <summary>
      /// Special and common item counts are also indexed by lv directly, through the singleton
      /// instance.
      /// </summary>
      public int GetCarProp(CarName cn, int lv)
        {
            return Singleton<GameData>.Instance.carLevelupData[(int)cn].specItemNum[lv];

        }


       public int GetCarCommonProp(CarName cn, int lv)
        {

            return Singleton<GameData>.Instance.carLevelupData[(int)cn].comItemNum[lv];
        }


       /// <summary>
       /// Level 0 reads base stats from carInitData, and level n reads entry n-1 of the upgrade
       /// tables.
       /// </summary>
       public float GetCarLvData(CarName cn, CarUpadeteType type, int lv)
       {
           switch (type)
           {
               case CarUpadeteType.Acceleration:
                   {
                       // Acceleration is the base value minus the upgrade entry: a base of 5 with
                       // an entry of 0.5 at level 1 gives 4.5.
                       float curValue = Singleton<GameData>.Instance.carInitData[(int)cn].acceleration;
                       float curLevelValue = 0f;
                       
                       if (lv > 0)
                       {
                           curLevelValue = Singleton<GameData>.Instance.carLevelupData[(int)cn].acceleration[lv - 1];
                       }
                       
                       return curValue - curLevelValue;
                   }
               case CarUpadeteType.Handling:
                   {
                       // Handling, N2o and Weight replace the base value with the table entry
                       // instead of adding to it.
                       if (lv > 0)
                       {
                           return Singleton<GameData>.Instance.carLevelupData[(int)cn].controllability[lv - 1];
                       }
                       else
                       {
                           return Singleton<GameData>.Instance.carInitData[(int)cn].controllability;
                       }
                   }
               case CarUpadeteType.MaxSpeed:
                   {
                       if (lv == 0)
                       {
                           return Singleton<GameData>.Instance.carInitData[(int)cn].minSpeed;
                       }
                       
                       float value = Singleton<GameData>.Instance.carLevelupData[(int)cn].speed[lv - 1];
                       float max = Singleton<GameData>.Instance.carInitData[(int)cn].maxSpeed;
                       float min = Singleton<GameData>.Instance.carInitData[(int)cn].minSpeed;
                       
                       // The speed entry is a percentage between minSpeed and maxSpeed: with min
                       // 100, max 200 and an entry of 40, the result is 140.
                       return Mathf.Lerp(min, max, value * 0.01f);
                   }
               case CarUpadeteType.N2o:
                   {
                       if (lv == 0)
                       {
                           return Singleton<GameData>.Instance.carInitData[(int)cn].N2oSpeed;
                       }
                       
                       return Singleton<GameData>.Instance.carLevelupData[(int)cn].n2oSpeed[lv - 1];
                   }
               case CarUpadeteType.Weight:
                   {
                       if (lv == 0)
                       {
                           return Singleton<GameData>.Instance.carInitData[(int)cn].weight;
                       }
                       
                       return Singleton<GameData>.Instance.carLevelupData[(int)cn].weight[lv - 1];
                   }
               default:
                   // Unknown types yield 0 without logging.
                   return 0;
           }
        }

       
}
