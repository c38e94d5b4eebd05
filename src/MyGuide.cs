/*
 * Describes one guide story and parses its configuration strings. ComputeTrigger,
 * ComputeConditions and ComputeSteps each split a '|'-separated list to fill Trigger, Conditions
 * and AllSteps. The first two catch a malformed entry and skip it, while in ComputeSteps a number
 * that fails to parse throws out of the call. MeetTheConditions then tests each parsed condition
 * against live player, scene, task and GUI state and returns true only if none fails.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class MyGuideStep
{
    public enum EAxis
    {
        ETop = 0,
        EBottom = 1,
        ELeft = 2,
        ERight = 3
    }

    /// <summary>
    /// TRUE:适用于大部分GUI IOS机型适应 FALSE:适用于对话框
    /// </summary>
    public bool isNormalScale;
    public MyGuideType type = MyGuideType.EClickUIArea;
    public Rect clickRect;
    public EAxis texAxix;
    public EAxis desAxix;
    public string strTag;
    public string strSoundAsset;
    public float fStartDelay;
    public float fEndDelay;

    //非委拜入成员
    public bool isStart;
    public int  iActionIndex;
    public bool isStartDelay;
    public bool isEndDelay;
    public float fDelay;
    public bool isFinish;
}

public class MyGuide
{
    public enum ETrigger
    {
        EEnterScene = 1,
        EOpenGUI = 2,

        ECloseGUI = 3,

        EAcceptMission = 4,
        ESyncMission = 5,
        EFinishMission = 6,

        ELevelUp = 7,

        ESceneEventActive = 8,
    }

    public enum ECondition
    {
        EMissionStatus = 1,
        ECurrLevel = 2,
        ECurrScene = 3,
        EShowGUI = 4,
        EIsAutoFighting = 5
    }

    public int                      iStroyId;
    public int                      iTime;
    public int                      iNextStroy;
    public MyGuideCondition[]       Conditions;
    public MyGuideTrigger           Trigger;
    public List<MyGuideStep>        AllSteps;

    /// <summary>
    /// gType,para1|gType,para1,para2|....
    /// </summary>
    /// <param name="str_trigger"></param>
    public void ComputeTrigger(string str_trigger)
    {
        if (str_trigger == null)
        {
            return;
        }

        string[] str = str_trigger.Split(new char[] { '|' });

        if (str == null || str.Length < 1)
        {
            return;
        }

        // Every entry with at least two fields replaces Trigger, so the last such entry decides
        // it; "2,150" gives Type EOpenGUI and Fir_parm "150". If that entry's type fails to parse,
        // Trigger stays a fresh empty object.
        Array.ForEach(str, q =>
        {
            string[] s = q.Split(new char[] { ',' });
            if (s == null || s.Length < 2)
            {
                return;
            }
            try
            {
                Trigger = new MyGuideTrigger();

                Trigger.Type = (ETrigger)int.Parse(s[0]);

                Trigger.Fir_parm = s[1];
            }
            catch (Exception)
            {
            }

        });
    }

    /// <summary>
    /// gType,fir_parm,sec_parm|....
    /// </summary>
    /// <param name="str_condition"></param>
    public void ComputeConditions(string str_condition)
    {
        if (str_condition == null)
        {
            return;
        }

        string[] str = str_condition.Split(new char[] { '|' });

        if (str == null || str.Length < 1)
        {
            return;
        }

        List<MyGuideCondition> list = new List<MyGuideCondition>();

        // Entries with fewer than two fields are skipped; a parse failure drops only that entry.
        Array.ForEach(str, q =>
        {
            string[] s = q.Split(new char[] { ',' });
            if (s == null || s.Length < 2)
            {
                return;
            }
            try
            {
                MyGuideCondition condition = new MyGuideCondition();

                condition.Type = (ECondition)int.Parse(s[0]);

                condition.Fir_parm = s[1];

                // EMissionStatus and ECurrLevel need a third field. If s[2] is missing, the index
                // error is caught and the condition dropped. "2,10,30" gives a level range of 10
                // to 30, and "3,1001" needs no third field.
                if (condition.Type < ECondition.ECurrScene)
                {
                    condition.Sec_parm = s[2];
                }

                list.Add(condition);
            }
            catch (Exception)
            {
            }
        });

        // Conditions is replaced even when nothing parsed, and the resulting empty array counts as
        // met in MeetTheConditions.
        Conditions = list.ToArray();
    }

    /// <summary>
    /// isNormalScale#x#y#w#h#texAxis#desAxis#tag#sound|....
    /// </summary>
    /// <param name="str_step"></param>
    public void ComputeSteps(string str_step)
    {
        if (str_step == null)
        {
            return;
        }

        // AllSteps is rebuilt on every call; entries with fewer than nine '#' fields are skipped.
        AllSteps = new List<MyGuideStep>();

        string[] steps = str_step.Split(new char[] { '|' });

        Array.ForEach(steps, m =>
        {
            if (m == null)
            {
                return;
            }

            string[] step = m.Split(new char[] { '#' });

            if (step.Length < 9)
            {
                return;
            }

            MyGuideStep s = new MyGuideStep();
            // Only "1" sets isNormalScale. Fields 1 to 4 are the rect's x, y, width and height.
            // These parses are not caught, so one bad number ends the whole call.
            s.isNormalScale = int.Parse(step[0]) == 1;
            s.clickRect = new Rect(float.Parse(step[1]), float.Parse(step[2]), float.Parse(step[3]), float.Parse(step[4]));
            s.texAxix = (MyGuideStep.EAxis)int.Parse(step[5]);
            s.desAxix = (MyGuideStep.EAxis)int.Parse(step[6]);
            s.strTag = step[7];
            s.strSoundAsset = step[8];
        
            AllSteps.Add(s);
        });
    }

    /// <summary>
    /// 检测是否达到触发条件
    /// </summary>
    /// <returns></returns>
    public bool MeetTheConditions()
    {
        // A guide with no conditions is always allowed to run.
        if (Conditions == null || Conditions.Length < 1)
        {
            return true;
        }

        for (int i = 0; i < Conditions.Length; i++)
        {
            switch (Conditions[i].Type)
            {
                case ECondition.ECurrLevel:
                    {
                        // Fir_parm is the minimum and Sec_parm the maximum level, both inclusive:
                        // with 10 and 30, level 30 passes and 31 fails.
                        if (PlayerManager.player.iLevel > int.Parse(Conditions[i].Sec_parm)
                            || PlayerManager.player.iLevel < int.Parse(Conditions[i].Fir_parm))
                        {
                            return false;
                        }
                        break;
                    }
                case ECondition.ECurrScene:
                    {
                        if (SceneManager.sceneCore.iBaseId != int.Parse(Conditions[i].Fir_parm))
                        {
                            return false;
                        }
                        break;
                    }
                case ECondition.EMissionStatus:
                    {
                        // The configured status is one-based and is lowered by one before the task
                        // manager checks it.
                        if (!Control.taskManager.CheckEventStatus(int.Parse(Conditions[i].Fir_parm), int.Parse(Conditions[i].Sec_parm) - 1))
                        {
                            return false;
                        }
                        break;
                    }
                case ECondition.EShowGUI:
                    {
                        if (Control.guiManager.FindGUI(int.Parse(Conditions[i].Fir_parm)) == null)
                        {
                            return false;
                        }
                        break;
                    }
                case ECondition.EIsAutoFighting:
                    {
                        // Fir_parm 0 requires the player not to be under AI control; any other
                        // value requires AI control.
                        if (int.Parse(Conditions[i].Fir_parm) == 0)
                        {
                            if (PlayerManager.playerState.IsAiControl)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (!PlayerManager.playerState.IsAiControl)
                            {
                                return false;
                            }
                        }
                        break;
                    }
            }
        }

        return true;
    }
}

public class MyGuideTrigger
{
    public MyGuide.ETrigger Type;
    public string Fir_parm;
}
