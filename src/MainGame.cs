/*
 * Runs the main play screen as a Unity MonoBehaviour: a coin balance that refills by one every 180
 * seconds while below 300, mouse clicks that spend a coin to drop one into the scene, and a
 * three-reel slot that spins once for each stored spin. slot_add and slot_del keep the stored-spin
 * count, and slot_deside draws each spin's result, stop symbols and lead-up effect count. Update
 * animates the reels, pays out queued coins one at a time and drives the numbered JP_num sequence,
 * which jpchallenge_end and sjp_end move forward from outside. All persistent values live in
 * dc.data and are written with dc.save, and last_time is used to credit refill time that passed
 * while the game was closed or paused.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MainGame : MonoBehaviour {

    public DataControl dc;

    public GameObject coin;
    public GameObject coin_drop;
    public GameObject red_ball;
    public GameObject blue_ball;
    public GameObject start_text;

    Image[] slot_image = new Image[5];//表示スロット情報
    /// <summary>
    /// Coins still waiting to be paid out one at a time by Update; clicking is blocked once it
    /// reaches 10, and new spins are held back while it is 30 or more.
    /// </summary>
    public int coin_drop_num;
    /// <summary>
    /// Seconds left before the next queued payout coin is released; it is reset to 0.3 or 0.2 after
    /// each release.
    /// </summary>
    public float coin_drop_count;

    /// <summary>
    /// Two image strips per reel, indexed [reel, strip]; the reel code keeps them stacked 104 units
    /// apart so that one strip is always in view.
    /// </summary>
    Image[,] reel = new Image[3, 2];
    /// <summary>
    /// Seconds of countdown that earn one refill coin while the balance is below 300.
    /// </summary>
    int addtime = 180;

    /// <summary>
    /// Cooldown in seconds after each click-drop; no new coin can be dropped until it falls to 0 or
    /// below.
    /// </summary>
    float coin_wait_count;

    Camera cam;

    /// <summary>
    /// Stored spins, kept within 0..5 by slot_add, slot_del and disp_menu; a spin can start only
    /// while it is above 0.
    /// </summary>
    int slot_num;
    Text cointext;
    Text payouttext;
    Text sjptext;
    Text nexttime;

    bool slot_isstart;            // 回転中か
    int slot_stoppoint;           // 停止した数
    int[] slot_disp = new int[3];   // 表示中の図柄
    int[] slot_stopnum = new int[3];// 停止する図柄

    /// <summary>
    /// Picks which probability table slot_deside uses; a result of 3 turns it on and a result of 2
    /// turns it off.
    /// </summary>
    bool slot_iskakuhen;

    int slot_hitnum;            // 当たり情報
    int slot_yocho_num;         // 予兆回数
    bool slot_isyochoend;       // 予兆が終わっているか

    float slot_yochowait;       // 予兆演出の待ち時間
    /// <summary>
    /// Count of 1.5-second ticks shown so far in the current lead-up effect, compared against
    /// slot_yocho_num.
    /// </summary>
    float slot_nowyochonum;     // 現在の予兆演出の回数

    //大当たり周り
    public GameObject kakuhen;
    /// <summary>
    /// Object spawned when the boosted table is turned on, kept here so it can be destroyed when
    /// the mode ends.
    /// </summary>
    GameObject kakuhen_made;
    /// <summary>
    /// Seconds that must pass before a spin starts, before the next reel may stop and before the
    /// final result is judged; it is set to 1.5 at each of these steps.
    /// </summary>
    float slot_cooltime;

    bool ishit;                 //大当たり
    /// <summary>
    /// Seconds before the hit flash is turned off; set to 3 or 5 depending on the result.
    /// </summary>
    float hit_wait_time;        //大当たり演出の残り時間

    public GameObject hit_flash;

    Camera maincamera;          //カメラ情報

    bool isJP_Challenge;        //JMがスタートしたか
    /// <summary>
    /// Step number of the jackpot sequence run in Update. Steps 4 and 10 have no branch and wait
    /// for jpchallenge_end or sjp_end to move the number on.
    /// </summary>
    int JP_num;
    /// <summary>
    /// 0 for the red-ball route and 1 for the blue-ball route; it decides which ball count loses 3
    /// at step 0.
    /// </summary>
    int JP_mode;
    /// <summary>
    /// Countdown in seconds for the current JP_num step; the next step runs once it reaches 0 or
    /// below.
    /// </summary>
    float wait_time;

    bool isStart;
    /// <summary>
    /// Counter appended to screenshot file names so each capture gets a new name.
    /// </summary>
    int index;

    public AudioClip audioClip1;
    private AudioSource audioSource1;

    /// <summary>
    /// Currently playing main track number, in the range 1..3.
    /// </summary>
    int nowsound;
    float nowsoundtime;
    /// <summary>
    /// Random play length in seconds for the current main track; once nowsoundtime reaches it, a
    /// different track is picked.
    /// </summary>
    float soundtime;


    // Use this for initialization
    void Start () {

        //シーケンスの初期化
        isStart = false;

        //カメラの情報を取得
        maincamera = GameObject.Find("Main Camera").GetComponent<Camera>();

        // Only the first AudioSource on this object is used, so at least one must be attached or
        // audio[0] throws.
        AudioSource[] audio = GetComponents<AudioSource>();

        //演出に使うサウンドを登録
        audioSource1 = audio[0];
        audioSource1.clip = audioClip1;

        //データコントールの情報を取得
        dc = GameObject.Find("DataManager").GetComponent<DataControl>();

        //サウンドがオフなら表示Offを有効に
        if (dc.data.silent)
        {
            GameObject.Find("soundtext").GetComponent<Text>().text = "Sound:Off";
        }
        //サウンドがオフなら表示Onを有効に
        else
        {
            GameObject.Find("soundtext").GetComponent<Text>().text = "Sound:On ";
        }

        //時間表示の確認
        nexttime = GameObject.Find("TimeDisp").GetComponent<Text>();

        //coinダマ塗系のテキストを設定
        cointext = GameObject.Find("CoinDisp").GetComponent<Text>();
        // cointext has to be found before the offline refill loop below, because coin_add writes
        // the balance text on every coin it adds.
        cointext.text = "Coin : " + dc.data.coin;

        //payoutのテキストを設定
        payouttext = GameObject.Find("PayoutDisp").GetComponent<Text>();
        // Shows whatever coin_drop_num holds at this point; the field is zeroed only further down
        // in Start.
        payouttext.text = "Payout : " + coin_drop_num;

        //SJPのテキストを設定
        sjptext = GameObject.Find("SJPDisp").GetComponent<Text>();
        // sjp_sub counts 0..4 and is shown doubled as a single decimal digit, so sjp 500 with
        // sjp_sub 3 reads "500.6".
        sjptext.text = "SuperJackpot : " + dc.data.sjp + "." + dc.data.sjp_sub * 2;

        //前回終了時の時間を取得
        long time = dc.data.last_time;

        //前終了時の時間と現在の時間を比較
        if (time < DateTime.Now.Ticks / TimeSpan.TicksPerSecond)
        {
            //300枚以上は時間回復無しでOK
            if (dc.data.coin >= 300)
            {
                // At 300 or more coins no refill runs, so the countdown is cleared instead of
                // being reduced by the time away.
                dc.data.next_time = 0;
            }
            //300枚未満なら時間回復
            else
            {
                //オフラインの時間を計算
                dc.data.next_time -= DateTime.Now.Ticks / TimeSpan.TicksPerSecond - dc.data.last_time;

                //300枚以上、回復時間以上になるまで時間回復を行う
                while(dc.data.coin < 300 && dc.data.next_time < 0)
                {
                    //時間加算
                    dc.data.next_time += addtime;

                    //もしかしたら300枚以上になっているかも知れないのでチェックかけてからcoin追加
                    coin_add();
                    // Each pass pays one coin and adds 180 seconds back. With 100 seconds left and
                    // 500 seconds away, next_time becomes -400, then -220, -40 and 140, so 3 coins
                    // are added. The loop stops early once the balance reaches 300.
                    if(dc.data.coin >= 300)
                    {
                        dc.data.next_time = 0;
                        break;
                    }
                }
            }

            //回復した時間を記録 (再開時に二重に回復しないように)
            dc.data.last_time = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        }

        //時間表示を開始
        if (dc.data.coin >= 300)
        {
            //300枚以上は回復無し
            dc.data.next_time = 0;
            // Dashes mark that no refill is running at 300 coins or more.
            nexttime.text = "   (--:--)";
        }
        else
        {
            //回復までの時間表示
            nexttime.text = "   (" + ((int)dc.data.next_time / 60) + ":";
            // Shown as minutes:seconds with the seconds zero-padded; 125.4 seconds truncates to
            // 125 and reads "(2:05)".
            if ((int)dc.data.next_time % 60 < 10)
            {
                nexttime.text += "0" + (int)dc.data.next_time % 60 + ")";
            }
            else
            {
                nexttime.text += (int)dc.data.next_time % 60 + ")";
            }
        }

        //球数を表示
        disp_ball();
        //JPが可能か確認
        check_JP();

        //スロットの数を初期化
        slot_num = 0;

        //払い出し周りの初期化
        coin_drop_count = 0;
        // The payout queue and click cooldown start empty in each session; queued payout is not
        // carried over between sessions.
        coin_drop_num = 0;
        coin_wait_count = 0;

        //スロット情報の初期化
        reel[0, 0] = GameObject.Find("reel1-1").GetComponent<Image>();
        // Scene objects reelN-1 and reelN-2 become the two strips of reel N-1 in the array.
        reel[0, 1] = GameObject.Find("reel1-2").GetComponent<Image>();
        reel[1, 0] = GameObject.Find("reel2-1").GetComponent<Image>();
        reel[1, 1] = GameObject.Find("reel2-2").GetComponent<Image>();
        reel[2, 0] = GameObject.Find("reel3-1").GetComponent<Image>();
        reel[2, 1] = GameObject.Find("reel3-2").GetComponent<Image>();

        //サウンドの初期化と再生時間が無いように調整
        nowsound = UnityEngine.Random.Range(1,4);
        // The int overload of Random.Range excludes its upper bound, so the track number is 1, 2
        // or 3.
        BgmManager.Instance.Play("main_bgm_" + nowsound);
        nowsoundtime = 0;
        // Int overload again, so the track runs for a whole number of seconds from 60 to 179.
        soundtime = UnityEngine.Random.Range(60,180);

        //スロットの初期化
        slot_reset();

        //画面のスロットタイル情報の初期化
        slot_iskakuhen = false;
        for (int i = 0; i < 5; i++)
        {
            // Scene objects slot-1 to slot-5 are the stored-spin markers that slot_add, slot_del
            // and disp_menu turn on and off.
            slot_image[i] = GameObject.Find("slot-" + (i + 1)).GetComponent<Image>();
        }
    }

    // Update is called once per frame
    void Update () {

        //deltaTimeの計算を行う
        float delta = Time.deltaTime;


        //スクリーンショットを保存するためのコードです
        if(Input.GetKeyDown("return"))
        {
            // The Return key saves a numbered screenshot; index is increased after being used, so
            // the first file gets 0.
            Application.CaptureScreenshot("screenshot_" + index++ + ".jpg");
        }
        //300枚未満ならば、時間経過処理を行う
        if (dc.data.coin < 300)
        {
            //deltaの時間を減らしていく
            dc.data.next_time -= delta;

            //残りの秒数が0以下なら制御
            while (dc.data.coin < 300 && dc.data.next_time <= 0)
            {
                //回復時間処理
                dc.data.next_time += addtime;

                //もしかしたら300枚以上になっているかも知れないのでチェックかけてからcoin追加
                coin_add();
                // The countdown and refill here run every frame, even before start_game sets
                // isStart; this loop uses <= 0 where the one in Start uses < 0.
                if (dc.data.coin >= 300)
                {
                    dc.data.next_time = 0;
                    break;
                }

            }
        }

        //時間の表示などを行う
        if (dc.data.coin >= 300)
        {
            // Reaching 300 or more during play stops the countdown until coin_remove drops the
            // balance to 299.
            dc.data.next_time = 0;
            nexttime.text = "   (--:--)";
        }
        else
        {

            nexttime.text = "   (" + ((int)dc.data.next_time / 60) + ":";
            if ((int)dc.data.next_time % 60 < 10)
            {
                nexttime.text += "0" + (int)dc.data.next_time % 60 + ")";
            }
            else
            {
                nexttime.text += (int)dc.data.next_time % 60 + ")";
            }
        }

        //スタートボタンが押されたときの処理
        if(isStart)
        {
            //JPが始まっていて、スロットが回っていないときの処理
            if(isJP_Challenge && !slot_isstart)
            {
                //数秒をまって演出をする
                wait_time -= delta;
                // The jackpot sequence runs only while the reels are idle. Each time wait_time
                // runs out, the branch for the current JP_num runs once, then sets the next step
                // and its wait.
                if (wait_time <= 0)
                {
                    // Step 0 is reached through check_JP when 3 or more balls of one colour are
                    // held and nothing is being paid out.
                    if (JP_num == 0)
                    {
                        //球を消費する
                        if (JP_mode == 0)
                        {
                            // JP_mode decides which colour pays the 3-ball cost.
                            dc.data.ball_red -= 3;
                        }
                        if (JP_mode == 1)
                        {
                            dc.data.ball_blue -= 3;
                        }
                        // Saved at once so the spent balls cannot be counted again after a
                        // restart.
                        dc.save();

                        //BGMを設定する
                        BgmManager.Instance.Play("jp_bgm");

                        //演出を開始
                        JP_num = 1;
                        // The 5 seconds of step 1 are used by the camera turn below, which goes
                        // from yaw 0 to 90.
                        wait_time = 5f;

                        //JPの準備が完了したことを報告
                        GameObject.Find("JackpotChallenge").GetComponent<jpchallenge_controll>().ready_jp(JP_mode);

                        //パネルを非表示にする
                        hide_menu();
                    }
                    else if (JP_num == 1)
                    {
                        JP_num = 2;
                        wait_time = 2f;

                        // Snaps the camera to exactly 90 degrees, since the per-frame turn may
                        // stop slightly short of it.
                        maincamera.transform.eulerAngles = new Vector3(30, 90, 0);
                    }
                    else if(JP_num == 2)
                    {
                        //右のメニューを表示
                        GameObject.Find("jpc_menu").GetComponent<menu_contorol>().disp();
                        //左のメニューを表示
                        GameObject.Find("jpc_text").GetComponent<menu_text_contorol>().disp();

                        //演出を次のものに移行させる
                        JP_num = 3;
                        // Step 3 follows 2 seconds after the side menus appear.
                        wait_time = 2f;
                    }
                    else if(JP_num == 3)
                    {
                        // No branch handles step 4, so the sequence waits there until
                        // jpchallenge_end sets step 5 or 7.
                        JP_num = 4;
                        GameObject.Find("JackpotChallenge").GetComponent<jpchallenge_controll>().start_jp(JP_mode);
                    }
                    else if(JP_num == 5)
                    {
                        // Step 5 is the plain-payout end of the challenge: it queues 50 coins and
                        // starts a 5-second turn back to yaw 0.
                        coin_drop_num += 50;
                        payouttext.text = "Payout : " + coin_drop_num;
                        JP_num = 6;
                        wait_time = 5f;
                        GameObject.Find("jpc_menu").GetComponent<menu_contorol>().hide();
                        GameObject.Find("jpc_text").GetComponent<menu_text_contorol>().hide();
                    }
                    else if(JP_num == 6)
                    {
                        // disp_menu runs while isJP_Challenge is still true, so its own disp_ball
                        // call does nothing. The disp_ball at the end of this branch then calls
                        // check_JP with 50 or more coins queued, so a new challenge cannot start
                        // until the payout has drained.
                        disp_menu();
                        //BGMを再スタート
                        nowsound = UnityEngine.Random.Range(1, 4);
                        BgmManager.Instance.Play("main_bgm_" + nowsound);
                        nowsoundtime = 0;
                        soundtime = UnityEngine.Random.Range(60, 180);
                        isJP_Challenge = false;

                        //座標を初期値に戻す
                        maincamera.transform.eulerAngles = new Vector3(30, 0, 0);

                        //パネルの非表示とJMの初期化を行う
                        GameObject.Find("JackpotChallenge").GetComponent<jpchallenge_controll>().reset_jp_challenge(JP_mode);
                        isJP_Challenge = false;
                        // Refreshes the ball icons after the 3 balls were spent at step 0.
                        disp_ball();
                    }
                    else if (JP_num == 7)
                    {
                        //BGMを切り替える
                        BgmManager.Instance.Play("sjp_bgm");

                        //演出開始
                        GameObject.Find("sjp_base").GetComponent<sjp_controll>().ready_sjp();
                        // Step 7 is the super-jackpot route from jpchallenge_end; the camera turns
                        // from yaw 90 to 180 over the next 5 seconds.
                        JP_num = 8;
                        wait_time = 5;

                        GameObject.Find("jpc_menu").GetComponent<menu_contorol>().hide();
                        GameObject.Find("jpc_text").GetComponent<menu_text_contorol>().hide();
                    }
                    else if(JP_num == 8)
                    {
                        // Step 8 only gives 5 more seconds; the camera keeps the angle reached at
                        // the end of the step-8 turn.
                        JP_num = 9;
                        wait_time = 5;
                    }
                    else if(JP_num == 9)
                    {
                        //パネルの非表示とJMの初期化を行う
                        GameObject.Find("JackpotChallenge").GetComponent<jpchallenge_controll>().reset_jp_challenge(JP_mode);
                        // Moves on to step 10, which has no branch, so the sequence waits until
                        // sjp_end sets step 11.
                        GameObject.Find("sjp_base").GetComponent<sjp_controll>().start_sjp();

                        JP_num = 10;
                    }
                    else if(JP_num == 11)
                    {
                        // Step 11 starts a 10-second camera roll; the queued coins are not
                        // released while isJP_Challenge stays true.
                        JP_num = 12;
                        wait_time = 10;
                    }
                    else if(JP_num == 12)
                    {
                        // Step 12 ends the super-jackpot route. Clearing isJP_Challenge lets the
                        // coins added by sjp_end be paid out and lets new spins start.
                        disp_menu();
                        isJP_Challenge = false;
                        disp_ball();

                        //座標を初期値に戻す
                        maincamera.transform.eulerAngles = new Vector3(30, 0, 0);

                        // The camera is back at (30, 0, 0) before the super-jackpot display is
                        // reset.
                        GameObject.Find("sjp_base").GetComponent<sjp_controll>().reset_sjp();
                    }
                    else if (JP_num == 13)
                    {
                        // Step 13 is entered directly from a reel result of 6 with a 5-second
                        // wait, and it skips the ball cost and the jackpot-challenge steps.
                        hide_menu();
                        //BGMを切り替える
                        BgmManager.Instance.Play("sjp_bgm");

                        //演出開始
                        GameObject.Find("sjp_base").GetComponent<sjp_controll>().ready_sjp();
                        JP_num = 14;
                        wait_time = 10;
                    }
                    else if (JP_num == 14)
                    {
                        //パネルの非表示とJMの初期化を行う
                        GameObject.Find("JackpotChallenge").GetComponent<jpchallenge_controll>().reset_jp_challenge(JP_mode);
                        GameObject.Find("sjp_base").GetComponent<sjp_controll>().start_sjp();

                        // Both super-jackpot routes meet at step 10 and wait there for sjp_end.
                        JP_num = 10;
                    }
                }

                //ミニゲームを始めるための背景の回転演出
                if(JP_num == 1)
                {
                    // Yaw grows linearly as wait_time falls from 5 to 0; with 2.5 seconds left it
                    // is 90 * 2.5 / 5 = 45 degrees.
                    maincamera.transform.eulerAngles = new Vector3(30, 90 * (5-wait_time) / 5, 0);
                }
                //背景を元に戻す
                if (JP_num == 6)
                {
                    // The reverse of step 1: yaw falls from 90 to 0 as wait_time runs down.
                    maincamera.transform.eulerAngles = new Vector3(30, 90 - 90 *  (5 - wait_time) / 5, 0);
                }
                if (JP_num == 8)
                {
                    // Yaw goes from 90 to 180 over the 5 seconds of step 8.
                    maincamera.transform.eulerAngles = new Vector3(30, 90  + 90 *  (5 - wait_time) / 5, 0);
                }
                if (JP_num == 12)
                {
                    // Over 10 seconds the pitch makes a full turn, from 30 to -330, while the yaw
                    // goes from 180 to 360; with 5 seconds left it reads (-150, 270).
                    maincamera.transform.eulerAngles = new Vector3(30-360 * (10 - wait_time) / 10, 180 + 180 *  (10 - wait_time) / 10, 0);
                }
                if (JP_num == 14)
                {
                    // The step-12 motion played backwards: it starts at (-330, 360) and ends at
                    // (30, 180) as wait_time reaches 0.
                    maincamera.transform.eulerAngles = new Vector3(30 - 360 * (wait_time) / 10, 180 + 180 * (wait_time) / 10, 0);
                }
            }

            //JPを行っていないときのサウンドシーケンス
            else
            {
                //時間加算
                nowsoundtime += Time.deltaTime;

                //サウンドを設定した時間を超えていたら再設定
                if (nowsoundtime >= soundtime)
                {
                    // Main tracks switch only outside the jackpot sequence and only after
                    // start_game.
                    nowsoundtime = 0;
                    soundtime = UnityEngine.Random.Range(60, 180);

                    //以前のサウンドを保持
                    int bkup = nowsound;

                    //世に離すとき同じになってしまいながらObjの再生が半ばで止まってしまうので調整
                    while (nowsound == bkup)
                    {
                        // Draws again until the track differs from the previous one, so the same
                        // track is never restarted straight away.
                        nowsound = UnityEngine.Random.Range(1, 4);
                    }

                    BgmManager.Instance.Play("main_bgm_" + nowsound);
                }
            }

            //予兆演出が終わっていない場合
            if (slot_yocho_num >= 1 && !slot_isyochoend)
            {
                //演出までの待ち時間を更新
                slot_yochowait += delta;

                //一定時間過ぎたら予兆を演出する
                if(slot_yochowait > 1.5)
                {
                    // Subtracting 1.5 instead of setting 0 carries any extra frame time into the
                    // next tick.
                    slot_yochowait -= 1.5f;
                    slot_nowyochonum++;

                    // Lead-up schedule by count: 1 flashes the panel light for one tick, 2 to 4
                    // bring in cat-1, cat-2 and cat-3 on ticks 1, 2 and 3, and each count ends on
                    // tick count+1 (count 1 on tick 2). The reels cannot stop until
                    // slot_isyochoend is set here.
                    if(slot_yocho_num == 1 && slot_nowyochonum == 1)
                    {
                        GameObject.Find("Panel-light-1").GetComponent<hit_flash>().start_flash();
                    }
                    if (slot_yocho_num == 1 && slot_nowyochonum == 2)
                    {
                        slot_isyochoend = true;
                        GameObject.Find("Panel-light-1").GetComponent<hit_flash>().end_flash();
                    }
                    if (slot_yocho_num >= 2 && slot_nowyochonum == 1)
                    {
                        GameObject.Find("cat-1").GetComponent<catmove>().start_animation();
                    }
                    if (slot_yocho_num >= 3 && slot_nowyochonum == 2)
                    {
                        GameObject.Find("cat-2").GetComponent<catmove>().start_animation();
                    }
                    if (slot_yocho_num == 2 && slot_nowyochonum == 2)
                    {
                        GameObject.Find("cat-1").GetComponent<catmove>().end_animation();
                        slot_isyochoend = true;
                    }
                    if (slot_yocho_num >= 4 && slot_nowyochonum == 3)
                    {
                        GameObject.Find("cat-3").GetComponent<catmove>().start_animation();
                    }
                    if (slot_yocho_num == 3 && slot_nowyochonum == 3)
                    {
                        GameObject.Find("cat-1").GetComponent<catmove>().end_animation();
                        GameObject.Find("cat-2").GetComponent<catmove>().end_animation();
                        slot_isyochoend = true;
                    }
                    if (slot_yocho_num == 4 && slot_nowyochonum == 4)
                    {
                        GameObject.Find("cat-1").GetComponent<catmove>().end_animation();
                        GameObject.Find("cat-2").GetComponent<catmove>().end_animation();
                        GameObject.Find("cat-3").GetComponent<catmove>().end_animation();
                        slot_isyochoend = true;
                    }
                }
            }

            //当たりの演出を終了する
            if (ishit)
            {
                // Counts down only while isStart is set, so the flash stays on if the game has not
                // started.
                hit_wait_time -= delta;
                if(hit_wait_time <= 0)
                {
                    ishit = false;
                    hit_flash.GetComponent<hit_flash>().end_flash();
                }
            }

            //球を投入してから演出完了までマイナス表記
            if (coin_wait_count > 0)
            {
                // Drops in frame-sized steps; the click check below waits until this reaches 0 or
                // below.
                coin_wait_count -= Time.deltaTime;
            }

            //画面をクリックしたとき
            if (Input.GetMouseButtonDown(0) && !isJP_Challenge && dc.data.coin > 0 && coin_drop_num < 10 && coin_wait_count <= 0)
            {
                //コインを投入したので待ち時間を更新
                coin_wait_count = 0.3f;

                //コインを除算
                coin_remove();

                //クリックした場所にコインを作成
                //作成する座標をXだけマウスに合わせて作成->左右移動だけ対応しているので幅制限をかける
                Vector3 tmpPos = Input.mousePosition;
                // The z value is the depth passed to ScreenToWorldPoint when the screen position
                // is turned into world space.
                tmpPos.z = -5.68f;
                // Uses Camera.main, not the maincamera field, so a MainCamera tag must be present.
                Vector3 worldPos = Camera.main.ScreenToWorldPoint(tmpPos);

                GameObject coin_1 = Instantiate(coin);
                Vector3 pos = coin_1.transform.position;
                // Clamping to ±0.6 keeps the coin inside the allowed left-right range.
                if(worldPos.x > 0.600f)
                {
                    worldPos.x = 0.600f;
                }
                if(worldPos.x < -0.600f)
                {
                    worldPos.x = -0.600f;
                }
                // The clamped x is subtracted from the prefab's own x, so a click at world x 0.4
                // places the coin 0.4 to the left of the prefab position.
                pos.x -= worldPos.x;
                coin_1.transform.position = pos;
            }

            //払い出しの処理
            if(coin_drop_num > 0 && !isJP_Challenge)
            {
                //払い出しの時間を減らしていく
                coin_drop_count -= Time.deltaTime;
                // One coin is released each time the timer goes below 0; a new interval is set
                // only when coins remain.
                if(coin_drop_count < 0)
                {
                    //払い出し枚数を減らす
                    coin_drop_num -= 1;

                    //払い出し枚数を書き換える
                    payouttext.text = "Payout : " + coin_drop_num;

                    //次のコインまでの時間を設定
                    if (coin_drop_num > 0 && coin_drop_num >= 30)
                    {
                        // 0.3 seconds between coins while 30 or more remain and 0.2 seconds below
                        // that; from a queue of 50, the first 20 releases are spaced 0.3 seconds
                        // apart.
                        coin_drop_count = 0.3f;
                    }
                    if(coin_drop_num > 0 && coin_drop_num < 30)
                    {
                        coin_drop_count = 0.2f;
                    }

                    //大当たり終了時
                    if(coin_drop_num == 30)
                    {
                        //BGMを再設定する
                        nowsound = UnityEngine.Random.Range(1, 4);
                        // When the queue falls to exactly 30 the main music returns, which matches
                        // the point where new spins are allowed again.
                        BgmManager.Instance.Play("main_bgm_" + nowsound);
                        nowsoundtime = 0;
                        soundtime = UnityEngine.Random.Range(60, 180);
                    }

                    //最後のコインを払い出ししたら
                    if(coin_drop_num == 0)
                    {
                        //球の表示確認
                        disp_ball();
                    }

                    //実際にコインを作成する
                    GameObject coin_1 = Instantiate(coin_drop);
                    // Each released coin gets the same name as the click-dropped coins, so name
                    // lookups treat both alike.
                    coin_1.name = "coin 1(Clone)";
                }
            }

            //大当たりの制御を行う (どっちかというと当たりモード制御)
            if (!slot_isstart && slot_cooltime <= 0 && slot_num > 0 && !ishit && !isJP_Challenge && coin_drop_num < 30)
            {
                //最初のスロットによる抽選を行う
                slot_deside();

            }
            // A spin starts through slot_deside only when the reels are idle, the cooldown is
            // over, a stored spin exists, no hit flash or jackpot is running and fewer than 30
            // coins are queued. While 30 or more are queued, a spin in progress pauses because
            // none of this block runs.
            if (slot_isstart && coin_drop_num < 30)
            {

                //スロットが開始してからのクールダウン
                slot_cooltime -= Time.deltaTime;

                //すべてのリールを表示する為の部分
                //すべてのリールを下に移動 × 3(表示されているリールを取るため)
                for (int i = 0; i < 3; i++)
                {
                    // Reels with index at or above slot_stoppoint still spin, so they stop left to
                    // right.
                    for (int j = 0; j < 2; j++)
                    {
                        //停止するリールの数を確認
                        if (slot_stoppoint <= i)
                        {
                            //リールを下に移動
                            reel[i, j].rectTransform.transform.localPosition =
                                new Vector3(reel[i, j].rectTransform.transform.localPosition.x,
                                    reel[i, j].rectTransform.transform.localPosition.y - (delta * 120),
                                    reel[i, j].rectTransform.transform.localPosition.z);

                            //リールがしたまで降りてきたら上から追加する
                            if (reel[i, j].rectTransform.transform.localPosition.y <= -(6 * 13))
                            {
                                // A strip that has moved down to -78 or lower is lifted by 286;
                                // for example, y = -79 becomes 207.
                                reel[i, j].rectTransform.transform.localPosition =
                                    new Vector3(reel[i, j].rectTransform.transform.localPosition.x,
                                       reel[i, j].rectTransform.transform.localPosition.y + (22 * 13),
                                        reel[i, j].rectTransform.transform.localPosition.z);
                            }

                            //画面に表示されているリールの数字を計算
                            int number = (int)(6 - (reel[i, j].rectTransform.transform.localPosition.y - 6 * 2) / 13);

                            //数字が範囲内ならリールの図柄を取っておく
                            if (number >= 1 && number <= 11)
                            {
                                // number maps a y position to a symbol: at y = (6 - s) * 13 it
                                // gives s, so y = -13 gives (int)(6 + 25/13) = 7. Only 1..11 are
                                // valid, and out-of-range values leave the last shown symbol in
                                // place.
                                slot_disp[i] = number;
                            }

                            //停止情報が送られていて＋予兆演出が終わっていたらリールを停止する
                            if (slot_cooltime < 0 && number == slot_stopnum[i] && slot_isyochoend && i == slot_stoppoint)
                            {
                                //現在の数字にリールの位置を一旦強制移動
                                reel[i, j].rectTransform.transform.localPosition =
                                    new Vector3(reel[i, j].rectTransform.transform.localPosition.x,
                                        (6 - slot_stopnum[i]) * 13,
                                        reel[i, j].rectTransform.transform.localPosition.z);

                                //もう1つのリールも指定のポジションに移動
                                reel[i, 1 - j].rectTransform.transform.localPosition =
                                    new Vector3(reel[i, 1 - j].rectTransform.transform.localPosition.x,
                                        (6 - slot_stopnum[i]) * 13 + (6 * 2 - 4) * 13,
                                        reel[i, 1 - j].rectTransform.transform.localPosition.z);

                                //1つ停止しているのでカウント
                                slot_stoppoint++;
                                // A reel stops only when the cooldown is under 0, the lead-up
                                // effect has ended, it is the next reel in order and its strip
                                // shows the target symbol. Both strips are then snapped, and the
                                // 1.5-second cooldown spaces out the next stop.
                                slot_cooltime = 1.5f;
                            }
                            else
                            {
                                //次のリールの数値を設定
                                if (j == 1)
                                {
                                    int bkup = 0;

                                    // bkup is the higher strip, or strip 0 when neither is higher.
                                    // It is put 104 above the other so the two strips stay joined
                                    // and no gap appears.
                                    if (reel[i, 1].rectTransform.transform.localPosition.y > reel[i, 0].rectTransform.transform.localPosition.y)
                                    {
                                        bkup = 1;
                                    }

                                    reel[i, bkup].rectTransform.transform.localPosition =
                                        new Vector3(reel[i, bkup].rectTransform.transform.localPosition.x,
                                            reel[i, 1 - bkup].rectTransform.transform.localPosition.y + (6 * 2 - 4) * 13,
                                            reel[i, bkup].rectTransform.transform.localPosition.z);
                                }
                            }

                        }

                        //リールの位置調整 (ブレが酷いので計算する処理) //すべての項目が計算が終わっていない場合の処理
                        else
                        {
                            //現在リールの場所から図柄の数を取得する
                            int number = (int)(6 - (reel[i, j].rectTransform.transform.localPosition.y - 6 * 2) / 13);

                            // Reels that have already stopped are snapped back to their stop
                            // position every frame so they do not drift.
                            if (number >= 1 && number <= 11)
                            {
                                //リールの位置を整数に切り替え
                                //現在の数字にリールの位置を一旦強制移動
                                reel[i, j].rectTransform.transform.localPosition =
                                    new Vector3(reel[i, j].rectTransform.transform.localPosition.x,
                                        (6 - slot_stopnum[i]) * 13,
                                        reel[i, j].rectTransform.transform.localPosition.z);

                                //もう1つのリールも指定のポジションに移動
                                reel[i, 1 - j].rectTransform.transform.localPosition =
                                    new Vector3(reel[i, 1 - j].rectTransform.transform.localPosition.x,
                                        (6 - slot_stopnum[i]) * 13 + (6 * 2 - 4) * 13,
                                        reel[i, 1 - j].rectTransform.transform.localPosition.z);
                            }
                        }
                    }

                }

                //すべてのリールの演出が終わった時の処理
                if (slot_cooltime < 0 && slot_stoppoint == 3)
                {
                    //全てのリールの位置を整数に切り替える
                    for (int i = 0; i < 3; i++)
                    {
                        // After the third stop and one more cooldown, every strip is snapped to
                        // its final position before the result is judged.
                        for (int j = 0; j < 2; j++)
                        {

                            //現在リールの場所から図柄の数を取得する
                            int number = (int)(6 - (reel[i, j].rectTransform.transform.localPosition.y - 6 * 2) / 13);

                            if (number >= 1 && number <= 11)
                            {
                                //リールの位置を整数に切り替え
                                //現在の数字にリールの位置を一旦強制移動
                                reel[i, j].rectTransform.transform.localPosition =
                                    new Vector3(reel[i, j].rectTransform.transform.localPosition.x,
                                       (6 - slot_stopnum[i]) * 13,
                                        reel[i, j].rectTransform.transform.localPosition.z);

                                //もう1つのリールも指定のポジションに移動
                                reel[i, 1 - j].rectTransform.transform.localPosition =
                                    new Vector3(reel[i, 1 - j].rectTransform.transform.localPosition.x,
                                       (6 - slot_stopnum[i]) * 13 + (6 * 2 - 4) * 13,
                                        reel[i, 1 - j].rectTransform.transform.localPosition.z);
                            }
                        }
                    }

                    //赤球の当たり
                    if (slot_hitnum == 4)
                    {
                        //画面のストロボ演出
                        ishit = true;
                        // Result 4 flashes the screen for 3 seconds and spawns one red ball.
                        hit_flash.GetComponent<hit_flash>().start_flash();
                        hit_wait_time = 3;

                        //球を実際に作成する
                        Instantiate(red_ball);

                        audioSource1.PlayOneShot(audioClip1);

                        //大当たり記録を上げる
                        dc.data.red_last++;
                        // red_last counts red balls spawned but not yet credited through
                        // redball_add. Saving it here lets start_game spawn them again in the next
                        // session.
                        dc.save();
                    }

                    //青球の当たり
                    else if (slot_hitnum == 5)
                    {
                        //画面のストロボ演出
                        ishit = true;
                        // Result 5 is the blue-ball version of result 4 and uses blue_last.
                        hit_flash.GetComponent<hit_flash>().start_flash();
                        hit_wait_time = 3;

                        //球を実際に作成する
                        Instantiate(blue_ball);

                        audioSource1.PlayOneShot(audioClip1);

                        //大当たり記録を上げる
                        dc.data.blue_last++;
                        dc.save();

                    }

                    //JPの当たり
                    else if (slot_hitnum == 6)
                    {
                        //画面のストロボ演出
                        ishit = true;
                        // Result 6 gives a 5-second flash and starts the jackpot sequence at step
                        // 13, using the red mode number without taking any balls.
                        hit_flash.GetComponent<hit_flash>().start_flash();
                        hit_wait_time = 5;

                        audioSource1.PlayOneShot(audioClip1);

                        //jpを開始する
                        isJP_Challenge = true;
                        JP_num = 13;
                        JP_mode = 0;
                        wait_time = 5;

                    }

                    //コイン払い出しの当たり
                    else if (slot_hitnum > 1)
                    {
                        //画面のストロボ演出
                        ishit = true;
                        // Only results 2 and 3 get here; 0 and 1 end the spin with no flash and no
                        // payout.
                        audioSource1.PlayOneShot(audioClip1);
                        hit_flash.GetComponent<hit_flash>().start_flash();
                        hit_wait_time = 3;

                        //払い出しの追加
                        coin_drop_num += 8;
                        // Each of these wins queues 8 coins.
                        payouttext.text = "Payout : " + coin_drop_num;

                        //通常大当たり
                        if (slot_hitnum == 3 && !slot_iskakuhen)
                        {
                            // Result 3 turns on the boosted table and spawns its marker, but only
                            // when the mode is off, so a repeat adds nothing.
                            slot_iskakuhen = true;
                            kakuhen_made = Instantiate(kakuhen);
                        }

                        //確変終了
                        if (slot_hitnum == 2 && slot_iskakuhen)
                        {
                            // Result 2 ends the boosted mode and removes its marker.
                            slot_iskakuhen = false;
                            Destroy(kakuhen_made);
                        }
                    }
                    // Clears the spin state so the next stored spin can start once the other start
                    // conditions are met.
                    slot_reset();
                }
            }
        }
        // The Android back key opens a quit dialog in Japanese or English depending on the system
        // language, and quits only if the first button is chosen.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                String mes = string.Empty;
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    mes = "終了しますか？";
                } else {
                    mes = "Quit Game?";
                }

                //Okボタンのラベルを設定
                DialogManager.Instance.SetLabel("Yes", "No", "Close");

                DialogManager.Instance.ShowSelectDialog(mes, (bool result) => {
                    if(result){
                        Application.Quit();
                    }
                });
                // Ends this frame's Update after the dialog opens.
                return;
            }
        }
    }

    //ボタンにセットしてStartされたらTrueに変更
    public void start_game()
    {
        // Called from the start button; until then Update only runs the refill timer, the
        // screenshot key and the back key.
        isStart = true;
        Destroy(GameObject.Find("GameStart"));
        Instantiate(start_text);

        //直前の大当たりで保存されていたら表示する
        if (dc.data.red_last > 0)
        {
            // Spawns again every red ball saved by a hit but not yet credited; redball_add lowers
            // the count as each one arrives.
            for (int i = 0; i < dc.data.red_last; i++)
            {
                //球を実際に作成する
                Instantiate(red_ball);
            }
        }
        if (dc.data.blue_last > 0)
        {
            for (int i = 0; i < dc.data.blue_last; i++)
            {
                //球を実際に作成する
                Instantiate(blue_ball);
            }
        }
    }

    //サウンドボタンの処理
    public void chenge_sound()
    {
        //サウンドがOFFならONにする
        if (dc.data.silent)
        {
            // Switches sound by setting the global listener volume and stores the choice in
            // dc.data.silent.
            dc.data.silent = false;
            GameObject.Find("soundtext").GetComponent<Text>().text = "Sound:On ";
            AudioListener.volume = 1f;
        }
        //サウンドがONならOFFにする
        else
        {
            dc.data.silent = true;
            GameObject.Find("soundtext").GetComponent<Text>().text = "Sound:Off ";
            AudioListener.volume = 0f;
        }
    }

    //PLAYSTORE square2への誘導処理
    public void push_cm_sq2()
    {
        // Opens an external store page in the system browser.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.selriren.square2");
    }

    //数字が大きくなりすぎるとスロットに出せないので制御をかける
    public void slot_add()
    {
        // Keeps at most 5 stored spins. A new marker is shown only for a real increase, so going
        // from 3 to 4 turns on slot_image[3].
        slot_num++;
        if (slot_num > 5)
        {
            slot_num = 5;
        }
        else
        {
            slot_image[slot_num - 1].enabled = true;
        }
    }

    //数字が少なくなりすぎても危ないので制御をかける
    public void slot_del()
    {
        // Does not go below 0. Going from 4 to 3 hides slot_image[3], the marker that slot_add
        // turned on.
        slot_num--;
        if (slot_num < 0)
        {
            slot_num = 0;
        }
        else
        {
            slot_image[slot_num].enabled = false;
        }
    }

    //赤球追加
    public void redball_add()
    {
        // Credits one red ball and counts down the spawned-but-uncredited count kept for
        // start_game.
        dc.data.ball_red += 1;
        disp_ball();
        // disp_ball runs before this line, so the icon refresh and the jackpot check already see
        // the new ball count.
        dc.data.red_last -= 1;
    }

    //青球追加
    public void blueball_add()
    {
        dc.data.ball_blue += 1;
        disp_ball();
        dc.data.blue_last -= 1;
    }

    //JPするだけの球数が存在するか確認
    void check_JP()
    {
        //払い出しが終わっているときしかスタート出来ない
        if (coin_drop_num == 0)
        {
            // Reached from Start, and from disp_ball when no jackpot is running. A challenge can
            // start only while no payout is queued.
            isJP_Challenge = false;
            //赤球数が3以上ならJPを開始
            if (dc.data.ball_red >= 3)
            {
                isJP_Challenge = true;
                JP_num = 0;
                JP_mode = 0;
                wait_time = 2;
            }
            //青球数が3以上ならJPを開始
            if (dc.data.ball_blue >= 3)
            {
                // Checked after red, so with 3 or more of both colours the blue route is picked.
                isJP_Challenge = true;
                JP_num = 0;
                JP_mode = 1;
                wait_time = 2;
            }

        }
    }

    //パネルの表示
    void disp_ball()
    {
        // Does nothing during a jackpot sequence. Otherwise it sets the flash on each ball panel
        // at the 3-ball threshold and may start a challenge through check_JP.
        if (!isJP_Challenge) { 
            //JPが可能ならフラッシュ演出
            if(dc.data.ball_red >= 3){
                GameObject.Find("RedBallDisp").GetComponent<BallDispFlash>().start_flash();
            }else{
                GameObject.Find("RedBallDisp").GetComponent<BallDispFlash>().end_flash();
            }
            //JPが可能ならフラッシュ演出
            if(dc.data.ball_blue >= 3){
                GameObject.Find("BlueBallDisp").GetComponent<BallDispFlash>().start_flash();
            }else{
                GameObject.Find("BlueBallDisp").GetComponent<BallDispFlash>().end_flash();
            }
            check_JP();

            // Turns on at most three icons per colour; icons are turned off only in hide_menu.
            for (int i = 0; i < dc.data.ball_red; i++)
            {
                if (i < 3)
                {
                    GameObject.Find("RedBall-disp-" + (i + 1)).GetComponent<Image>().enabled = true;
                }
            }
            for (int i = 0; i < dc.data.ball_blue; i++)
            {
                if (i < 3)
                {
                    GameObject.Find("BlueBall-disp-" + (i + 1)).GetComponent<Image>().enabled = true;
                }
            }
        }
    }

    //スロットの情報のリセット
    void slot_reset()
    {
        // Leaves slot_cooltime at 0 and the reels idle, so the next spin can start on the next
        // frame when the other conditions allow.
        slot_isstart = false;
        slot_hitnum = 0;
        slot_yocho_num = 0;
        slot_isyochoend = false;
        slot_cooltime = 0;
        slot_stoppoint = 0;
    }

    //スペマネ追加
    public void sjp_add()
    {

        //スペマネが最高に達していない場合
        if (dc.data.sjp < 5000)
        {
            //よだれを加算
            dc.data.sjp_sub++;
        }

        //よだれが終えるまで貯まったら
        if (dc.data.sjp_sub == 5)
        {
            //よだれをクリア
            dc.data.sjp_sub = 0;

            //Sを加算
            dc.data.sjp++;

            //最高を越えないか制御
            if (dc.data.sjp > 5000)
            {
                // Below 5000, each call adds one to sjp_sub, and a fifth call rolls it over into
                // sjp. For example, 500 with sjp_sub 4 becomes 501 with sjp_sub 0 and reads
                // "501.0". At 5000, sjp_sub stops growing.
                dc.data.sjp = 5000;
            }
        }

        //最高に達していればよだれをストップ
        if (dc.data.sjp == 5000)
        {
            dc.data.sjp = 5000;
        }

        //スペマネのテキスト設定
        sjptext.text = "SuperJackpot : " + dc.data.sjp + "." + dc.data.sjp_sub * 2;
    }

    //coinを加算する処理
    public void coin_add()
    {
        //coin加算
        dc.data.coin += 1;
        //1000000枚以上持てないようにする
        if (dc.data.coin > 1000000)
        {
            // The balance is capped at 1,000,000.
            dc.data.coin = 1000000;
        }
        //cointextを更新
        cointext.text = "Coin : " + dc.data.coin;
    }

    //coinを減算する処理
    void coin_remove()
    {
        //coin除算
        dc.data.coin -= 1;
        //cointextを更新
        cointext.text = "Coin : " + dc.data.coin;

        //回復時間を更新
        if(dc.data.coin == 299)
        {
            // Dropping from 300 to 299 starts a full 180-second countdown, so refill restarts from
            // a fresh interval.
            dc.data.next_time = addtime;
        }
    }

    //jpの終了処理
    public void jpchallenge_end(int result)
    {
        //払い出し処理
        if (result == 0)
        {
            // Result 0 leads to step 5, which queues 50 coins and ends the challenge.
            JP_num = 5;
            wait_time = 5;
        }
        //スペマネ処理
        else
        {
            // Any other result leads to step 7, the super-jackpot route.
            JP_num = 7;
            wait_time = 5;
        }
    }

    //spaモジュールの終了処理
    public void sjp_end(int result)
    {
        // Results 1 to 3 queue 100, 200 or 300 coins; any value outside 1..4 queues nothing but
        // still moves to step 11.
        if (result == 1)
        {
            coin_drop_num += 100;
        }
        if (result == 2)
        {
            coin_drop_num += 200;
        }
        if (result == 3)
        {
            coin_drop_num += 300;
        }
        if (result == 4)
        {
            // Result 4 pays out the whole sjp amount, then sets the counter back to 500.0.
            coin_drop_num += dc.data.sjp;

            //よだれをクリア
            dc.data.sjp_sub = 0;

            //Sを初期値に戻す
            dc.data.sjp = 500;

            //スペマネのテキスト設定
            sjptext.text = "SuperJackpot : " + dc.data.sjp + "." + dc.data.sjp_sub * 2;
        }

        payouttext.text = "Payout : " + coin_drop_num;

        // Step 11 plays the hit music and then starts the 10-second camera roll of step 12.
        JP_num = 11;
        wait_time = 5;
        BgmManager.Instance.Play("sjp_hit_bgm");
    }

    //パネルを非表示
    void hide_menu()
    {
        // Hides the slot panel, reels, cats, markers and ball icons during a jackpot sequence;
        // disp_menu turns most of them back on.
        GameObject.Find("RedBallDisp").GetComponent<BallDispFlash>().end_flash();
        GameObject.Find("BlueBallDisp").GetComponent<BallDispFlash>().end_flash();
        GameObject.Find("Panel").GetComponent<Image>().enabled = false;
        GameObject.Find("Mask").GetComponent<Image>().enabled = false;
        GameObject.Find("reel1-1").GetComponent<Image>().enabled = false;
        GameObject.Find("reel1-2").GetComponent<Image>().enabled = false;
        GameObject.Find("reel2-1").GetComponent<Image>().enabled = false;
        GameObject.Find("reel2-2").GetComponent<Image>().enabled = false;
        GameObject.Find("reel3-1").GetComponent<Image>().enabled = false;
        GameObject.Find("reel3-2").GetComponent<Image>().enabled = false;
        GameObject.Find("cat-1").GetComponent<Image>().enabled = false;
        GameObject.Find("cat-2").GetComponent<Image>().enabled = false;
        GameObject.Find("cat-3").GetComponent<Image>().enabled = false;
        GameObject.Find("jc_mark").GetComponent<Image>().enabled = false;
        GameObject.Find("RedDisp").GetComponent<Text>().enabled = false;
        GameObject.Find("BlueDisp").GetComponent<Text>().enabled = false;
        // Every stored-spin marker is hidden here; disp_menu later shows only the first slot_num
        // of them.
        for (int i = 0; i < 5; i++)
        {
            slot_image[i].enabled = false;
        }
        for (int i = 0; i < 3; i++)
        {
            slot_image[i].enabled = false;
            GameObject.Find("RedBall-Blank-" + (i + 1)).GetComponent<Image>().enabled = false;
            GameObject.Find("BlueBall-Blank-" + (i + 1)).GetComponent<Image>().enabled = false;
        }
        for (int i = 0; i < 3; i++)
        {
            GameObject.Find("RedBall-disp-" + (i + 1)).GetComponent<Image>().enabled = false;
            GameObject.Find("BlueBall-disp-" + (i + 1)).GetComponent<Image>().enabled = false;
        }
    }

    //パネルを表示
    void disp_menu()
    {
        // Restores what hide_menu hid, except the ball icons, which disp_ball shows only for the
        // balls held.
        GameObject.Find("Panel").GetComponent<Image>().enabled = true;
        GameObject.Find("Mask").GetComponent<Image>().enabled = true;
        GameObject.Find("reel1-1").GetComponent<Image>().enabled = true;
        GameObject.Find("reel1-2").GetComponent<Image>().enabled = true;
        GameObject.Find("reel2-1").GetComponent<Image>().enabled = true;
        GameObject.Find("reel2-2").GetComponent<Image>().enabled = true;
        GameObject.Find("reel3-1").GetComponent<Image>().enabled = true;
        GameObject.Find("reel3-2").GetComponent<Image>().enabled = true;
        GameObject.Find("cat-1").GetComponent<Image>().enabled = true;
        GameObject.Find("cat-2").GetComponent<Image>().enabled = true;
        GameObject.Find("cat-3").GetComponent<Image>().enabled = true;
        GameObject.Find("jc_mark").GetComponent<Image>().enabled = true;
        GameObject.Find("RedDisp").GetComponent<Text>().enabled = true;
        GameObject.Find("BlueDisp").GetComponent<Text>().enabled = true;
        for (int i = 0; i < 3; i++)
        {
            GameObject.Find("RedBall-Blank-" + (i + 1)).GetComponent<Image>().enabled = true;
            GameObject.Find("BlueBall-Blank-" + (i + 1)).GetComponent<Image>().enabled = true;
        }


        //スロットの数を6以上に設定できないようにする
        if (slot_num > 5)
        {
            // Keeps the marker loop below within the five slot_image entries.
            slot_num = 5;
        }

        //表示されているスロットを表示する
        for (int i = 0; i < slot_num; i++)
        {
            // Shows one marker for each stored spin, in order from the first.
            slot_image[i].enabled = true;
        }
        // When called from steps 6 and 12, isJP_Challenge is still true, so this refresh does
        // nothing; those steps call disp_ball again afterwards.
        disp_ball();

    }

    //当たり種別の抽選を行う処理
    void slot_deside()
    {
        //スロットを減らす
        slot_del();

        //スタートの操作
        slot_isstart = true;

        //当たりの情報の初期化
        slot_hitnum = 0;

        //当たりの抽選を開始
        int num = UnityEngine.Random.Range(1, 3001);

        //確変中じゃなかったら確率抽選開始
        if (!slot_iskakuhen)
        {
            // Draws one of 3000 with one stored spin used. In the normal table, results 0 to 6 get
            // 1400, 700, 470, 50, 150, 200 and 30 chances. Every value from 1 to 3000 falls in
            // exactly one range.
            if (num >= 1 && num <= 1400)
            {
                slot_hitnum = 0;
            }
            if (num >= 1401 && num <= 2100)
            {
                slot_hitnum = 1;
            }
            if (num >= 2101 && num <= 2570)
            {
                slot_hitnum = 2;
            }
            if (num >= 2571 && num <= 2620)
            {
                slot_hitnum = 3;
            }
            if (num >= 2621 && num <= 2770)
            {
                slot_hitnum = 4;
            }
            if (num >= 2771 && num <= 2970)
            {
                slot_hitnum = 5;
            }
            if (num >= 2971 && num <= 3000)
            {
                slot_hitnum = 6;
            }
        }
        else
        {
            // Boosted table: 1400, 100, 80, 1000, 170, 220 and 30 chances, so result 3, which
            // keeps the mode on, is twenty times as likely as in the normal table.
            if (num >= 1 && num <= 1400)
            {
                slot_hitnum = 0;
            }
            if (num >= 1401 && num <= 1500)
            {
                slot_hitnum = 1;
            }
            if (num >= 1501 && num <= 1580)
            {
                slot_hitnum = 2;
            }
            if (num >= 1581 && num <= 2580)
            {
                slot_hitnum = 3;
            }
            if (num >= 2581 && num <= 2750)
            {
                slot_hitnum = 4;
            }
            if (num >= 2751 && num <= 2970)
            {
                slot_hitnum = 5;
            }
            if (num >= 2971 && num <= 3000)
            {
                slot_hitnum = 6;
            }

        }
        //抽選を行うが予兆演出用の抽選
        num = UnityEngine.Random.Range(1, 101);

        //はずれなら予兆演出は行わない(固定)
        if (slot_hitnum == 0)
        {
            // A second draw from 1 to 100 picks the lead-up count from 0 to 4 for the result; a
            // miss never gets a lead-up.
            slot_yocho_num = 0;
        }

        //予兆演出の確率
        //７チャンス
        if (slot_hitnum == 1)
        {
            // Result 1 gets counts 0, 1 and 2 with 70, 20 and 10 chances out of 100.
            if (num >= 1 && num <= 70)
            {
                slot_yocho_num = 0;
            }
            if (num >= 71 && num <= 90)
            {
                slot_yocho_num = 1;
            }
            if (num >= 91 && num <= 100)
            {
                slot_yocho_num = 2;
            }
        }

        //リーチ目
        if (slot_hitnum == 2)
        {
            if (num >= 1 && num <= 40)
            {
                slot_yocho_num = 0;
            }
            if (num >= 41 && num <= 70)
            {
                slot_yocho_num = 1;
            }
            if (num >= 71 && num <= 90)
            {
                slot_yocho_num = 2;
            }
            if (num >= 91 && num <= 100)
            {
                slot_yocho_num = 3;
            }
        }

        //大当たり
        if (slot_hitnum == 3)
        {
            if (num >= 1 && num <= 10)
            {
                slot_yocho_num = 0;
            }
            if (num >= 11 && num <= 25)
            {
                slot_yocho_num = 1;
            }
            if (num >= 26 && num <= 45)
            {
                slot_yocho_num = 2;
            }
            if (num >= 46 && num <= 70)
            {
                slot_yocho_num = 3;
            }
            if (num >= 71 && num <= 100)
            {
                slot_yocho_num = 4;
            }
        }

        //スペマネ
        if (slot_hitnum == 4)
        {
            // Result 4 never has a count of 0, so it always shows a lead-up effect.
            if (num >= 1 && num <= 10)
            {
                slot_yocho_num = 1;
            }
            if (num >= 11 && num <= 30)
            {
                slot_yocho_num = 2;
            }
            if (num >= 31 && num <= 60)
            {
                slot_yocho_num = 3;
            }
            if (num >= 61 && num <= 100)
            {
                slot_yocho_num = 4;
            }
        }

        //SJP
        if (slot_hitnum == 5)
        {
            if (num >= 1 && num <= 10)
            {
                slot_yocho_num = 0;
            }
            if (num >= 11 && num <= 35)
            {
                slot_yocho_num = 1;
            }
            if (num >= 36 && num <= 70)
            {
                slot_yocho_num = 2;
            }
            if (num >= 71 && num <= 90)
            {
                slot_yocho_num = 3;
            }
            if (num >= 91 && num <= 100)
            {
                slot_yocho_num = 4;
            }
        }

        //JP
        if (slot_hitnum == 6)
        {
            // Result 6 always gets the longest effects: 3 with 15 chances and 4 with 85.
            if (num >= 1 && num <= 15)
            {
                slot_yocho_num = 3;
            }
            if (num >= 16 && num <= 100)
            {
                slot_yocho_num = 4;
            }
        }
        //抽選に使用した変数をリセットする
        num = UnityEngine.Random.Range(1, 101);

        //どの図柄を表示するか抽選してスロットの表示を設定を行う
        bool flag = false;
        //ハズレ抽選
        if (slot_hitnum == 0)
        {
            // A miss redraws until the first two reels differ, so a miss never shows two matching
            // symbols on the left.
            while (!flag)
            {
                for (int i = 0; i < 3; i++)
                {
                    slot_stopnum[i] = UnityEngine.Random.Range(1, 12);
                }
                if (slot_stopnum[0] != slot_stopnum[1])
                {
                    flag = true;
                }
            }
        }
        //７確変チャンス抽選
        if (slot_hitnum == 1)
        {
            // Result 1 needs the first two reels equal and the third different. The left symbol is
            // then accepted with chance 1/5 for 7, 1/2 for 10 or 11, and 1/3 for 1, 3, 5 or 9.
            // Pairs of 2, 4, 6 or 8 are never accepted, so the loop draws again.
            while (!flag)
            {
                for (int i = 0; i < 3; i++)
                {
                    slot_stopnum[i] = UnityEngine.Random.Range(1, 12);
                }
                if (slot_stopnum[0] == slot_stopnum[1] && slot_stopnum[1] != slot_stopnum[2])
                {
                    if (slot_stopnum[0] == 7 && UnityEngine.Random.Range(1, 6) == 1)
                    {
                        flag = true;
                    }
                    if (slot_stopnum[0] >= 10 && UnityEngine.Random.Range(1, 3) == 1)
                    {
                        flag = true;
                    }
                    if ((slot_stopnum[0] == 1 || slot_stopnum[0] == 3 || slot_stopnum[0] == 5 || slot_stopnum[0] == 9) && UnityEngine.Random.Range(1, 4) == 1)
                    {
                        flag = true;
                    }
                }
            }
        }
        //リーチ目
        if (slot_hitnum == 2)
        {
            // Range(1, 5) * 2 gives 2, 4, 6 or 8 on all three reels.
            slot_stopnum[0] = UnityEngine.Random.Range(1, 5) * 2;
            slot_stopnum[1] = slot_stopnum[0];
            slot_stopnum[2] = slot_stopnum[0];
        }
        //通常大当たり
        if (slot_hitnum == 3)
        {
            // Result 3 shows three of 1, 3, 5 or 9, each with equal chance.
            int num2 = UnityEngine.Random.Range(1, 5);
            if (num2 == 1)
            {
                slot_stopnum[0] = 1;
                slot_stopnum[1] = 1;
                slot_stopnum[2] = 1;
            }
            if (num2 == 2)
            {
                slot_stopnum[0] = 3;
                slot_stopnum[1] = 3;
                slot_stopnum[2] = 3;
            }
            if (num2 == 3)
            {
                slot_stopnum[0] = 5;
                slot_stopnum[1] = 5;
                slot_stopnum[2] = 5;
            }
            if (num2 == 4)
            {
                slot_stopnum[0] = 9;
                slot_stopnum[1] = 9;
                slot_stopnum[2] = 9;
            }
        }

        //スペマネ
        if (slot_hitnum == 4)
        {
            // Each remaining result has one fixed triple: 10 for result 4, 11 for result 5 and 7
            // for result 6.
            slot_stopnum[0] = 10;
            slot_stopnum[1] = 10;
            slot_stopnum[2] = 10;
        }

        //SJP
        if (slot_hitnum == 5)
        {
            slot_stopnum[0] = 11;
            slot_stopnum[1] = 11;
            slot_stopnum[2] = 11;
        }
        //JP
        if (slot_hitnum == 6)
        {
            slot_stopnum[0] = 7;
            slot_stopnum[1] = 7;
            slot_stopnum[2] = 7;
        }

        // The first reel can stop only after at least 1.5 seconds of spinning.
        slot_cooltime = 1.5f;

        // With no lead-up the reels may stop as soon as the cooldown allows; otherwise they wait
        // for the effect schedule in Update to finish.
        slot_isyochoend = true;
        if (slot_yocho_num > 0)
        {
            slot_isyochoend = false;
        }
        slot_yochowait = 0;
        slot_nowyochonum = 0;
    }


    //ゲーム再起動時に状態を保存するための処理
    void OnApplicationQuit()
    {

        // last_time only moves forward, so a clock set back does not pull it earlier.
        if(dc.data.last_time < DateTime.Now.Ticks / TimeSpan.TicksPerSecond)
        {
            dc.data.last_time = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        }

        //ゲームを終了するときにセーブを行う
        dc.save();
    }

    //ゲームが終了するときにセーブするメソッド
    void OnDestroy()
    {
        // Saves again on destroy; when this runs right after OnApplicationQuit, the time check
        // leaves last_time unchanged.
        if (dc.data.last_time < DateTime.Now.Ticks / TimeSpan.TicksPerSecond)
        {
            dc.data.last_time = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        }
        dc.save();
    }

    //一時停止の処理
    void OnApplicationPause(bool pauseStatus)
    {
        //一時停止にかかる(AndroidはOnDestroy処理がいまいち出来てないのでこっちで強制保存)
        if (pauseStatus)
        {


            // Records the pause time so the resume branch below can work out how long the game was
            // away.
            if (dc.data.last_time < DateTime.Now.Ticks / TimeSpan.TicksPerSecond)
            {
                dc.data.last_time = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
            }
            
            //一時停止もセーブ
            dc.save();
        }

        //もとに戻る
        else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            //一時停止処理の前の時間と今の時間を比較
            if (dc.data.last_time < DateTime.Now.Ticks / TimeSpan.TicksPerSecond)
            {
                //時間回復フェイズ
                //残り時間を減らしていく
                dc.data.next_time -= DateTime.Now.Ticks / TimeSpan.TicksPerSecond - dc.data.last_time;
                // Counts the time away once, then moves last_time forward so a later pause or
                // resume does not count it again.
                dc.data.last_time = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;

                //300枚以上は制御を行わない
                if (dc.data.coin >= 300)
                {
                    // With 300 or more coins the time away earns nothing and the countdown is
                    // cleared.
                    dc.data.next_time = 0;
                }
                //300枚未満は時間制御を行う
                else
                {

                    //残りの秒数が0以下なら制御
                    while (dc.data.coin < 300 && dc.data.next_time < 0)
                    {
                        //回復時間の処理
                        dc.data.next_time += addtime;

                        //もしかしたら300枚以上になっているかも知れないのでチェックかけてからcoin追加
                        coin_add();
                        // Same refill loop as in Start: each pass pays one coin and adds 180
                        // seconds, stopping at 300 coins.
                        if (dc.data.coin >= 300)
                        {
                            dc.data.next_time = 0;
                            break;
                        }

                    }
                }
				
                // Refreshes the countdown text at once rather than waiting for the next Update.
                if (dc.data.coin >= 300)
                {
                    dc.data.next_time = 0;
                    nexttime.text = "   (--:--)";
                }
                else
                {
                    nexttime.text = "   (" + ((int)dc.data.next_time / 60) + ":";
                    if ((int)dc.data.next_time % 60 < 10)
                    {
                        nexttime.text += "0" + (int)dc.data.next_time % 60 + ")";
                    }
                    else
                    {
                        nexttime.text += (int)dc.data.next_time % 60 + ")";
                    }
                }
            }

            //セーブ書き込みフェイズ
            dc.save();
        }

    }
}
