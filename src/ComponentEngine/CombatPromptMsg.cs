/*
 * Shows a floating damage, heal or dodge number over a unit as a row of digit textures. The
 * constructor picks a colour code from who was hit and how. Init then chooses a digit texture set
 * and builds one BattleNumber per glyph, summing their widths into rPos. CalculatePos centres that
 * row above a name rectangle, Action animates scale, alpha and position each frame until the
 * message is done, and Draw paints the glyphs scaled around the row's centre. BattleNumber holds
 * one glyph's texture and rectangle.
 */
using UnityEngine;
using System;

namespace ComponentEngine
{
	public class CombatPromptMsg :PromptMsg 
	{
        #region Set Color
		private ECombatColor msgColor;
        private Vector2 size_scale;
		private Vector2 pivot;

        private bool isCrit;
        private float fAlpha;
        private int iValue;
	    /// <summary>
	    /// 1 while the crit pop-in runs, 2 during the fade.
	    /// </summary>
	    private int DRAW_STATE;

	    private BattleNumber[] battleNumber;

		public CombatPromptMsg (DomeUnitCore unit,int value,bool hurt,bool crit,bool dodge)
		{
			fStartTime = Time.time;
			isCrit = crit;
			iValue = Mathf.Abs(value);
			// Code 1 is for other units, 2 for the local player and 3 for the local player's camp.
			// Hits add 10 when critical, heals become 4 and dodges 5, so a critical hit on the
			// local player gives 12. The number is cast to ECombatColor in Init, so it must match
			// that enum's values.
			int color = 1;
			if (unit.iRealId == DomeSceneCore.Instance.LocalPlayerId)
			{
				color = 2;
			}
			else if(unit.bCamp == DomeSceneCore.Instance.LocalPlayerUnit.bCamp)
			{
				color = 3;
			}
			if (dodge)
			{
				color = 5;
                // A dodge counts as critical, so it also runs the pop-in phase, and Init builds
                // only the single glyph at index 10.
                isCrit = true;
            }
            else if (!hurt)
            {
                //治疗
                color = 4;
            }
            else
			{
                //是否暴击
				if (isCrit)
				{
			    	color += 10;
			    }
            }
			Init (color,dodge);
			state = (int)EMsgState.TMS_WAIT_RUN;
			fAlpha = 1;
			DRAW_STATE = isCrit ? 1:2;
			fDuration = 0.5f;
			msgType = EMsgType.ECombat;
			size_scale = new Vector2(1,1);
		}

		public override int Action ()
		{
			switch(state)
			{
			case (int)EMsgState.TMS_WAIT_DELAY:
				fDelay -= Time.deltaTime;
				if(fDelay <= Time.deltaTime)
				{
					state = (int)EMsgState.TMS_WAIT_START;
				}
				break;
			case (int)EMsgState.TMS_WAIT_START:
				fStartTime = Time.time;
				state = (int)EMsgState.TMS_WAIT_RUN;
				break;
			case (int)EMsgState.TMS_WAIT_RUN:
				// Phase 1 holds full alpha and eases the scale from 1.5 down to 1 over fDuration,
				// then restarts the clock for phase 2.
				if (DRAW_STATE == 1)
				{
					fAlpha = 1;
					float curTime = Time.time - fStartTime;
					if(curTime <= fDuration)
					{
						iScaleSize = Mathf.Lerp (1.5f,1f,Utils.TweenExpoEaseOut(curTime/fDuration));

					}
					else
					{	
						DRAW_STATE = 2;
						fStartTime = Time.time;
					}
				}
				else
				{
					// Alpha drops by Time.deltaTime per frame from 1, so the message ends after
					// about 0.9 seconds of fade.
					fAlpha -= Time.deltaTime;
					if (fAlpha <= 0.1f)
					{
						state = (int)EMsgState.TMS_DONE;
					}
					float curTime = Time.time - fStartTime;
					// Only non-crit numbers ease the scale from 1.8 to 1 and drift up 50 pixels
					// per second. Glyph positions and the pivot are redone each frame to follow
					// rPos.
					if(!isCrit)
					{
						if(curTime <= fDuration)
						{
							iScaleSize = Mathf.Lerp (1.8f,1f,Utils.TweenExpoEaseOut(curTime/fDuration));
						}

						rPos.y -= Time.deltaTime * 50;
						pivot = new Vector2 (rPos.x + rPos.width * 0.5f,rPos.y + rPos.height * 0.5f);
						float totalX = rPos.x;
						for(int i=0; i < battleNumber.Length; i++)
						{
							battleNumber[i].Action(totalX,rPos.y,rPos.height);
							totalX += battleNumber[i].Width;
						}
					}
				}
				break;
			}
			// Draw reads size_scale, so it follows iScaleSize even in states that did not change
			// it.
			size_scale.x = size_scale.y = iScaleSize;
			return state;
		}
		
		public override void Draw ()
		{
			if (state != (int)EMsgState.TMS_WAIT_RUN)
			{
				return;
			}
			try
			{
				Color matrixColor = GUI.color;
				Color color = matrixColor;
				color.a = fAlpha;
				GUI.color = color;
				Matrix4x4 matrix = GUI.matrix;
                // Scales the glyph row around its centre. GUI.matrix and GUI.color are put back
                // afterwards so later GUI drawing is unaffected.
                GUIUtility.ScaleAroundPivot(size_scale, pivot);
				for(int i=0; i < battleNumber.Length; i++)
				{
					battleNumber[i].Draw();
				}
				GUI.matrix = matrix;
				GUI.color = matrixColor;
			}
			catch(Exception){}
		}
		
