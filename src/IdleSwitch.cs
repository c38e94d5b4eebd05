/*
 * Rotates a character's idle animations. Start picks idle clips by name, sets them to loop, and
 * adds an event at each clip's end that calls SwitchIdleClip with 0 for the primary idle and 1 for
 * the others. The primary idle repeats a set number of loops and then crossfades to a weighted
 * random other idle. When that clip ends, the primary idle plays again and the next choice is
 * drawn. Setting NeedSwith to false stops switching.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class IdleSwitch : MonoBehaviour
{
    /// <summary>
    /// Number of primary loops before a switch; it is -1 until the first event. Random.Range(1, 2)
    /// on ints returns 1.
    /// </summary>
    private int IDLE_ONE_TIME = -1;
    private int iIdleOneIndex;
    private string strIdleOne;
    private string[] strOtherIdle;
    private int[] iOtherIdle;
    private int iMaxValue;
    private string strNextIdle;
    private bool needSwith = true;

    public bool NeedSwith
    {
        set { needSwith = value; }
    }

    // 初始化idle动画切换
    private void Start()
    {
        if (animation)
        {
            List<string> otherIdles = new List<string>();

            foreach (AnimationState clip in animation)
            {
                string clipName = clip.name;
                // 去除一般战斗动作
                int lastIndex = clipName.IndexOf('_', clipName.IndexOf('_') + 1);     // 定死就替换，因为有概率性的名称规定不一致
                clipName = clipName.Remove(0, lastIndex + 1).ToLower();
                // 去除挂件动作
                if (!clipName.Contains("daiji") || clipName.Contains("zhandoudaiji"))
                {
                    continue;
                }
                clip.wrapMode = WrapMode.Loop;
                AnimationEvent anime = new AnimationEvent();
                anime.time = clip.length;
                anime.functionName = "SwitchIdleClip";
                // "daiji1" is the primary idle and gets event parameter 0; every other kept clip
                // gets 1.
                if (clipName.Equals("daiji1"))
                {
                    anime.intParameter = 0;
                    strIdleOne = clip.name;
                }
                else
                {
                    anime.intParameter = 1;
                    otherIdles.Add(clip.name);
                }

                // 事件的形参一定要属int型哦
                bool hasEvent = false;
                // The event is added only once per clip, so running this again on the same clips
                // does not stack events.
                foreach (AnimationEvent evt in clip.clip.events)
                {
                    if (evt.functionName == anime.functionName)
                    {
                        hasEvent = true;
                        break;
                    }
                }
                if (!hasEvent)
                {
                    clip.clip.AddEvent(anime);
                }
            }


            strOtherIdle = otherIdles.ToArray(); // 要记着保存原始idle

            // 从左到右依次累积每个元素的权值，当落在区间中的时候即选中该元素
            iMaxValue = 0;       
            if (strOtherIdle != null && strOtherIdle.Length > 0)
            {
                List<int> otherValue = new List<int>();
                // The first other idle weighs 60 and each further one 20; for example, three other
                // idles give 60, 20, 20 and iMaxValue 100.
                otherValue.Add(60);

                iMaxValue += 60;
                for (int i = 1; i < strOtherIdle.Length; ++i)
                {
                    otherValue.Add(20);
                    iMaxValue += 20;
                }

                iOtherIdle = otherValue.ToArray();
            }

            ComputeNextIdle();
        }
    }

    // 切换idle
    // type 枚举 0 cur idle -> idle1; 1 cur idle1 -> idle2,idlen
    private void SwitchIdleClip(int type)
    {
        if (!needSwith)
        {
            return;
        }
        if (type == 0)
        {
            // 第一次idle有两个切换点
            if (IDLE_ONE_TIME == -1)
            {
                IDLE_ONE_TIME = UnityEngine.Random.Range(1, 2);
            }
            // iIdleOneIndex starts at 0, so with a count of 1 the first end event only raises it
            // to 1, and the second crossfades. The primary idle therefore plays twice before
            // switching.
            if (iIdleOneIndex >= IDLE_ONE_TIME)
            {
                animation.CrossFade(strNextIdle);
                iIdleOneIndex = 0;
            }
            iIdleOneIndex++;
        }
        else
        {
            // 不同idle播放前想继续播放idle1
            if (strIdleOne != null)
            {
                // When a non-primary idle ends, the counters reset, the primary idle plays again,
                // and the next idle is chosen in advance.
                IDLE_ONE_TIME = UnityEngine.Random.Range(1, 2);
                iIdleOneIndex = 0;
                animation.Play(strIdleOne);
                ComputeNextIdle();
            }
        }
    }

    // 计算下个idle
    private void ComputeNextIdle()
    {
        if (strOtherIdle != null && strOtherIdle.Length > 0)
        {
            // 随机选择一个
            int valueLeap = iMaxValue;
            // Walks from the last idle toward index 0. At each step it draws from [0, valueLeap),
            // picks the idle if the draw is at most its weight, and otherwise removes that weight
            // from the range; reaching index 0 picks the first idle. Example with 60, 20, 20: idle
            // 2 is chosen if a draw from 0..99 is at most 20; otherwise idle 1 if a draw from
            // 0..79 is at most 20; otherwise idle 0.
            int i = iOtherIdle.Length - 1;
            for (; i > 0; --i)
            {
                int random = UnityEngine.Random.Range(0, valueLeap);
                if (random <= iOtherIdle[i])
                {
                    break;
                }
                else
                {
                    valueLeap -= iOtherIdle[i];
                }
            }
            strNextIdle = strOtherIdle[i];
        }
    }
}
