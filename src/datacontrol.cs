/*
 * Keeps the player's coins, ball counts and related values in one serializable object, loaded at
 * wake-up and saved under the key MainData on pause, quit and destroy.
 */
using UnityEngine;

public class DataControl : MonoBehaviour 
{
	[System.Serializable]
	public class Gamedata
	{
		/// <summary>
		/// These initial values are the first-run state used when nothing was loaded.
		/// </summary>
		public int coin = 300;
		public int ball_red = 0;
		public int ball_blue = 0;
		public int sjp = 500;
		public int sjp_sub = 0;
		public float next_time = 0;
        public long last_time = 0;
        public bool silent = false;
        public int red_last = 0;
        public int blue_last = 0;
	}

	[System.NonSerialized]
	public DataControl.Gamedata data;


    public void save(bool isFlushPrefs = false)
    {
        SaveAndLoad.Save("MainData", data);
        if (isFlushPrefs) {
            PlayerPrefs.Save();
        }
    }


	public void load()
	{
        data = SaveAndLoad.Load<DataControl.Gamedata>("MainData");
    }

	void Awake () 
	{
        load();

        if (data == null)
        {
            data = new DataControl.Gamedata();

        }

        // The silent flag sets the global listener volume, muting all game audio.
        if (data.silent)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Saves only when the app goes into the background, not when it resumes.
        if (pauseStatus)
        {
            save(true);
        }
    }
    
    //アプリケーションが終了した時にセーブ
    void OnApplicationQuit()
    {
        save(true);
    }
    private void OnDestroy()
    {
        save(true);
    }
}
