using UnityEngine;

/// <summary>
/// 집 상태: the house with its camera and the selected character.
/// </summary>
public class GameHouse : MonoBehaviour
{
	public static GameHouse Inst;
	EntityMyself selectPlayer;
	GameHouseCamera houseCamera;

	void Awake()
	{
		Inst = this;
		houseCamera = gameObject.AddComponent<GameHouseCamera>();
	}

	void OnDestroy()
	{
		if (Inst == this) Inst = null;
	}

	public EntityMyself GetSelectPlayer()
	{
		return selectPlayer;
	}

	public void SetSelectPlayer(EntityMyself player)
	{
		selectPlayer = player;
	}

	public GameHouseCamera GetGameHouseCamera()
	{
		return houseCamera;
	}

	public GameHouseCamera GetCamera()
	{
		return GetGameHouseCamera();
	}
}
