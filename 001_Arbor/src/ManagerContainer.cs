/*
 * Persistent holder for the managers. On Awake it initialises the save data, stores the version
 * key and initialises DLC data; in Start, only the registered instance is kept across scene loads.
 */
using UnityEngine;

public class ManagerContainer : SingletonMonoBehaviour<ManagerContainer>
{
	public override void Awake()
	{
		// Awake をオーバーライドする場合基底の処理を呼ぶ必要がある
		base.Awake();
		CheckBug();
	}


	void CheckBug()
	{
		SaveDataManager.Instance.Initialize();
		SaveDataManager.Instance.Save(SaveKeyUtility.VersionKey, SaveKeyUtility.Version);

		DLCManager.Instance.Initialize();
	}

	public void Start()
	{
		if (ManagerContainer.Instance == this)
		{
			DontDestroyOnLoad(this.gameObject);
			print("ManagerContainer Start");
		}
		else
		{
			// Destroy(this) removes only this component; the duplicate's GameObject stays.
			Destroy(this);
			print("ManagerContainer 被った");
		}
	}

	private void OnApplicationQuit()
	{
		SaveKeyUtility.ResetWhenQuit();
	}


}
