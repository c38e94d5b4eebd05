/*
 * Shows one number above a unit on a background texture, with an optional growing crit texture.
 * The constructor starts in the running state. ModifyValue sends the message back through the
 * start state whenever the value changes, so the next Action call restarts the timer. Action is
 * meant to run once per frame before Draw. CalculatePos centres the number above a name rectangle
 * and marks the message done when it would reach the screen's top or left edge.
 */
using UnityEngine;
using System;

namespace ComponentEngine
{
	public class BattleNumberMsg :PromptMsg 
	{
		private int iValue;

		private Rect numberRect;
		private Rect bgRect;
		private Texture2D tex;
		private Texture2D tex2;
		private Texture2D tex3;

		private Rect critBgRect;
		private Texture2D critTex;
		private bool isDrawCrit = false;
		private Vector2 currScale;

		/// <summary>
		/// Starts directly in the running state with a 0.25 s run, but Draw shows nothing until
		/// ModifyValue gives a positive value, since iValue starts at 0.
		/// </summary>
		public BattleNumberMsg (Rect _numberRect,Rect _bgRect,Texture2D bgTex)
		{
			fStartTime = Time.time;
			state = (int)EMsgState.TMS_WAIT_RUN;
			fDuration = 0.25f;
			msgType = EMsgType.ECombat;
			numberRect = _numberRect;
			bgRect = _bgRect;
			tex = bgTex;
		}
		
		/// <summary>
		/// An unchanged value leaves the state alone, so repeated calls with the same number do not
		/// restart the animation.
		/// </summary>
		public void ModifyValue(int value)
		{
			if (iValue != value)
			{
				iValue = value;
				state = (int)EMsgState.TMS_WAIT_START;
			}
		}
		
		/// <summary>
		/// Restarts the crit scale at 1. Action then grows it by 2.5 × Time.fixedDeltaTime per call
		/// and clears the flag once x passes 2.
		/// </summary>
		public void DrawCritHit()
		{
			isDrawCrit = true;
			currScale = new Vector2 (1f,1f);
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
				float curTime = Time.time - fStartTime;
				if(curTime <= fDuration)
				{
					if(curTime < fDuration *0.5f)
					{
						// The lerp fraction is a quarter of the elapsed share, and this branch
						// only runs for the first half, so the scale goes from 1.0 to at most
						// about 1.0625. At curTime 0.125 of 0.25 the fraction is 0.5 × 0.25 =
						// 0.125, and 1 + 0.5 × 0.125 = 1.0625.
						iScaleSize = Mathf.Lerp (1.0f,1.5f,curTime/fDuration * 0.25f);
					}
				}
				else
				{
					state = (int)EMsgState.TMS_WAIT_END;
				}
				break;
			}
			if(isDrawCrit)
			{
				currScale.x += Time.fixedDeltaTime * 2.5f;
				currScale.y += Time.fixedDeltaTime * 2.5f;
				if (currScale.x > 2.0f)
				{
					isDrawCrit = false;
				}
			}
			return state;
		}
		
		public override void Draw ()
		{
			// Zero and negative values draw no number, and the number shows only while the state
			// is running or ended, not while waiting.
			if (iValue > 0)
			{
				if (state != (int)EMsgState.TMS_WAIT_RUN && state != (int)EMsgState.TMS_WAIT_END)
				{
					return;
				}
				GUI.DrawTexture(bgRect,tex);
				Graphics.DrawBattleNumber(iValue,iScaleSize,numberRect.x,numberRect.y,numberRect.width,numberRect.height,CommonTexture2.NumberStyle5);
			}
			if (isDrawCrit)
			{
				Graphics.DrawScaleTexture(critBgRect,currScale,critTex);
			}
		}
		
		public static Material flashTextureMaterial = new Material(Shader.Find("TalraLia/UI Effect/Alpha Blended"));
		
		protected void DrawFlashTexture(Rect rect, Texture texture)
		{
			// Draws only during the Repaint event. The tint alpha swings with sin(7t) between 0.6
			// and 1.4.
			if (texture == null || Event.current.type != EventType.Repaint)
				return;
			
			float alpha = 0.6f + (Mathf.Sin(Time.time * 7f) + 1f) * 0.4f;
			flashTextureMaterial.SetColor("_TintColor", new Color(1f, 1f, 1f, alpha));
			
			UnityEngine.Graphics.DrawTexture(rect, texture, flashTextureMaterial);
		}
		
		public override Rect CalculatePos (Rect nameRect,float height = 0)
		{
			nameRect.y -= height;
			// Width is the digit count times one digit cell. For -345 with a 20-wide cell, "345"
			// gives 60, and the box is centred over nameRect after lifting it by height.
			string str = string.Empty + Mathf.Abs(iValue);
			float w = str.Length * numberRect.width;
			rPos.width = w;
			rPos.height = numberRect.height;
			rPos.x = nameRect.x + (nameRect.width - rPos.width) * 0.5f;
			rPos.y = nameRect.y - rPos.height;
			fStartY = rPos.y;
			if (rPos.y <= 0 
			    || rPos.x <= 0 
			    || rPos.width == 0 
			    || rPos.height == 0)
			{
				state = (int)EMsgState.TMS_DONE;
			}
			return rPos;
		}
		
		/// <summary>
		/// Unloads only the textures that are set.
		/// </summary>
		public void Free()
		{
			if (tex != null)
			{
				Resources.UnloadAsset(tex);
			}
			if (tex2 != null)
			{
				Resources.UnloadAsset(tex2);
			}
			if (tex3 != null)
			{
				Resources.UnloadAsset(tex3);
			}
		}
	}
}
