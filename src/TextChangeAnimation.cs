/*
 * Counts an integer in a UI Text from its current value to a target. ChangeNum reads the start
 * value from the text, picks a direction and starts a run. Update then moves tempCurrentValue each
 * frame, either by time interpolation over changeTime or at a fixed speed. FreshValue writes the
 * value back until it reaches or passes the target. ResetData then stops the sound and fires
 * EndEvent once before clearing it.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


/// <summary>
/// 逐数字变化数值动画
/// </summary>
[RequireComponent(typeof(UnityEngine.UI.Text))]
public class TextChangeAnimation : MonoBehaviour {

    private Text text;

    public bool separatedNumber;

    //指示数值动画变化的总时间
    public float changeTime = 1;


    //数值上升或下降的速度
    public float speed = 1;

    public bool isSpeedIncrease = false;

    public bool ignoreTimeScale = true;


    public string soundName = string.Empty;
    private AudioSource soundEffect;


    public Action EndEvent;
    public bool isStartChange=false;
    public int targetNum;
    /// <summary>
    /// ChangeNum treats zero as unread and parses the text again.
    /// </summary>
    public int currentNum;
    //上一帧数值大小
    public float tempCurrentValue;
    private float startNum;


    private bool upChange;
    private bool downChange;
    //判断动画是否已经结束
    private bool isEnd;

    //计时器 用于指示动画的播放进度
    private float startTime;


    private int GetTargetNum() {
        return targetNum - currentNum;
    }


    /// <summary>
    /// If num already equals the current value, the method returns before registering eve, so that
    /// callback is not called. eve is added only when it differs from the whole EndEvent delegate.
    /// </summary>
    public void ChangeNum(int num, Action eve = null, bool isspeed = false,float time=-1) {
            
        // int.Parse throws FormatException if the text is not a number.
        if (currentNum == 0)
            currentNum = GetNume();
        if (currentNum == num) return;
        if (eve != null)
            if (EndEvent != eve)
                EndEvent += eve;
        if (currentNum < num)
        {
            upChange = true;
            downChange = false;

        }
        else
        {
            upChange = false;
            downChange = true;

        }

        // While running, startTime, changeTime, speed and startNum keep their earlier values.
        if (isStartChange)
        {
            // A target changed mid-run keeps the old start and timing, so interpolation moves on
            // from startNum toward the new target.
            this.targetNum = num;
        }
        else {
            startTime = GetTime();
            if (time > 0)
                this.changeTime = time;
            // isspeed can only switch speed mode on, and ResetData never switches it back off.
            if (isspeed)
                this.isSpeedIncrease = true;
            this.speed = Mathf.Abs(speed);
            this.startNum = currentNum;
            this.tempCurrentValue = startNum;
            this.targetNum = num;
            this.isStartChange = true;

            PlaySoundEffect();
        }
    }

    /// <summary>
    /// EndEvent runs after isStartChange is cleared, so a handler can start a new ChangeNum. Any
    /// callback that new run registers is then cleared by the following line.
    /// </summary>
    private void ResetData()
    {
        isEnd = false;
        upChange = false;
        downChange = false;
        isStartChange = false;
        StopSoundEffect();
        if (EndEvent != null)
            EndEvent();
        EndEvent = null;
    }

    public int GetNume() {
        if (text == null) {
            text = GetComponent<Text>(); 
        }
        // Commas are removed so that "12,345" parses as 12345.
        return int.Parse(text.text.Replace(",", ""));
    }
    void Start () {
        text = GetComponent<Text>();
	}

    [ContextMenu("测试转换")]
    public void TestChange() {
        // Shows 1 first, so the run counts from 1 up to the targetNum set in the inspector.
        currentNum = 1;
        FreshText(currentNum); 
        ChangeNum(targetNum);
    }

	// Update is called once per frame
	void Update () {
        if (!isStartChange)
        {

            if (soundEffect != null && soundEffect.isPlaying) soundEffect.Stop();
            return;
        }
        // During a run, the sound restarts whenever it has stopped.
        if (soundEffect != null && !soundEffect.isPlaying) soundEffect.Play();
        if (!isSpeedIncrease)
            TimerChange();
        else {
            SpeedDelta();
        }
    }

    /// <summary>
    /// 通过速度来控制数值变化
    /// </summary>
    private void SpeedDelta() {
        float dt = GetDeltaTime();
        //每帧数值的变化量用插值的方式进行控制
        tempCurrentValue=Mathf.MoveTowards(tempCurrentValue, targetNum, speed*dt);
        FreshValue();
    }
    /// <summary>
    /// 通过时间插值来控制数值变化
    /// </summary>
    private void TimerChange() {
        float time = GetTime();
        float t = (time - startTime) / changeTime;
        // Lerp clamps t to 1, so after changeTime the value sits on targetNum and FreshValue ends
        // the run. For example, 0 to 100 over changeTime 1 shows 50 after 0.5 s.
        tempCurrentValue = Mathf.Lerp(startNum, targetNum, t);
        FreshValue();
    }

    [ContextMenu("FreshValue")]
    private void FreshValue() {
        // The cast truncates, e.g. 49.9 shows 49.
        currentNum = (int)tempCurrentValue;
        FreshText(currentNum);
        if (upChange) {
            if (tempCurrentValue >= targetNum) {
                isEnd = true;
            }
        } else if (downChange) {
            if (tempCurrentValue <= targetNum) {
                isEnd = true;
            }
        }
        // Writing the exact targetNum makes sure truncation never leaves the final text short.
        if (isEnd) {
            currentNum = targetNum;
            FreshText(currentNum);
            ResetData();
        }
    }

    private void FreshText(int value) {
        if (text == null)
        {
            text = GetComponent<Text>();
        }
        text.text = "" + ( separatedNumber ? ToSeparatedNumber(value.ToString()) : value.ToString());
    }

    private float GetDeltaTime() {
        return ignoreTimeScale?Time.unscaledDeltaTime:Time.deltaTime;
    }
    private float GetTime() {
        // realtimeSinceStartup matches the unscaled delta, so a timeScale of 0 does not pause the
        // count.
        return ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
    }

    private void StopSoundEffect() {
        // Stops every playing instance of soundName through MasterAudio, not only the one this run
        // started.
        if (soundName != string.Empty)
        {
            MasterAudio.StopAllOfSound(soundName);
        }
        if (soundEffect != null)
            soundEffect.Stop();
        soundEffect = null;
    }
    private void PlaySoundEffect() {
        if (soundName != string.Empty)
        {
            PlaySoundResult result = MasterAudio.PlaySound(soundName);
            // Without a result or variation, soundEffect stays null and Update leaves the sound
            // alone.
            if (result != null && result.ActingVariation != null)
            {
                soundEffect = result.ActingVariation.GetComponent<AudioSource>();
            }
            else
            {
                soundEffect = null;
            }
        }
        else
            soundEffect = null;
    }




    #region 数值动画静态方法

    /// <summary>
    /// Only the integer part before the last dot is grouped, with a separator before every third
    /// digit counted from the right. For example, "-1234.5" becomes "-1,234.5".
    /// </summary>
    public static string ToSeparatedNumber(string targetString, int targetSeparatedCount = 3, string targetSeparatedString = ",")
    {
        string enNumberStr = targetString;
        int count = 0;
        int dotIndex = targetString.LastIndexOf(".");
        if (dotIndex == -1)
        {
            dotIndex = targetString.Length;
        }
        for (int i = dotIndex - 1; i >= 0; i--)
        {
            count++;
            // The i != 0 and minus checks avoid a leading separator, e.g. "123456" gives "123,456".
            if (count % targetSeparatedCount == 0 && count != 0 && i != 0 && targetString[i - 1] != '-')
            {
                // Inserting from right to left leaves the indices still to visit unchanged, so i
                // stays valid in both strings.
                enNumberStr = enNumberStr.Insert(i, targetSeparatedString);
            }
        }
        return enNumberStr;
    }


    #endregion
}