		/// <summary>
		/// rPos.width and height come from Init. The row is centred over nameRect after lifting it
		/// by height, and placed just above it. A row reaching the top or left screen edge marks
		/// the message done.
		/// </summary>
		public override Rect CalculatePos (Rect nameRect,float height = 0)
		{
			nameRect.y -= height;
			rPos.x = nameRect.x + nameRect.width * 0.5f - rPos.width * 0.5f;
			rPos.y = nameRect.y - rPos.height;
			float totalX = rPos.x;
			for(int i=0; i < battleNumber.Length; i++)
			{
				battleNumber[i].Action(totalX,rPos.y,rPos.height);
				totalX += battleNumber[i].Width;
			}
			if (rPos.y <= 0
			    || rPos.x <= 0)
			{
				state = (int)EMsgState.TMS_DONE;
			}
			fStartY = rPos.y;
			pivot = new Vector2 (rPos.x + rPos.width * 0.5f,rPos.y + rPos.height * 0.5f);
			return rPos;
		}
		#endregion
		#region Init
		/// <summary>
		/// Glyph index 10 of each texture set is the extra mark drawn for dodges and in front of
		/// crit digits; indexes 0 to 9 are digits.
		/// </summary>
		private void Init(int color,bool dodge)
		{
			msgColor = (ECombatColor)color;
            Texture2D[] tex = null;
			switch(msgColor)
			{
			case ECombatColor.ERed:
				tex = CommonTexture2.NumberStyleDamage;
				break;
			case ECombatColor.ECritRed:
				tex = CommonTexture2.NumberStyleCritDamage;
				break;
			case ECombatColor.EYellow:
				tex = CommonTexture2.NumberStyleSHit;
				break;
			case ECombatColor.ECritYellow:
				tex = CommonTexture2.NumberStyleSCritHit;
				break;
			case ECombatColor.EWhite:
				tex = CommonTexture2.NumberStyleFHit;
				break;
			case ECombatColor.ECritWhite:
				tex = CommonTexture2.NumberStyleFCritHit;
				break;
			case ECombatColor.EGreen:
				tex = CommonTexture2.NumberStyleCure;
				break;
			case ECombatColor.EDodge:
				tex = CommonTexture2.NumberStyleCure;
				break;
			}
			// A colour code with no texture set leaves battleNumber unset and rPos unchanged.
			if (tex == null)
			{
				return;
			}
            if (dodge)
            {
                battleNumber = new BattleNumber[1];
                battleNumber[0] = new BattleNumber(tex[10]);
            }
            else
            {
                // Digits fill from the right. 305 as a crit needs 4 slots: the loop puts 5, 0 and
                // 3 in slots 3, 2 and 1, and slot 0 gets glyph 10. The loop divides iValue down to
                // 0, so it holds 0 afterwards for any value of 10 or more.
                int totalCount = iValue.ToString().Length;
                if (isCrit)
                {
                    totalCount++;
                }
                battleNumber = new BattleNumber[totalCount];

                int mod = iValue;
                int index = totalCount - 1;
                if (iValue >= 10)
                {
                    while (iValue != 0)
                    {
                        mod = iValue % 10;
                        iValue = iValue / 10;
                        battleNumber[index] = new BattleNumber(tex[mod]);
                        index--;
                    }
                }
                else
                {
                    // A single digit, including 0, goes into the last slot.
                    battleNumber[index] = new BattleNumber(tex[iValue]);
                }
                if (isCrit)
                {
                    battleNumber[0] = new BattleNumber(tex[10]);
                }
            }
			// Row width is the sum of glyph widths, and row height is the tallest glyph.
			rPos.width = 0;
			rPos.height = 0;
			for(int i=0; i < battleNumber.Length; i++)
			{
				rPos.width += battleNumber[i].Width;
				if (rPos.height < battleNumber[i].Height)
				{
					rPos.height = battleNumber[i].Height;
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// One glyph of a prompt row. Its size is fixed at the texture size times Utils.imageScaleX and
	/// imageScaleY; only its position changes.
	/// </summary>
	public class BattleNumber
	{
		private Texture2D tex;
		private Rect rect;

		public BattleNumber (Texture2D tex)
		{
			this.tex = tex;
			rect = new Rect (0,0,tex.width * Utils.imageScaleX,tex.height * Utils.imageScaleY);
		}

		/// <summary>
		/// Puts the glyph at x and centres it vertically in a row of the given height. A 30-high
		/// glyph in a 40-high row at y 100 lands at y 105.
		/// </summary>
		public void Action(float x,float y,float height)
		{
			rect.x = x;
			rect.y = y + height * 0.5f - rect.height * 0.5f;
		}

		public void Draw()
		{
			GUI.DrawTexture(rect,tex);
		}

		public float Width
		{
			get{return this.rect.width;}
		}

		public float Height
		{
			get{return this.rect.height;}
		}
	}
}
