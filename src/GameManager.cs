using UnityEngine;

/// <summary>
/// This is a lazily created singleton rather than a MonoBehaviour, so its values persist across
/// scene loads.
/// </summary>
public class GameManager {

	//Instance Variable
	private static GameManager instance=null;

	//Variables
	public int point;
	public int characterID;
	public int ToolCounter;
	public int veinCounter;
	public int RateUsCounter;

	public bool Cotton,showAd,isMute,IsHome;


	//private constructor preventing instantiating from another class
	private GameManager()
	{}

	//Instance Method
	public static GameManager Instance
	{
		get
		{
			if(instance==null)
			{
				instance = new GameManager();
			}
			return instance;
		}
	}
}
