/*
 * Holds per-session game values in a GameData object and persists the sound and vibration settings
 * through PlayerPrefs. These sit behind a lazily created singleton component on the shared
 * Singleton GameObject. Inst runs Init once, which creates fresh GameData and seeds Unity's random
 * generator from the clock.
 */
using UnityEngine;  

public class GameData
{
	// 게임상에서 변하는 정보
	public int currentZoneIndex;	//0부터. NullIndex는 -1.
	public int hp;
	public float feverChance;
	public int bulletCount;
	public int dynamiteCount;

		public int Score;
		public int comboScore;

	public int maxBullet;
	public int maxHp;

	// 초기화
	public GameData()
	{
		currentZoneIndex = -1;
		// New data starts with 300 max bullets, 3 max HP and zero scores.
		maxBullet = 300;
		maxHp = 3;

		Score = 0;
		comboScore = 0;
	}
}

public class ClayState : MonoBehaviour
{
	private const string Key = "<ENCRYPTION_KEY>";
	private const string SAVEKEY = "CLAYSHOOT_GameData";

	private static ClayState instance;
	private bool init = false;
	
	
	public GameData gameData; // 게임상에서 변하는 정보
	public ClayGame game;
	public int FrameCount;

	private int sound = -1;			// 강제 저장을 할 때 사용한다. 최대한 접근을 할 때는 이 변수를 이용하도록 해라.
	private int vibration = -1;
	public string strTargetGui = string.Empty;
	public string phoneNum = "00000000000";
	public static ClayState Inst
	{  
		get
		{
			if (instance == null)
			{  
				GameObject go = GameObject.Find("Singleton");
				if( go )
				{
					instance = go.AddComponent<ClayState>();
				}
				else
					instance = new GameObject("Singleton").AddComponent<ClayState>();
				
				instance.Init();
			}
				return instance;
		}
	}
	
	void Awake()  
	{  
	}  
	
	void OnDestroy()  
	{  
		instance = null;  
		
	}  
	
	//-------------------------------------
	// Test Element
	//-------------------------------------
	void Start() 
	{
		// Only the access itself matters here, because the value is discarded.
		ClayPP_TableManager pp = ClayPP_TableManager.Inst;
	}
	
	//-------------------------------------
	// 함수
	//-------------------------------------
	public void Init()
	{
		// The flag makes repeated Init calls do nothing, so the first GameData is kept.
		if( init)
			return;

		init = true;

		gameData = new GameData();
		// The tick count is cast to int, so only part of the clock value seeds the generator.
		UnityEngine.Random.seed = ( int)System.DateTime.Now.Ticks;
		
		LoadData();
	}
	
	//-------------------------------------
	// 속성
	//-------------------------------------
    public int Sound 
    { 
        get
        {
            // -1 means the value has not been read yet. The first read loads the stored value,
            // defaulting to 1, and later reads use the cache.
            if( sound == -1)
                sound = PlayerPrefs.GetInt( "sound", 1);

            return sound;
        }
        
        set
        {
            sound = value;
            // Every set writes and saves PlayerPrefs at once.
            PlayerPrefs.SetInt( "sound", sound);
            PlayerPrefs.Save();
        }
    }

    public int Vibration 
    { 
        get
        {
			if( vibration == -1)
				vibration = PlayerPrefs.GetInt( "vibration", 1);
            
            return vibration;
        }
        
        set
        {
            vibration = value;
            PlayerPrefs.SetInt( "vibration", vibration);
            PlayerPrefs.Save();
        }
    }

 	//-------------------------------------
	// 함수
	//-------------------------------------
	public void SaveData()
	{
	}
	
	public void LoadData()
	{
	}

	private void OnDestory()  
	{  
		instance = null;  
	}
}
